/*
 * Interactive items for the second WFF level: a clock whose hands show the device's current time
 * and then tick, a fan that is toggled on and off, and piranhas that are repositioned after
 * repair. The clock sets its hands from DateTime.Now when it loads unbroken or is repaired. Its
 * two self-restarting coroutines then turn the hands 6 degrees per step.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Com.GameWFF {

	// Часы
	public class WFF2ClockArrow : BrokenWFFItem {

		[SerializeField]
		private GameObject _minuteArrow;
		[SerializeField]
		private GameObject _secondArrow;
		[SerializeField]
		private tk2dSprite _minuteArSprite;
		[SerializeField]
		private tk2dSprite _secondArSprite;

		private bool _isPlaying;

		private int _minute;
		private int _second;

		protected override void StartAnimation() {
			base.StartAnimation ();

			// The flag keeps repeated taps from starting more pairs of ticking coroutines.
			if (!this._isPlaying) {
				this._isPlaying = true;
				StartCoroutine(this.StartSecArrow());
				StartCoroutine(this.StartMinArrow());
			}
		}

		/// <summary>
		/// Every second the hand turns 6 degrees over 0.5 s and the coroutine restarts itself, so
		/// 60 ticks make one full turn. The minute hand does the same once every 60 s.
		/// </summary>
		private IEnumerator StartSecArrow() {
			yield return new WaitForSeconds(1);
			LeanTween.rotateLocal(
				this._secondArrow,
				new Vector3(
					this._secondArrow.transform.localRotation.eulerAngles.x,
					this._secondArrow.transform.localRotation.eulerAngles.y,
					this._secondArrow.transform.localRotation.eulerAngles.z - 6
				),
				0.5f
			);
			StartCoroutine(this.StartSecArrow());
		}

		private IEnumerator StartMinArrow() {
			yield return new WaitForSeconds(60);
			LeanTween.rotateLocal(
				this._minuteArrow,
				new Vector3(
					this._minuteArrow.transform.localRotation.eulerAngles.x,
					this._minuteArrow.transform.localRotation.eulerAngles.y,
					this._minuteArrow.transform.localRotation.eulerAngles.z - 6
				),
				0.3f
			);
			StartCoroutine(this.StartMinArrow());
		}

		protected override void LoadNotBrokenState() {
			this.GetTimeForClock();
			this._isPlaying = true;
			StartCoroutine(this.StartSecArrow());
			StartCoroutine(this.StartMinArrow());
		}

		/// <summary>
		/// Sets the hands to the current time and fades them in, but does not itself start the
		/// ticking coroutines.
		/// </summary>
		protected override void OnCompleteRepair() {
			this.GetTimeForClock();
			this._secondArSprite.ShowFromAlpha(0.2f);
			this._minuteArSprite.ShowFromAlpha(0.2f);
		}

		private void GetTimeForClock() {
			this._minute = DateTime.Now.Minute;
			this._second = DateTime.Now.Second;

			// Each minute or second is -6 degrees around Z, so 15 minutes gives -90 and 30 seconds
			// gives -180. This sets world angles, while the ticks rotate from local angles.
			this._minuteArrow.transform.eulerAngles = new Vector3(
				this._minuteArrow.transform.eulerAngles.x,
				this._minuteArrow.transform.eulerAngles.y,
				this._minute * -6
			);

			this._secondArrow.transform.eulerAngles = new Vector3(
				this._secondArrow.transform.eulerAngles.x,
				this._secondArrow.transform.eulerAngles.y,
				this._second * -6
			);
		}
	}

	// Вентилятор
	public class WFF2Fan : BrokenWFFItem {

		[SerializeField]
		private ParticleSystem _airParticles;
		[SerializeField]
		private Transform _buttonOnOff;

		private bool _isPlaying;

		protected override void StartAnimation() {
			if (this._isPlaying) {
				this._isPlaying = false;
				this._airParticles.Stop();
				// Cancelling first keeps a half-finished move from competing with the new one. The
				// button sits at -2.7 while the fan runs and at -2.4 when it is stopped.
				LeanTween.cancel(this._buttonOnOff.gameObject);
				LeanTween.moveLocalY(this._buttonOnOff.gameObject, -2.4f, 0.5f);
			} else {
				this._isPlaying = true;
				this._airParticles.Play();
				LeanTween.cancel(this._buttonOnOff.gameObject);
				LeanTween.moveLocalY(this._buttonOnOff.gameObject, -2.7f, 0.5f);
			}
		}

	}

	public class WFF2Piranhas : BrokenWFFItem {

		[SerializeField]
		private Transform _piranhaOne;
		[SerializeField]
		private Transform _piranhaTwo;
		[SerializeField]
		private Transform _piranhaOneWp;
		[SerializeField]
		private Transform _piranhaTwoWp;
		[SerializeField]
		private System.Collections.Generic.List<tk2dSprite> _piranhasSprites = new System.Collections.Generic.List<tk2dSprite>();

		protected override void OnCompleteRepair() {
			StartCoroutine(MoveFish());
		}

		/// <summary>
		/// The fish fade out, move to their waypoints only after the 0.2 s fade ends, and then fade
		/// back in, so the jump is never visible.
		/// </summary>
		private IEnumerator MoveFish() {
			this._piranhasSprites.ForEach((a) => a.HideToAlpha(0.2f));
			yield return new WaitForSeconds(0.2f);
			this._piranhaOne.position = this._piranhaOneWp.position;
			this._piranhaTwo.position = this._piranhaTwoWp.position;
			this._piranhasSprites.ForEach((a) => a.ShowFromAlpha(0.2f));
		}
	}
}
