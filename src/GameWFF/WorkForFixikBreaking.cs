/*
 * Configuration of an inner breaking as a list of steps. Each step holds its type and resource
 * paths from JSON. It also holds runtime data that JSON ignores: prefabs, completion, the usage id
 * and the spawned scene and panel objects.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Com.GameWFF
{
    public class WorkForFixikBreakingInner
    {
        public List<WorkForFixikBreakingInnerStep> BreakingInnerSteps = new List<WorkForFixikBreakingInnerStep>();
    }

    public class WorkForFixikBreakingInnerStep
    {
        public WorkForFixikBreakingInnerStepType Type;
        public string ScenePartResourcesPath;
        public string PanelPartResourcesPath;
        public bool IsInstrument;

        [JsonIgnore]
        public GameObject ScenePartPrefab;
        [JsonIgnore]
        public GameObject PanelPartPrefab;
        [JsonIgnore]
        public bool IsComplete;
        [JsonIgnore]
        public int UsageId;
        [JsonIgnore]
        public GameObject SceneGO;
        [JsonIgnore]
        public GameObject PanelGO;

        public void GoToNewWp(Transform wp)
        {
            if (PanelGO != null)
            {
                // Reparenting first means the tween to local zero lands the panel object on the
                // new waypoint within 0.2 seconds. A null PanelGO is skipped.
                PanelGO.transform.parent = wp;
                LeanTween.moveLocal(PanelGO, Vector3.zero, 0.2f);
            }
        }
    }
}
