using System;
using System.Collections;
using UnityEngine;

namespace Com
{
	/// <summary>
	/// Shows one common popup at a time: loads its prefab, slides it in, and on Close slides it out
	/// and destroys it; OnHide is raised once it has gone.
	/// </summary>
	public class CommonPopupsManager : SingletonMonoBehaviour<CommonPopupsManager>
	{
		#region Variables&properties

		public static event Action OnShow;
		public static event Action OnHide;

		private static bool _isClosing;

		public static BasePopupWindow ActivePopupWindow { get; private set; }

		#endregion

		#region Public methods

		/// <summary>
		/// Ignored while another popup is open; closeDelay is passed to the window's Show.
		/// </summary>
		public static void ShowPopup(PopupId id, float closeDelay = 0f)
		{
			if (ActivePopupWindow != null)
			{
				return;
			}
			var popupData = PopupsDictionary.GetPopupData(id);
			if (popupData == null)
			{
				return;
			}
			var popup = Instantiate(Resources.Load(popupData.ResourcesPath)) as GameObject;
			_isClosing = false;
			ActivePopupWindow = popup.GetComponent<BasePopupWindow>();
			Debug.Log("[popup] " + id);
			ActivePopupWindow.Show(closeDelay);
			if (OnShow != null)
			{
				OnShow();
			}
		}

		public static void Close()
		{
			if (ActivePopupWindow == null || _isClosing || !ActivePopupWindow.CheckClose())
			{
				return;
			}
			_isClosing = true;
			Instance.StartCoroutine(Instance.HidePopup(ActivePopupWindow));
		}

		#endregion

		#region Private methods

		private IEnumerator HidePopup(BasePopupWindow window)
		{
			yield return new WaitForSeconds(window.Hide());
			if (window != null)
			{
				DestroyImmediate(window.gameObject);
			}
			ActivePopupWindow = null;
			_isClosing = false;
			if (OnHide != null)
			{
				OnHide();
			}
		}

		#endregion
	}
}
