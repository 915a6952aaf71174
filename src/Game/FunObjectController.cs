/*
 * Shows fun objects on a timer, after _startDelay and then every _repeatRate seconds. It calls
 * Show on a random hidden object, or on any object if all are shown. Nothing happens while the
 * linked quest object exists and is not complete.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Com.Game
{
    public class FunObjectController : MonoBehaviour
    {
        [SerializeField]
        private AbstractQuestObject _questObject;

        [SerializeField]
        private float _startDelay = 1f;

        [SerializeField]
        private float _repeatRate = 90f;

        [SerializeField]
        private List<AbstractFunObject> _funObjects = new List<AbstractFunObject>();

        private void Start()
        {
            InvokeRepeating("ShowObject", _startDelay, _repeatRate);
        }

        private void ShowObject()
        {
            if(_questObject != null && _questObject.State != QuestObjectState.Complete)
            {
                return;
            }

            AbstractFunObject funObject = _funObjects.Where(a => a.IsShown == false).ToList().GetRandomItem();

            // Falling back to any object means an already shown one gets Show, which hides it by
            // timeout.
            if(funObject == null)
            {
                funObject = _funObjects.GetRandomItem();
            }

            funObject.Show();
        }
    }
}
