/*
 * Places a tutorial hand sprite at a waypoint transform's position, rotation and scale and fades
 * it in, and fades it out when any quest object completes. If the hand is already showing,
 * ShowHand first fades it out and waits 0.2 s, the length of that fade, before moving it.
 */
using UnityEngine;
using System.Collections;

namespace Com.Game {
	public class TutorHandContoller : MonoBehaviour {

		[SerializeField]
		private Transform _handObject;
		[SerializeField]
		private tk2dSprite _handSprite;

		private bool _isShowed;

		private void OnEnable() {
			AbstractQuestObject.OnComplete += this.HideHand;
		}

		private void OnDisable() {
			AbstractQuestObject.OnComplete -= this.HideHand;
		}

		private void Start () {
			this._handSprite.SetAlpha(0);
		}

		public void Show (Transform handWp) {
			StartCoroutine(this.ShowHand(handWp));
		}
			
		private IEnumerator ShowHand(Transform handWp) {
			if (this.HideHand()) {
				yield return new WaitForSeconds(0.2f);
			}

			if (null != handWp) {
				this._isShowed = true;
				this._handObject.position = handWp.position;
				this._handObject.rotation = handWp.rotation;
				this._handObject.localScale = handWp.localScale;
				this._handSprite.ShowFromAlpha(0.2f);				
			}				
		}
			
		/// <summary>
		/// Returns whether a fade-out was started, so ShowHand knows whether to wait. A null
		/// waypoint passed to ShowHand only hides the hand.
		/// </summary>
		private bool HideHand() {
			if (this._isShowed) {
				this._isShowed = false;
				this._handSprite.HideToAlpha(0.2f);

				return true;
			} else {
				return false;
			}
		}

		private void HideHand(AbstractQuestObject questObject) {
			this.HideHand();
		}
	}
}
