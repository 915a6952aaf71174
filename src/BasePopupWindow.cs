/*
 * Slides a popup from _startPos to _showPos on show and to _hidePos on hide with expo easing, and
 * tracks whether it may be closed yet. Closing is allowed once the show tween ends plus the given
 * delay; callers ask through CheckClose.
 */
using Com.Game;
using UnityEngine;

namespace Com
{
	public class BasePopupWindow : MonoBehaviour
	{	
		#region Variables&properties

		private float _closeDelay;
		private bool _enableToClose;

		[SerializeField] 
		private Vector3 _startPos = new Vector3(30f, 0f, 0f);

		[SerializeField] 
		private Vector3 _showPos = Vector3.zero;

		[SerializeField] 
		private Vector3 _hidePos = new Vector3(-30f, 0f, 0f);

		[SerializeField] 
		private float _showTime = 1f;

		[SerializeField] 
		private float _hideTime = 1f;

		#endregion

		#region Public methods

		/// <summary>
		/// Example with the default one-second show time: Show(2f) makes CheckClose true about
		/// three seconds later, and Show(0f) makes it true as soon as the slide ends.
		/// </summary>
		public virtual void Show(float closeDelay)
		{
			transform.localPosition = _startPos;
			LeanTween.moveLocal(gameObject, _showPos, _showTime).setEase(LeanTweenType.easeInOutExpo).setOnComplete(CompleteShow);
			_closeDelay = closeDelay;
		    // Reset here, with any pending enable, so that a reshown popup cannot be closed mid-slide.
		    _enableToClose = false;
		    CancelInvoke("SetCloseEnabled");
		}

		protected virtual void CompleteShow()
		{
			if (GetComponent<BaseAnimatorBigObjects>() != null)
			{
				GetComponent<BaseAnimatorBigObjects>().StartAnim();
			}

			if (_closeDelay > 0f)
			{
			    // Invoke and CancelInvoke find SetCloseEnabled by its string name, so renaming the
			    // method silently stops closing from ever being enabled.
			    Invoke("SetCloseEnabled", _closeDelay);
			}
			else
			{
			    _enableToClose = true;
			}
		}

        private void SetCloseEnabled()
        {
            _enableToClose = true;
        }

		/// <summary>
		/// Returns the hide duration so the caller can wait for the slide to finish; the close flag
		/// is left as it is.
		/// </summary>
		public virtual float Hide()
		{
			LeanTween.moveLocal(gameObject, _hidePos, _hideTime).setEase(LeanTweenType.easeInOutExpo);
			return _hideTime;
		}

	    public bool CheckClose()
	    {
	        return _enableToClose;
	    }

	    #endregion
	}
}
