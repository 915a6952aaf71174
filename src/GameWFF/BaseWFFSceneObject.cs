/*
 * Base class for clickable scene objects: Click calls the overridable OnClick hook, and the camera
 * uses Priority to choose between overlapping hits.
 */
using UnityEngine;

namespace Com.GameWFF
{
    public class BaseWFFSceneObject : MonoBehaviour
    {
        public int Priority; 

        public void Click()
        {
            OnClick();
        }

        protected virtual void OnClick()
        {
            
        }
    }
}
