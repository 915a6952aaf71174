/*
 * A button that opens the popup chosen in the inspector, passing 0f as the second argument to
 * ShowPopup.
 */
using UnityEngine;
using Com;

namespace Com
{
	public class CommonPopupOpenButton : AbstractButton
	{
		[SerializeField]
		private PopupId _popupId;

		#region Overrides

		protected override void ButtonAction()
		{
		    CommonPopupsManager.ShowPopup(_popupId, 0f);
		}

		#endregion
	}
}
