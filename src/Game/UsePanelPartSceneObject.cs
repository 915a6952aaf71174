/*
 * Target that accepts a specific panel part and raises its action event when used.
 */
using System;
using UnityEngine;

namespace Com.Game
{
    [RequireComponent(typeof(BoxCollider))]
    public class UsePanelPartSceneObject : AbstractSceneObject
	{
	    [SerializeField]
        public bool IsOpenGamePopup;

	    [SerializeField]
        public bool IsNotUsed;

        [SerializeField] protected InventoryObjectType _panelPartToUse;

	    [SerializeField] private Transform _panelPartWp;

		/// <summary>
		/// Matches only when the type equals the configured part and the object is active, which by
		/// default means it has an action subscriber.
		/// </summary>
		public bool ComparePanelPart(InventoryObjectType panelPartType) {
			if(panelPartType == _panelPartToUse && IsActive)
				return true;
			return false;
		}

		public Transform GetPanelPartWp()
		{
			return _panelPartWp;
		}

		public virtual void Action()
		{
			OnActionEvent();
		}
    }
}
