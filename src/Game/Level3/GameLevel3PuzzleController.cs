/*
 * Swipe mini-game for the level 3 puzzle popup. A touch picks a piece by raycasting from the touch
 * point. Once the finger moves more than one world unit, the piece is sent off in the swipe
 * direction and removed from the list. When the list is empty, the popup closes half a second
 * later. InputMethod returns TouchInput, and MouseInput follows the same steps for the mouse.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Game.Level3
{
    public class GameLevel3PuzzleController : MonoBehaviour
    {
        private const string MiniGamePuzzleTag = "GameLevel3MiniGamePuzzle";

        private Camera _camera;

        private Vector3 _currentPos;
        private Vector3 _startPos;

        private GameLevel3Puzzle _hittedPuzzle;

        [SerializeField]
        private List<GameLevel3Puzzle> _puzzles = new List<GameLevel3Puzzle>();

        private System.Action InputMethod
        {
            get
            {
                return TouchInput;
            }
        }

        private void Start()
        {
            _camera = GameObject.FindGameObjectWithTag("GamePopupsCamera").GetComponent<Camera>();
        }

        private void Update()
        {
            InputMethod.Invoke();
        }

        private void TouchInput()
        {
            if (Input.touchCount > 0)
            {
                // Only the touch with fingerId 0 is tracked, so a second finger is ignored.
                if(Input.GetTouch(0).fingerId == 0)
                {
                    Vector3 iPos = _camera.ScreenToWorldPoint(Input.GetTouch(0).position);
                    // z is set to the camera's z, so the raycast in GetHittedPuzzle starts at the
                    // camera plane and runs forward.
                    _currentPos = new Vector3(iPos.x, iPos.y, _camera.transform.position.z);
                
                    switch (Input.GetTouch(0).phase)
                    {    
                        case TouchPhase.Began:
                            TouchStart();
                            break;
                        case TouchPhase.Moved:
                            TouchInProgress();
                            break;
                    }
                }
            }
        }

        private void MouseInput()
        {
            Vector3 iPos = _camera.ScreenToWorldPoint(Input.mousePosition);
            _currentPos = new Vector3(iPos.x, iPos.y, _camera.transform.position.z);

            if (Input.GetMouseButtonDown(0))
            {
                TouchStart();
            }

            if (Input.GetMouseButton(0) && _hittedPuzzle != null)
            {
                TouchInProgress();
            }
        }

        private void TouchStart()
        {
            _startPos = _currentPos;
            _hittedPuzzle = GetHittedPuzzle(_startPos);
        }

        private void TouchInProgress()
        {
            if(_hittedPuzzle != null)
            {
                Vector3 delta = _currentPos - _startPos;
                // Equal to delta.magnitude. Example: a swipe from (0,0) to (0.6,0.8) gives 1.0,
                // which is not above 1, so nothing moves yet.
                float deltaMagnitude = Mathf.Sqrt(delta.x * delta.x + delta.y * delta.y + delta.z * delta.z);
                
                if(deltaMagnitude > 1)
                {
                    StartPuzzleMove(delta);
                }
            }
        }

        private GameLevel3Puzzle GetHittedPuzzle(Vector3 castPos)
        {
            GameLevel3Puzzle puzzle = null;
            RaycastHit hit;
            // The ray runs along +z from the touch point; a collider without a GameLevel3Puzzle
            // yields null.
            if(Physics.Raycast(castPos, Vector3.forward, out hit))
            {
                puzzle = hit.transform.GetComponent<GameLevel3Puzzle>();
            }

            return puzzle;
        }

        private void StartPuzzleMove(Vector3 direction)
        {
            _hittedPuzzle.StartMove(direction);
            _puzzles.Remove(_hittedPuzzle);
            // Clearing the selection stops further Moved events from sending the same piece again.
            _hittedPuzzle = null;

            if(_puzzles.Count == 0)
            {
                Invoke("StartComleteMiniGame", 0.5f);
            }
        }

        private void StartComleteMiniGame()
        {
            GamePopupsManager.Close(PopupId.GameLevel3Puzzle);
        }
    }
}
