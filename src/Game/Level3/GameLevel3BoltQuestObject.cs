using System;

namespace Com.Game.Level3
{
    public class GameLevel3BoltQuestObject : PickUpObject
    {
        /// <summary>
        /// Occurs when bolt added.
        /// </summary>
        public static event Action OnBoltAdded;
        /// <summary>
        /// Occurs when on drag metal detector.
        /// </summary>
        public event Action<bool> OnDragMetalDetector;

        /// <summary>
        /// Relays the detector's static drag event to this bolt's own instance event.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            MetalDetectorInstrument.OnDragMetalDetector += DragMetalDetector;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MetalDetectorInstrument.OnDragMetalDetector -= DragMetalDetector;
        }

        /// <summary>
        /// Raises the drag metal detector event.
        /// </summary>
        /// <param name="state">If set to <c>true</c> state.</param>
        void DragMetalDetector(bool state)
        {
            // Forwards only on light difficulty and while this bolt is active.
            if (_isLigthDifficulty
                && State == QuestObjectState.Active
                && OnDragMetalDetector != null)
            {
                OnDragMetalDetector(state);
            }
        }

        /// <summary>
        /// The first bolt enters the inventory; later bolts only raise OnBoltAdded, so the panel
        /// shows another bolt.
        /// </summary>
        protected override void AddToInventory(InventoryObject inventoryObject)
        {
            // If bolt not exists in inventory = OK. Another - increase bolts count.
            if (!InventoryManager.Instance.IsExistsInInventory(inventoryObject.ObjectType))
            {
                base.AddToInventory(inventoryObject);
            }
            else
            {
                if (OnBoltAdded != null)
                {
                    OnBoltAdded();
                }
            }
        }
    }
}
