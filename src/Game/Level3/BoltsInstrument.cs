using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace Com.Game.Level3
{
    public class BoltsInstrument : PanelPartInstrument
    {
        /// <summary>
        /// The bolts.
        /// </summary>
        [SerializeField]
        List<Renderer> _bolts = new List<Renderer>();

        /// <summary>
        /// Subscribed only while enabled, so a disabled panel misses bolts added in that time.
        /// RefreshBolts makes up for this at awake.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            GameLevel3BoltQuestObject.OnBoltAdded += ShowBolt;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            GameLevel3BoltQuestObject.OnBoltAdded -= ShowBolt;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            // The 0.1s delay makes the count read later than awake, presumably after other objects
            // are set up.
            Invoke("RefreshBolts", 0.1f);
        }

        /// <summary>
        /// Refreshs the bolts.
        /// </summary>
        void RefreshBolts()
        {
            // Shows one bolt per bolt already picked up. It needs a GameLevel3AddObjectBolts in
            // the scene.
            int boltsPickedUpCount = FindObjectOfType<GameLevel3AddObjectBolts>().BoltsPickedUpCount;
            for (int i = 0; i < boltsPickedUpCount; i++)
            {
                ShowBolt();
            }
        }

        /// <summary>
        /// Shows the bolt.
        /// </summary>
        void ShowBolt()
        {
            // Turns on a random hidden bolt renderer. When all are shown, extra calls do nothing.
            List<Renderer> toShow = _bolts.Where(a => !a.enabled).ToList();
            if (toShow.Count > 0)
            {
                toShow.GetRandomItem().GetComponent<Renderer>().enabled = true;
            }
        }
    }
}
