/*
 * Start loads every configured breaking of the current level, breaks the active ones and collects
 * their inner steps, giving each step a usage id. An instrument step whose type was already seen
 * reuses that step's id and scene part; any other step gets a new id and its own spawned part.
 * Every BrokenWFFItem in the scene then gets its breaking, or a fresh one holding only its id,
 * before the progress view is set up. Panel objects are later tied to steps by usage id, and a
 * panel part stays needed while any step with its id is incomplete.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.GameWFF
{
    /// <summary>
    /// Breaks the items of this level from the config, hides the parts of their steps in the scene
    /// and counts the repair progress.
    /// </summary>
    public class WorkForFixikGameController : SceneManager<WorkForFixikGameController>
    {
        [SerializeField] private List<Transform> _scenePartsWps = new List<Transform>();
        [SerializeField] private GameProgressView _progressView;

        private List<WorkForFixikBreakingInnerStep> _steps = new List<WorkForFixikBreakingInnerStep>();

        public float Progress
        {
            // Fraction of completed steps: with 5 steps and 2 complete it is 0.4. Steps that share
            // one instrument each count separately.
            get { return _steps.Count == 0 ? 0f : (float)_steps.Count(a => a.IsComplete) / _steps.Count; }
        }

        public bool IsPassedOnce { get; set; }

        private void Start()
        {
            var breakings = WorkForFixikBreakingSerializator.Load().Where(a => a.Level == LevelsDictionary.CurrentLevel).ToList();
            var usageId = 0;

            foreach (var breaking in breakings.Where(a => a.IsActive))
            {
                breaking.Broke();
                foreach (var step in breaking.CurrentInnerBreaking.BreakingInnerSteps)
                {
                    // One instrument of a type serves every step that needs it.
                    var instrumentStep = _steps.FirstOrDefault(a => step.IsInstrument && a.IsInstrument && a.Type == step.Type);
                    if (instrumentStep != null)
                    {
                        step.UsageId = instrumentStep.UsageId;
                    }
                    else
                    {
                        // Ids start at 1 and grow only when a part is spawned, so steps wrench,
                        // wrench, gear in that order get ids 1, 1, 2.
                        step.UsageId = ++usageId;
                        SpawnScenePart(step);
                    }
                    _steps.Add(step);
                }
            }

            foreach (var item in FindObjectsOfType<BrokenWFFItem>())
            {
                item.Init(breakings.FirstOrDefault(a => a.BreakingId == item.BreakingId) ?? new WorkForFixikBreaking { BreakingId = item.BreakingId });
            }

            _progressView.Init();
        }

        private void SpawnScenePart(WorkForFixikBreakingInnerStep step)
        {
            step.ScenePartPrefab = Resources.Load(step.ScenePartResourcesPath) as GameObject;
            step.SceneGO = Instantiate(step.ScenePartPrefab);
            // The scene needs at least as many waypoints as spawned parts, since each part takes a
            // random waypoint and removes it from the list.
            step.SceneGO.transform.parent = _scenePartsWps.RemoveRandomItem();
            step.SceneGO.transform.localPosition = Vector3.zero;
            step.SceneGO.GetComponent<WorkForFixikScenePart>().Init(step);
        }

        public bool IsNecessaryPanelPart(int usageId)
        {
            return _steps.Any(a => a.UsageId == usageId && !a.IsComplete);
        }

        public void SetPanelGO(int usageId, BasePanelObject panelObject)
        {
            _steps.Where(a => a.UsageId == usageId).ToList().ForEach(a => a.PanelGO = panelObject.gameObject);
        }
    }
}
