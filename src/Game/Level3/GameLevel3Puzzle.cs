/*
 * Puzzle piece that StartMove sends sliding every frame in the given direction. It disables itself
 * shortly after leaving the popup camera view. Its collider is turned off when the move starts, so
 * it can no longer be hit.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace Com.Game.Level3
{
    public class GameLevel3Puzzle : MonoBehaviour
    {
        private Transform _instanceTransform;
        private tk2dCamera _camera;

        private bool _isMove;
        private bool _isHiden;

        private Vector3 _moveDirection;

        private List<tk2dSprite> _sprites;

        private void Start()
        {
            _instanceTransform = transform;
            _sprites = _instanceTransform.GetComponentsInChildren<tk2dSprite>().ToList();
            _camera = GameObject.FindGameObjectWithTag("GamePopupsCamera").GetComponent<tk2dCamera>();
        }

        public void StartMove(Vector3 direction)
        {
            _isMove = true;
            _moveDirection = direction;
            GetComponent<Collider>().enabled = false;
        }

        private void Update()
        {
            if(_isMove)
            {
                // Each frame moves the piece 0.3 of the direction vector, so its speed depends on
                // the swipe length and on the frame rate.
                _instanceTransform.Translate(_moveDirection * 0.3f);
            
                if(_isHiden == false)
                {
                    // Off-screen test against half the popup camera extents plus a 2-unit margin.
                    // With a width of 20.48, a piece hides once abs(x) exceeds 12.24; _isHiden
                    // makes the fade start only once.
                    if(Mathf.Abs(_instanceTransform.position.x) > _camera.ScreenExtents.width / 2f + 2f || Mathf.Abs(_instanceTransform.position.y) > _camera.ScreenExtents.height / 2f + 2f)
                    {
                        _isHiden = true;

                        _sprites.ForEach(a =>
                            {
                                a.HideToAlpha(time: 0.2f);
                            });

                        Invoke("MoveEnd", 0.2f);
                    }
                }
            }
        }

        private void MoveEnd()
        {
            gameObject.SetActive(false);
        }
    }
}
