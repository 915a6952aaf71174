/*
 * Tap-driven toys for the first WFF level, each reacting in its StartAnimation override (or
 * OnClick for the drawer) with LeanTween tweens, coroutines, sprite alpha changes or renderer
 * swaps. Most are toggles, and a bool field picks the branch for the next tap. Several turn their
 * collider off while an animation runs and turn it back on from a tween completion callback or at
 * the end of a coroutine, so taps that land mid-animation are ignored.
 */
using UnityEngine;
using System.Collections;

namespace Com.GameWFF {

	// Падающий шар
	public class WFF1BallSystem : BrokenWFFItem {

		protected override void StartAnimation() {
			base.StartAnimation ();
			StartCoroutine(this.SwitchCollider());
		}

		/// <summary>
		/// The collider stays off for a fixed 11 s after the base animation starts.
		/// </summary>
		private IEnumerator SwitchCollider() {
			this.GetComponent<Collider>().enabled = false;
			yield return new WaitForSeconds(11);
			this.GetComponent<Collider>().enabled = true;
		}
	}

	// Карусель с игрушками
	public class WFF1Carousel : BrokenWFFItem {

		[SerializeField]
		private GameObject _wheel;
		[SerializeField]
		private System.Collections.Generic.List<Transform> _seatplaces = new System.Collections.Generic.List<Transform>();
		[SerializeField]
		private System.Collections.Generic.List<Transform> _wps = new System.Collections.Generic.List<Transform>();

		private bool _isPlaying;
		
		/// <summary>
		/// Sets each seat's world rotation back to zero every frame, so the seats stay upright
		/// whatever their parents do.
		/// </summary>
		private void Update() {
			_seatplaces.ForEach((a) => a.rotation = Quaternion.Euler(Vector3.zero));
		}

		protected override void StartAnimation() {
			if (!this._isPlaying) {
				this._isPlaying = true;
				StartCoroutine(CarouselAnim());
			} else {
				// A second tap stops the loop and cancels the wheel's tween, leaving the wheel at
				// whatever angle it had reached.
				this._isPlaying = false;
				StopAllCoroutines();
				LeanTween.cancel(_wheel);
			}
		}

		/// <summary>
		/// Each pass cancels any running wheel tween, starts a 5 s full turn and restarts itself
		/// after 5 s. This rotates the wheel endlessly until StopAllCoroutines is called.
		/// </summary>
		private IEnumerator CarouselAnim() {
			LeanTween.cancel(this._wheel);
			LeanTween.rotateAroundLocal(this._wheel, Vector3.forward, -360, 5);
			yield return new WaitForSeconds(5);
			StartCoroutine(CarouselAnim());
		}
	}

	//Каскет
	public class WFF1Casket : BrokenWFFItem {

		[SerializeField]
		private GameObject _knight;
		[SerializeField]
		private GameObject _leftCover;
		[SerializeField]
		private GameObject _rightCover;

		private bool _isPlaying;

		protected override void StartAnimation() {
			if (!this._isPlaying) {
				this._isPlaying = true;

				this.GetComponent<Collider>().enabled = false;
				// On opening, the collider comes back when the 2 s knight rise finishes. The
				// covers open within the first second.
				LeanTween
					.moveLocalY(this._knight, 2.9f, 2)
					.setOnComplete(() => this.GetComponent<Collider>().enabled = true);
				LeanTween.rotateZ(this._leftCover, 77, 1);
				LeanTween.rotateZ(this._rightCover, -70, 1);

			} else {
				this._isPlaying = false;

				this.GetComponent<Collider>().enabled = false;
				LeanTween.moveLocalY(this._knight, 0.32f, 2);
				// On closing, the covers are delayed by 1 s, so they shut after the knight has
				// started sinking. The collider returns when the right cover finishes, 2 s after
				// the tap.
				LeanTween.rotateZ(this._leftCover, 0, 1).setDelay(1);
				LeanTween
					.rotateZ(this._rightCover, 5, 1)
					.setDelay(1)
					.setOnComplete(() => this.GetComponent<Collider>().enabled = true);		
			}
		}

	}

	//Тумбочка
	public class WFF1CommodeDoor : BrokenWFFItem {

		[SerializeField]
		private GameObject _doorFirst;
		[SerializeField]
		private GameObject _doorSec;
		[SerializeField]
		private GameObject _doorThird;

		private bool _isOpened;

