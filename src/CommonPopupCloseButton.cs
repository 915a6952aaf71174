/*
 * A button that closes the current common popup through CommonPopupsManager.Close.
 */
using UnityEngine;
using Com;

namespace Com
{
	public class CommonPopupCloseButton : AbstractButton
	{
		#region Overrides

		protected override void ButtonAction()
		{
            CommonPopupsManager.Close();
		}

		#endregion
	}
}
