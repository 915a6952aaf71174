/*
 * Breakable hatch that manages its box colliders: loading the broken state enables all of them,
 * and completing the repair enables the first one again without disabling the others.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.GameWFF
{
    public class WFF3Hatch : BrokenWFFItem
    {
        [SerializeField] private List<BoxCollider> _colliders = new List<BoxCollider>();


        private void EnableCollider(int colId)
        {
            _colliders[colId].enabled = true;
        }

        private void DisableCollider()
        {
            _colliders.ForEach(a => a.enabled = false);
        }

        protected override void LoadBrokenState()
        {
            _colliders.ForEach(a => a.enabled = true);

        }

        protected override void OnCompleteRepair()
        {
            _colliders[0].enabled = true;
        }

    }
}
