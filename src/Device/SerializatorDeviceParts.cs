/*
 * Keeps every DevicePartData in one static list that is loaded when the class is first used. It
 * reads from the JSON cache file if that exists, otherwise from the Resources asset
 * Game/DeviceSaves, otherwise it starts empty. GetPartData hands out the shared record objects, so
 * callers change them in place. Save writes the whole list back as indented JSON. KillSave deletes
 * only the file and leaves the in-memory list as it is until the next load.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Newtonsoft.Json;

using Com.Services;

namespace Com.Device
{
    [System.Serializable]
    public class DevicePartData
    {
        public int PartId;
        public bool IsUnlocked;
        public int PriceToUnlock;

        public DevicePartData(int partId)
        {
            PartId = partId;
            IsUnlocked = false;
        }
    }
    
	public class SerializatorDeviceParts
	{
        private static string _serializationPath { get { return string.Format("{0}/{1}", FileManager.CacheFolderPath, DeviceSavesFileName); } }
		private const string DeviceSavesFileName = "DeviceSaves.txt";
		
		// ===================
		private static List<DevicePartData> _partsData = Load();
        
		// ============================
        private static List<DevicePartData> Load()
        {
            if (File.Exists(_serializationPath))
            {
                StreamReader reader = new StreamReader(_serializationPath);
                string stream = reader.ReadToEnd();
                reader.Close();
                
                // A cache file takes precedence over the bundled default asset.
                return JsonConvert.DeserializeObject<List<DevicePartData>>(stream);
            }
            
            TextAsset resource = Resources.Load("Game/DeviceSaves") as TextAsset;
            if (resource != null)
            {
                return JsonConvert.DeserializeObject<List<DevicePartData>>(resource.text);
            }

            return new List<DevicePartData>();
        }
        
        // =========================
		public static DevicePartData GetPartData(int partId)
		{
            // Returns the same instance on every call; when ids repeat, the first match wins.
            DevicePartData partData = _partsData.FirstOrDefault(a => a.PartId == partId);
            if (partData == null)
            {
                // New records start locked with PriceToUnlock 0 and are added to the list, so the
                // next Save writes them out.
                partData = new DevicePartData(partId);
                _partsData.Add(partData);
            }
            return partData;
		}
		
        public static void Save()
        {
            StreamWriter writer = new StreamWriter(_serializationPath);
            writer.Write(JsonConvert.SerializeObject(_partsData, Formatting.Indented));
            writer.Close();
        }

		public static void KillSave()
		{
            if (File.Exists(_serializationPath))
            {
                File.Delete(_serializationPath);
            }
		}
	}
}
