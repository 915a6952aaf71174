/*
 * Describes the configured breakdowns and loads them from a JSON text asset. Each breakdown holds
 * alternative inner breakings; Broke marks it broken and picks one at random, and
 * CurrentInnerBreaking returns that one until the next Broke. Runtime state is marked JsonIgnore,
 * so only configuration is read from the file.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Com.GameWFF
{
    public class WorkForFixikBreaking
    {
        public LevelId Level;
        public WorkForFixikBreakingId BreakingId;
        public bool IsActive;
        public List<WorkForFixikBreakingInner> BreakingInner = new List<WorkForFixikBreakingInner>();

        [JsonIgnore]
        public bool IsBroken { get; private set; }
        [JsonIgnore]
        public int CurrentInnerBreakingId { get; private set; }
        [JsonIgnore]
        public WorkForFixikBreakingInner CurrentInnerBreaking
        {
            get
            {
                return BreakingInner[CurrentInnerBreakingId];
            }
        }
        
        public void Broke()
        {
            IsBroken = true;
            // Random.Range with ints excludes the maximum, so three entries give 0, 1 or 2.
            // BreakingInner must have at least one entry before CurrentInnerBreaking is read.
            CurrentInnerBreakingId = UnityEngine.Random.Range(0, BreakingInner.Count);
        }

        public void Repair()
        {
            IsBroken = false;
        }

    }

    public class WorkForFixikBreakingSerializator
    {
        const string ConfigPath = "Game/WFF/BreakingConfig";

        public static List<WorkForFixikBreaking> Load()
        {
            var result = new List<WorkForFixikBreaking>();

            var jsonConfig = Resources.Load(ConfigPath) as TextAsset;
            // When the asset is missing, the empty list created above is returned.
            if (jsonConfig != null)
            {
                result = JsonConvert.DeserializeObject<List<WorkForFixikBreaking>>(jsonConfig.text);
            }
            return result;
        }
    }

}
