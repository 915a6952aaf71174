/*
 * Spawns a pooled touch effect at the world position of each new first-finger touch, except while
 * a common popup is showing. Update polls input through InputMetod, TouchInput converts the screen
 * position with the assigned camera, and StartTouch takes an effect from the pool built in Start
 * and gives it a callback that releases that same instance back to the pool.
 */
using UnityEngine;
using System;

namespace Com.Game {
	public class TouchEffectContoller : MonoBehaviour {				
		[SerializeField]
		private Camera _camera;
		[SerializeField]
		private GameObject _touchEffectPrefab;
		private GenericPool<TouchEffect> _touchEffectPool;

		private bool _isEnabled = true;

		private Action InputMetod {
			get {
				return this.TouchInput;
			}
		}

		/// <summary>
		/// The popup events are static, so subscribing here and unsubscribing in OnDisable stops a
		/// disabled component from being toggled.
		/// </summary>
		private void OnEnable() {
			CommonPopupsManager.OnShow += this.DisableTouchEffect;
			CommonPopupsManager.OnHide += this.EnableTouchEffect;
		}

		private void OnDisable() {
			CommonPopupsManager.OnShow -= this.DisableTouchEffect;
			CommonPopupsManager.OnHide -= this.EnableTouchEffect;
		}

		private void Start () {
			this._touchEffectPool = new GenericPool<TouchEffect>(this._touchEffectPrefab);
		}

		private void DisableTouchEffect() {
			this._isEnabled = false;
		}

		private void EnableTouchEffect() {
			this._isEnabled = true;
		}

		private void Update () {
			this.InputMetod();
		}

		private void TouchInput () {
			if ( Input.touchCount > 0 ) {
				var theTouch = Input.touches[0];
				Vector3 currentTouchPosition = _camera.ScreenToWorldPoint(Input.GetTouch(0).position);

				// Only TouchPhase.Began spawns an effect, so a finger that is held or moved
				// produces one effect per touch.
				switch ( theTouch.phase ) {
				case TouchPhase.Began :
					this.StartTouch(currentTouchPosition);
					break;
				default:
					break;
				}
			}
		}

		private void MouseInput () {
			Vector3 position = _camera.ScreenToWorldPoint(Input.mousePosition);

			if ( Input.GetMouseButtonDown(0) ) {
				this.StartTouch(position);
			}
		}

		private void StartTouch(Vector3 currentTouchPos) {
			if (this._isEnabled) {
				var touchEffect = this._touchEffectPool.GetObjectFromPool();
				touchEffect
					.SetDelegate(
						() => this._touchEffectPool.ReleaseObject(touchEffect)
					)
					.Show(currentTouchPos);
			}
		}
			
	}
}
