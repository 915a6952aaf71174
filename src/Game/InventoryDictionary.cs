/*
 * Holds a fixed, static catalogue of InventoryObject instances, one entry for each listed type
 * across three levels, and looks entries up by type. A lookup returns the catalogue's own object
 * and not a copy. State that callers set on it therefore stays on the shared entry for later
 * lookups, such as the panel GameObject the inventory panel assigns when an item is shown.
 * InventoryManager uses this lookup to turn saved types back into objects when a scene load ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game
{
	public class InventoryDictionary
	{
		/// <summary>
		/// Built once, when the class is first used; being static, the list and its entries outlive
		/// any single manager or panel.
		/// </summary>
		private static List<InventoryObject> _inventory = new List<InventoryObject>()
																 {
																	 new InventoryObject(InventoryObjectType.Level1Lamp)
																   , new InventoryObject(InventoryObjectType.Level1Screwdriver)
																   , new InventoryObject(InventoryObjectType.Level1PhoneNumber)
																   , new InventoryObject(InventoryObjectType.Level1PhoneWire)
																   , new InventoryObject(InventoryObjectType.Level1Weight)
																   , new InventoryObject(InventoryObjectType.Level1MobilePhone)
																   , new InventoryObject(InventoryObjectType.Level1Rope)
																   , new InventoryObject(InventoryObjectType.Level1Handle)
																   , new InventoryObject(InventoryObjectType.Level1Hook)
																   , new InventoryObject(InventoryObjectType.Level1Aqualung)
																   , new InventoryObject(InventoryObjectType.Level1CommodeDrawlerCode)
																   , new InventoryObject(InventoryObjectType.Level1PhonePSU)
																   , new InventoryObject(InventoryObjectType.Level1PhoneAndPSU)
																   , new InventoryObject(InventoryObjectType.Level1RopeAndHook)
																   , new InventoryObject(InventoryObjectType.Level1CasketBattery)
																   , new InventoryObject(InventoryObjectType.Level1RouterAntenn)
																   , new InventoryObject(InventoryObjectType.Level1CommodeDrawerKey)
																   , new InventoryObject(InventoryObjectType.Level1InsulatingTape)

																   , new InventoryObject(InventoryObjectType.Level2Key)
																   , new InventoryObject(InventoryObjectType.Level2Lamp)
																   , new InventoryObject(InventoryObjectType.Level2Loupe)
																   , new InventoryObject(InventoryObjectType.Level2PaperWithCode)
																   , new InventoryObject(InventoryObjectType.Level2Saw)
																   , new InventoryObject(InventoryObjectType.Level2Scissors)
																   , new InventoryObject(InventoryObjectType.Level2Screwdriver)
																   , new InventoryObject(InventoryObjectType.Level2Auto)
																   , new InventoryObject(InventoryObjectType.Level2ClocksArrows)
																   , new InventoryObject(InventoryObjectType.Level2Brush)

																   , new InventoryObject(InventoryObjectType.Level2FishFoodPacketOpen)
																   , new InventoryObject(InventoryObjectType.Level2FishFoodPacket)
																   , new InventoryObject(InventoryObjectType.Level2FanPropeller)
																   , new InventoryObject(InventoryObjectType.Level2SafeCode)
																   , new InventoryObject(InventoryObjectType.Level2SafeCodeWithLoupe)
																   , new InventoryObject(InventoryObjectType.Level2MetalDetector)
																   , new InventoryObject(InventoryObjectType.Level2Aqualung)
																   , new InventoryObject(InventoryObjectType.Level2AqualungWithSaw)

																   , new InventoryObject(InventoryObjectType.Level3Screwdriver)
																   , new InventoryObject(InventoryObjectType.Level3TVRemoteBattery)
																   , new InventoryObject(InventoryObjectType.Level3Spray)
																   , new InventoryObject(InventoryObjectType.Level3Wipe)
																   , new InventoryObject(InventoryObjectType.Level3DiskDirty)
																   , new InventoryObject(InventoryObjectType.Level3DiskWet)
																   , new InventoryObject(InventoryObjectType.Level3DiskClear)
																   , new InventoryObject(InventoryObjectType.Level3TVRemote)
																   , new InventoryObject(InventoryObjectType.Level3TVRemoteCharged)

																   , new InventoryObject(InventoryObjectType.Level3InsulatingTape)
																   , new InventoryObject(InventoryObjectType.Level3Bolts)
																   , new InventoryObject(InventoryObjectType.Level3MetalDetector)
																   , new InventoryObject(InventoryObjectType.Level3Tweezers)
																   , new InventoryObject(InventoryObjectType.Level3CameraBattery)
																   , new InventoryObject(InventoryObjectType.Level3FlashDrive)
																   , new InventoryObject(InventoryObjectType.Level3FlashDriveFull)
																   , new InventoryObject(InventoryObjectType.Level3Scoop)
																   , new InventoryObject(InventoryObjectType.Level3PhotoFrameBattery)
																   , new InventoryObject(InventoryObjectType.Level3Chip)
																 };

		/// <summary>
		/// Gives the shared catalogue entry for a type, so adding the same type twice means adding
		/// the same object twice.
		/// </summary>
		public static InventoryObject GetInventoryObject(InventoryObjectType objectType)
		{
			// A linear search that returns the first entry whose type matches; asking for
			// Level2Saw, for example, yields the Level2Saw entry built above.
			var result = _inventory.Find(a => a.ObjectType == objectType);

			if(result != null) return result;

			// A type with no entry is reported through LogException, which logs without throwing,
			// and the caller receives null instead of an object.
			Debug.LogException(new Exception("Missing inventory object with type: " + objectType));

			return null;
		}
	}
}
