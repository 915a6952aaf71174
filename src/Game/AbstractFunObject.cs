/*
 * Base for clickable decorative objects: Show either starts the show animation or, when the object
 * is already shown, starts the timed hide instead. A press is passed on to Click, and subclasses
 * supply the animations.
 */
namespace Com.Game
{
    public abstract class AbstractFunObject : AbstractToucheObject
    {
        public bool IsShown = false;

        public void Show()
        {
            // A second Show on a visible object hides it by timeout instead of replaying the show.
            if(IsShown)
            {
                TimeOutHide();
            }
            else
            {
                IsShown = true;
                StartShow();
            }
        }

        public void Hide()
        {
            StartHide();
        }

        public void TimeOutHide()
        {
            StartTimeOutHide();
        }

        protected abstract void StartShow();
        protected abstract void StartHide();
        protected abstract void StartTimeOutHide();

        protected override void ButtonPressed()
        {
            Click();
        }

        protected abstract void Click();
    }
}
