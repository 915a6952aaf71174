/*
 * A button that calls TipsManager.OnBuyTips with 1.
 */
using UnityEngine;
using Com;

namespace Com.Popups.Tips
{
	public class TipsBuyButton : AbstractButton
	{
		#region Overrides
		
		protected override void ButtonAction()
		{
            TipsManager.OnBuyTips(1);
		}
		
		#endregion
	}
}
