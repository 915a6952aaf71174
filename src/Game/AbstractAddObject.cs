/*
 * Restores and persists a saved integer condition for a scene object identified by Id. While
 * enabled, it waits for the scene load to end. It then reads its saved condition, writes it back
 * through the property, and lets the subclass apply visuals in LoadObjectCondition. Every later
 * Condition assignment is saved at once.
 */
using UnityEngine;
using Com.Services;

namespace Com.Game
{
	public abstract class AbstractAddObject : MonoBehaviour
	{
        public string Id;

	    protected int _condition;

        public int Condition
	    {
            get { return _condition; }
            set { _condition = value; Save(); }
	    }

	    protected abstract void LoadObjectCondition();

	    protected virtual void OnEnable()
	    {
	        // The subscription holds for one load only; OnLoadComplete or OnDisable removes it.
	        GameSceneSerializationController.OnLoadEnd += OnLoadComplete;
	    }

	    protected virtual void OnDisable()
	    {
	        GameSceneSerializationController.OnLoadEnd -= OnLoadComplete;
	    }

	    void OnLoadComplete()
	    {
            GameSceneSerializationController.OnLoadEnd -= OnLoadComplete;

	        Condition = GameSceneSerializationController.Instance.GetAddObjectSavedData(Id).Condition;

	        LoadObjectCondition();
	    }

	    public virtual void SetCondition(int condition)
	    {
            Condition = condition;
	    }

        private void Save()
        {
            GameSceneSerializationController.Instance.SaveAddObjectData(this);
        }
    }
}
