using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3BoltSceneObject : UsePanelPartSceneObject
    {
        /// <summary>
        /// The particles.
        /// </summary>
        [SerializeField]
        ParticleSystem _particles;
        /// <summary>
        /// The bolt quest object.
        /// </summary>
        [SerializeField]
        GameLevel3BoltQuestObject _boltQuestObject;

        /// <summary>
        /// Needs _boltQuestObject assigned, otherwise subscribing throws.
        /// </summary>
        void OnEnable()
        {
            _boltQuestObject.OnDragMetalDetector += DragMetalDetector;
        }

        void OnDisable()
        {
            _boltQuestObject.OnDragMetalDetector -= DragMetalDetector;
        }

        /// <summary>
        /// Raises the drag metal detector event.
        /// </summary>
        /// <param name="state">If set to <c>true</c> state.</param>
        void DragMetalDetector(bool state)
        {
            // Particles show only while the detector is being dragged.
            _particles.enableEmission = state;
        }

        public override void Action()
        {
            // Emission stops once the bolt is used, even if a drag is still going on.
            base.Action();
            _particles.enableEmission = false;
        }
    }
}
