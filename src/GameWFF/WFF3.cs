using UnityEngine;
using System.Collections;

namespace Com.GameWFF {
	// Шарик кактус
	public class WFF3CactusBall : BrokenWFFItem {

		[SerializeField]
		private GameObject _ball;
		[SerializeField]
		private MeshRenderer _btnOn;
		[SerializeField]
		private GameObject _spring;

		[SerializeField]
		private LeanTweenType _easeType;

		private bool _isPlaying;

		[SerializeField]
		private System.Collections.Generic.List<Transform> _wpPath = new System.Collections.Generic.List<Transform>();

		private Vector3[] _ballPath {
			get {
				System.Collections.Generic.List<Vector3> path = new System.Collections.Generic.List<Vector3>();
				this._wpPath.ForEach((a) => { path.Add(a.localPosition); });
				return path.ToArray();
			}
		}

		private Vector3[] _ballPathGlobal {
			get {
				System.Collections.Generic.List<Vector3> path = new System.Collections.Generic.List<Vector3>();
				this._wpPath.ForEach((a) => { path.Add(a.position); });
				return path.ToArray();
			}
		}

		protected override void StartAnimation() {
			if (!this._isPlaying) {
				this._isPlaying = true;
				StartCoroutine(this.BallAnimation());
			}
		}

		private IEnumerator BallAnimation() {
			LeanTween
				.moveLocalY(this._spring, 1, 0.2f);
			this._btnOn.enabled = true;
			LeanTween
				.moveLocal(this._ball, this._ballPath, 5)
				.setEase(this._easeType);
			yield return new WaitForSeconds(0.5f);
			LeanTween
				.moveLocalY(this._spring, 0.57f, 1);
			yield return new WaitForSeconds(4.5f);
			this._isPlaying = false;
			this._btnOn.enabled = false;
		}
		#if UNITY_EDITOR
		private void OnDrawGizmos() {
		}
		#endif
	}

	// Вентилятор
	public class WFF3Fan : BrokenWFFItem {

		[SerializeField]
		private GameObject _blades;
		[SerializeField]
		private GameObject _lamps;
		[SerializeField]
		private MeshRenderer _lampOn;
		[SerializeField]
		private MeshRenderer _btnOn;
		[SerializeField]
		private MeshRenderer _btnOff;

		private bool _isPlaying;

		[SerializeField]
		private System.Collections.Generic.List<Collider> _lampButtonColliders = new System.Collections.Generic.List<Collider>();
		[SerializeField]
		private System.Collections.Generic.List<WFF3FanLamp> _lampButtons = new System.Collections.Generic.List<WFF3FanLamp>();

		protected override void StartAnimation() {
			if (!this._isPlaying) {
				this._isPlaying = true;
				this._btnOn.enabled = true;
				this._btnOff.enabled = false;
				this._lampOn.enabled = true;
				LeanTween.cancel(this._blades);
				LeanTween.cancel(this._lamps);
				StartCoroutine("FanAnimStart");
				StartCoroutine("FanLampAnimStart");
			} else {
				this._isPlaying = false;
				this._btnOn.enabled = false;
				this._btnOff.enabled = true;
				this._lampOn.enabled = false;
				LeanTween.cancel(this._blades);
				LeanTween.cancel(this._lamps);
				StopAllCoroutines();
			}
		}

		private IEnumerator FanAnimStart() {
			LeanTween.rotateAroundLocal(this._blades, Vector3.forward, -360, 0.6f);
			yield return new WaitForSeconds(0.4f);
			StartCoroutine(FanAnimStart());
		}

		private IEnumerator FanLampAnimStart() {
			LeanTween.rotateAroundLocal(this._lamps, Vector3.forward, 360, 1);
			yield return new WaitForSeconds(1);
			StartCoroutine(FanLampAnimStart());
		}

		protected override void LoadBrokenState() {
			this._lampButtonColliders.ForEach((a) => a.enabled = false);
		}

		protected override void OnCompleteRepair() {
			this._lampButtonColliders.ForEach((a) => a.enabled = true);
			this._lampButtons.ForEach((a) => a.ClickOnButton());
		}
	}

	public class WFF3FanLamp : BaseAnimatedObject {
		[SerializeField]
		private MeshRenderer _btnOn;
		[SerializeField]
		private MeshRenderer _btnOff;
		[SerializeField]
		private GameObject _lampShine;

		private bool _isPlaying;

		protected override void OnClick() {
			this.ClickOnButton();
		}

		public void ClickOnButton() {
			if (!this._isPlaying) {
				this._isPlaying = true;
				this._btnOff.enabled = false;
				this._btnOn.enabled = true;
				this._lampShine.SetActive(true);
			} else {
				this._isPlaying = false;
				this._btnOff.enabled = true;
				this._btnOn.enabled = false;
				this._lampShine.SetActive(false);
			}
		}
	}
}
