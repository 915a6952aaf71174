/*
 * Camera for this game that turns raycast hits into a click on a single scene object. The static
 * pick-up events clear the inherited _isActive flag on OnStartPickUp and set it again on
 * OnEndPickUp.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.GameWFF
{
    public class GameWFFCamera : BaseGameCamera
    {
        private void OnEnable()
        {
            WorkForFixikScenePart.OnStartPickUp += DisableCamera;
            WorkForFixikScenePart.OnEndPickUp += EnableCamera;
        }

        private void OnDisable()
        {
            WorkForFixikScenePart.OnStartPickUp -= DisableCamera;
            WorkForFixikScenePart.OnEndPickUp -= EnableCamera;
        }

        protected override void InputAction(List<RaycastHit> hits)
        {
            var sceneObjects = new List<BaseWFFSceneObject>();

            hits.ForEach(a => sceneObjects.AddRange(a.collider.GetComponents<BaseWFFSceneObject>()));

            if (sceneObjects.Count > 0)
            {
                // Picks the highest Priority. The strict comparison keeps the earliest hit on a
                // tie, so equal priorities are resolved by hit order.
                var nearestObject = sceneObjects[0];

                foreach (var o in sceneObjects)
                {
                    if (o.Priority > nearestObject.Priority)
                    {
                        nearestObject = o;
                    }
                }
                
                nearestObject.Click();
            }
        }

        private void DisableCamera()
        {
            _isActive = false;
        }

        private void EnableCamera()
        {
            _isActive = true;
        }
    }
}
