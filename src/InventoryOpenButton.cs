/*
 * Toggles whichever inventory manager has a live instance, preferring the main game's
 * InventoryManager over the WorkForFixik controller; with neither, a press does nothing.
 */
using Com.Game;
using Com.GameWFF;

namespace Com
{
	public class InventoryOpenButton : AbstractButton
	{
		protected override void ButtonAction()
		{
			if(BaseInventoryManager<InventoryManager>.Instance != null)
			{
				BaseInventoryManager<InventoryManager>.Instance.ShowHideInventory();
			}
			else if (BaseInventoryManager<WorkForFixikInventoryController>.Instance != null)
			{
				BaseInventoryManager<WorkForFixikInventoryController>.Instance.ShowHideInventory();
			}
		}
	}
}
