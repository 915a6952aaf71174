/*
 * Runs a purchasable device part whose unlocked flag lives in a DevicePartData record shared with
 * SerializatorDeviceParts. Awake swaps in the stored record for the same PartId and shows or hides
 * the part. A tap on a locked part hands it to DevicePartBuyManager, and Unlock saves and raises
 * PartUnlockedEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Com.Device
{
	public class DevicePart : AbstractDevicePart
	{
		public DevicePartData PartData;
		private List<tk2dSprite> _sprites = new List<tk2dSprite>();

		// ====================
		public override bool IsUnlocked
		{
			get { return PartData.IsUnlocked; }
			set { PartData.IsUnlocked = value; }
		} 
		
		// ==============================
		protected override void Awake()
		{
			base.Awake();
			
			// Sprites tagged DeviceItemBG are left out, so the background stays visible while the
			// part is locked.
			_sprites = GetComponentsInChildren<tk2dSprite>().Where(a => !a.CompareTag("DeviceItemBG")).ToList();			
			// The editor record only supplies the id; from here on this part uses the shared
			// stored record, which is created if it is missing.
			PartData = SerializatorDeviceParts.GetPartData(PartData.PartId);
			RefreshUnlockedState();
		}
		
		// ================================
		private void RefreshUnlockedState()
		{
			// The collider is turned off once unlocked, so the part takes no more taps.
			GetComponent<Collider>().enabled = !IsUnlocked;
			
			_sprites.ForEach(a => a.SetAlpha(IsUnlocked ? 1 : 0));
		}
		
		protected override void ButtonAction()
		{
			if (IsUnlocked) return;			
			SceneManager<DevicePartBuyManager>.Instance.Show(this);
		}
		
		public void Unlock()
		{
			IsUnlocked = true;
			RefreshUnlockedState();
			
			SerializatorDeviceParts.Save();
			PartUnlockedEvent();
		}
		
		protected override void StartItemAnimation()
		{
			GetComponentsInChildren<BaseDeviceItemAnim>().ToList().ForEach(a => a.StartAnim());
		}
	}	
}
