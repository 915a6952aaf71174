/*
 * Keeps one of two renderers on according to the side passed to BaseQuestManager.SetLighting. Left
 * lighting disables the left renderer and enables the right one, and right lighting does the
 * reverse.
 */
using UnityEngine;

namespace Com.Game
{
    public class SceneObjectLightingChanger : MonoBehaviour
    {
        [SerializeField]
        private Renderer _leftSide;
        [SerializeField]
        private Renderer _rigthSide;

        private void OnEnable()
        {
            // Reacts only while enabled; until the first event, the renderers keep their scene
            // states.
            BaseQuestManager.OnLightingChange += LightingChange;
        }
        private void OnDisable()
        {
            BaseQuestManager.OnLightingChange -= LightingChange;
        }

        private void LightingChange(BaseQuestManager.LightingSide side)
        {
            switch (side)
            {
                case BaseQuestManager.LightingSide.left:
                    _leftSide.enabled = false;
                    _rigthSide.enabled = true;
                    break;
                case BaseQuestManager.LightingSide.right:
                    _leftSide.enabled = true;
                    _rigthSide.enabled = false;
                    break;
            }
        }
    }
}
