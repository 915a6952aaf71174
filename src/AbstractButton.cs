using UnityEngine;

namespace Com
{
    /// <summary>
    /// A tapped collider: ButtonPressed on press, ButtonAction on a release over it, EndDragEvent on every release.
    /// </summary>
    public abstract class AbstractButton : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void ButtonPressed()
        {
        }

        protected virtual void ButtonAction()
        {
        }

        protected virtual void EndDragEvent()
        {
        }

        private void OnMouseDown()
        {
            ButtonPressed();
        }

        private void OnMouseUpAsButton()
        {
            ButtonAction();
        }

        private void OnMouseUp()
        {
            EndDragEvent();
        }
    }
}
