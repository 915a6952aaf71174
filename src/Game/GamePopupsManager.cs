using System;
using System.Collections;
using UnityEngine;

namespace Com.Game
{
	/// <summary>
	/// Shows one mini-game popup at a time; closing it reports the result id through
	/// OnMiniGameComplite once it has gone, PopupId.None for a popup closed without a result.
	/// </summary>
	public class GamePopupsManager : SingletonMonoBehaviour<GamePopupsManager>
	{
		#region Variables&properties

		public static event Action OnShow;
		public static event Action OnHide;
		public static event Action<PopupId> OnMiniGameComplite;

		private static BasePopupWindow _activePopupWindow;

		private static bool _isClosing;

		#endregion

		#region Public methods

		/// <summary>
		/// Shows the popup after delay seconds; ignored while another game popup is open.
		/// </summary>
		public static void ShowGamePopup(PopupId id, float delay)
		{
			Instance.StartCoroutine(Instance.ShowPopup(id, delay));
		}

		public static void Close(PopupId id)
		{
			if (_activePopupWindow == null || _isClosing || !_activePopupWindow.CheckClose())
			{
				return;
			}
			_isClosing = true;
			Instance.StartCoroutine(Instance.HidePopup(_activePopupWindow, id));
		}

		#endregion

		#region Private methods

		private IEnumerator ShowPopup(PopupId id, float delay)
		{
			yield return new WaitForSeconds(delay);

			var popupData = PopupsDictionary.GetPopupData(id);
			if (_activePopupWindow != null || popupData == null)
			{
				yield break;
			}
			var popup = Instantiate(Resources.Load(popupData.ResourcesPath)) as GameObject;
			_isClosing = false;
			_activePopupWindow = popup.GetComponent<BasePopupWindow>();
			Debug.Log("[popup] " + id);
			_activePopupWindow.Show(0f);
			if (OnShow != null)
			{
				OnShow();
			}
		}

		private IEnumerator HidePopup(BasePopupWindow window, PopupId id)
		{
			yield return new WaitForSeconds(window.Hide());
			if (window != null)
			{
				DestroyImmediate(window.gameObject);
			}
			_activePopupWindow = null;
			_isClosing = false;
			if (OnHide != null)
			{
				OnHide();
			}
			if (OnMiniGameComplite != null)
			{
				OnMiniGameComplite(id);
			}
		}

		#endregion
	}
}
