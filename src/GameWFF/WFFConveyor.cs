/*
 * Breakable conveyor that moves which box collider is enabled, toggles a particle effect and fades
 * a treasure sprite. The broken state enables every collider, and completing the repair leaves
 * only the first one enabled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.GameWFF
{
    public class WFFConveyor : BrokenWFFItem
    {
        [SerializeField] private List<BoxCollider> _colliders = new List<BoxCollider>();
        [SerializeField] private ParticleSystem _sandWater;
        [SerializeField] private tk2dSprite _treasure;

        private int _colNumber;
        private bool _isParticlePlay;
        
        private void ChangeCollider()
        {
            // Enables the collider after _colNumber and wraps to 0; with three colliders and
            // _colNumber 2, it enables index 0.
            _colliders[_colNumber + 1 > _colliders.Count - 1 ? 0 : _colNumber + 1].enabled = true;
        }

        private void DisableCollider()
        {
            // Stores the index of the first enabled collider for ChangeCollider. At least one
            // collider must be enabled, because FindIndex returns -1 when none is.
            _colNumber = _colliders.FindIndex(a => a.enabled == true);
            _colliders[_colNumber].enabled = false;
        }

        private void ParticleControl()
        {
            if (!_isParticlePlay)
            {
                _isParticlePlay = true;
                _sandWater.Play();
            }
            else
            {
                _sandWater.Stop();
                _isParticlePlay = false;
            }
        }

        private void ShowTreasure()
        {
            _treasure.ShowFromAlpha(0.2f);
        }

        private void HideTreasure()
        {
            _treasure.HideToAlpha(0.2f);
        }

        protected override void LoadBrokenState()
        {
            _colliders.ForEach(a => a.enabled = true);
        }

        protected override void OnCompleteRepair()
        {
            _colliders.ForEach(a => a.enabled = false); 
            _colliders[0].enabled = true;
        }

    }
}