		protected override void StartAnimation() {
			if (!this._isOpened) {
				this.GetComponent<Collider>().enabled = false;
				_isOpened = true;
				// The doors move one after another at 0.3 s intervals, so the collider is off for
				// 0.9 s in total. Closing runs them in reverse order.
				LeanTween.moveLocalX(this._doorFirst, -0.4f, 0.3f);
				LeanTween.moveLocalX(this._doorSec, -0.18f, 0.3f).setDelay(0.3f);
				LeanTween
					.moveLocalX(this._doorThird, -1.18f, 0.3f)
					.setDelay(0.6f)
					.setOnComplete(() => this.GetComponent<Collider>().enabled = true);
			} else {
				this.GetComponent<Collider>().enabled = false;
				this._isOpened = false;
				LeanTween.moveLocalX(this._doorThird, -2.34f, 0.3f);
				LeanTween.moveLocalX(this._doorSec, -3.17f, 0.3f).setDelay(0.3f);
				LeanTween.moveLocalX(this._doorFirst, -3.07f, 0.3f)
					.setDelay(0.6f)
					.setOnComplete(() => this.GetComponent<Collider>().enabled = true);
			}
		}
	}

	// Выдвигающиейся ящик
	public class WFF1Drawler : BaseAnimatedObject {

		[SerializeField]
		private MeshRenderer _open;
		[SerializeField]
		private MeshRenderer _closed;
		[SerializeField]
		private MeshRenderer _handle;

		private bool _isOpen;

		/// <summary>
		/// The open and closed looks are separate meshes, and the handle is shown only with the
		/// closed one.
		/// </summary>
		protected override void OnClick() {
			if (!this._isOpen) {
				this._open.enabled = true;
				this._closed.enabled = false;
				this._handle.enabled = false;
				this._isOpen = true;
			} else {
				this._open.enabled = false;
				this._closed.enabled = true;
				this._handle.enabled = true;
				this._isOpen = false;
			}
		}

	}


	// Фонарик
	public class WFF1FlashLight : BrokenWFFItem {

		[SerializeField]
		private tk2dSprite _light;

		private bool _isOn;

		protected override void StartAnimation() {
			if (!this._isOn) {
				StartCoroutine(this.LightOn());
			} else {
				this._light.SetAlpha(0);					
				this._isOn = false;
			}
		}

		/// <summary>
		/// A short flicker over 0.2 s is followed by a 1 s fade-in. The collider comes back only
		/// after that, about 1.2 s after the tap. Turning the light off is instant.
		/// </summary>
		private IEnumerator LightOn() {
			GetComponent<Collider>().enabled = false;
			this._isOn = true;

			this._light.SetAlpha(0.1f, 0.3f);
			yield return new WaitForSeconds(0.1f);

			this._light.SetAlpha(0.1f, 0);
			yield return new WaitForSeconds(0.1f);

			this._light.ShowFromAlpha(1);
			yield return new WaitForSeconds(1);
			GetComponent<Collider>().enabled = true;
		}

	}

	// Хомяк с лампой
	public class WFF1Hamster : BrokenWFFItem {

		[SerializeField]
		private tk2dSprite _lamp;
		[SerializeField]
		private tk2dSprite _lampLight;
		[SerializeField]
		private tk2dSprite _lampShadow;
		[SerializeField]
		private ParticleSystem _explosion;

		private bool _isPlaying;

		protected override void StartAnimation() {
			// The flag stops the base animation from restarting until LampNewAppear clears it.
			if (!this._isPlaying) {
				this._isPlaying = true;
				base.StartAnimation();
			}
		}
			
		private void LampLight() {
			this._lamp.HideToAlpha(2);
			this._lampShadow.SetAlpha(0.2f, 0);
			this._lampLight.ShowFromAlpha(2);
		}

		private void LampBlow() {
			this._explosion.Play();
			this._lampLight.SetAlpha(0);
			this._lamp.HideToAlpha(0.2f);
			this._lampShadow.SetAlpha(0);
		}

		private void LampNewAppear() {
			this._lamp.ShowFromAlpha(0.2f);
			this._lampShadow.SetAlpha(0.2f, 0.3f);
			this._isPlaying = false;
		}
	}
		
	//Переключатель ламп
	public class WFF1LightSwitcher : BrokenWFFItem {

		[SerializeField]
		private tk2dSprite _lightOff;
		[SerializeField]
		private MeshRenderer _lampLight;

		/// <summary>
		/// The switcher starts with the light on, so the first tap raises _lightOff to 0.8 alpha
		/// and hides the lamp light.
		/// </summary>
		private bool _isLightOn = true;

		protected override void StartAnimation() {
			if (this._isLightOn) {
				this._lightOff.SetAlpha(0.8f);
				this._lampLight.enabled = false;
				this._isLightOn = false;
			} else {
				this._isLightOn = true;
				this._lampLight.enabled = true;
				this._lightOff.SetAlpha(0);
			}
		}


	}
}
