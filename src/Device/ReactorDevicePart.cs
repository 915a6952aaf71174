/*
 * Device part that always counts as unlocked; its connection step reports the ReactorConnected
 * achievement action, and its item animation starts every BaseDeviceItemAnim among its children.
 */
using System.Linq;

namespace Com.Device
{
	public class ReactorDevicePart : AbstractDevicePart
	{
		public override bool IsUnlocked
		{
			get { return true; }
			set {}
		}
		
		// ============
		protected override void SetConnectionState()
		{
			AchievementDictionary.AchiveAction(AchievementId.ReactorConnected);
		}
		protected override void StartItemAnimation()
		{
			GetComponentsInChildren<BaseDeviceItemAnim>().ToList().ForEach(a => a.StartAnim());
		}
	}	
}
