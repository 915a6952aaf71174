/*
 * Turns presses of mouse button 0 into a horizontal pager. Once the pointer has moved
 * _dragThreshold world units from where it went down, the scroll starts: any running tween on the
 * object is cancelled and the object follows the pointer. On release, it goes to the nearest page
 * through MoveToPos, which clamps the index and tweens there with an overshooting ease. Subclasses
 * hook OnStartScroll, OnEndScroll and UnitStartPos. Clearing IsScrollActive ends a press as if the
 * button were released.
 */
using UnityEngine;

namespace Com
{
	/// <summary>
	/// Pages side by side, _offset apart: page N sits at x = N * _offset. The object follows a
	/// horizontal drag and, on release, slides softly to the nearest page.
	/// </summary>
	public class SoftClosingScroll : MonoBehaviour
	{
		#region Variables&properties

		[SerializeField]
		protected GameObject _scrollableObject;
		[SerializeField]
		protected float _offset = 10f;
		[SerializeField]
		private int _pagesCount = 1;
		[SerializeField]
		protected Camera _camera;
		[SerializeField]
		private float _closingTime = 0.3f;
		/// <summary>
		/// A drag shorter than this, in world units, stays a tap.
		/// </summary>
		[SerializeField]
		private float _dragThreshold = 0.3f;

		protected int _currentID;

		private bool _isPressed;
		private bool _isScrolling;
		private float _pressPointerX;
		private float _pressObjectX;

		public bool IsScrollActive { get; set; } = true;

		#endregion

		#region Unity methods

		private void Start()
		{
			UnitStartPos();
		}

		private void Update()
		{
			if (Input.GetMouseButtonDown(0) && IsScrollActive)
			{
				_isPressed = true;
				_pressPointerX = PointerX;
				_pressObjectX = _scrollableObject.transform.localPosition.x;
			}
			if (!_isPressed)
			{
				return;
			}
			if (!Input.GetMouseButton(0) || !IsScrollActive)
			{
				_isPressed = false;
				if (_isScrolling)
				{
					_isScrolling = false;
					// Divides x by the page width and rounds. With _offset 10, x 27 gives 2.7,
					// which becomes page 3. x -14 gives -1.4, which rounds to -1 and is then
					// clamped to page 0 by MoveToPos.
					MoveToPos(Mathf.RoundToInt(_scrollableObject.transform.localPosition.x / _offset));
					OnEndScroll();
				}
				return;
			}
			var shift = PointerX - _pressPointerX;
			if (!_isScrolling && Mathf.Abs(shift) >= _dragThreshold)
			{
				_isScrolling = true;
				LeanTween.cancel(_scrollableObject);
				OnStartScroll();
			}
			if (_isScrolling)
			{
				var position = _scrollableObject.transform.localPosition;
				// The position is the press-time x plus the total pointer shift, not a per-frame
				// sum, so the object stays locked to the pointer without drifting.
				_scrollableObject.transform.localPosition = new Vector3(_pressObjectX + shift, position.y, position.z);
			}
		}

		#endregion

		#region Public methods

		public void MoveToPos(int pos)
		{
			_currentID = Mathf.Clamp(pos, 0, _pagesCount - 1);
			LeanTween.cancel(_scrollableObject);
			LeanTween.moveLocalX(_scrollableObject, _currentID * _offset, _closingTime).setEase(LeanTweenType.easeOutBack);
		}

		#endregion

		#region Protected methods

		protected virtual void UnitStartPos()
		{
			MoveToPos(_currentID);
		}

		protected virtual void OnStartScroll()
		{
		}

		protected virtual void OnEndScroll()
		{
		}

		#endregion

		private float PointerX
		{
			get { return _camera.ScreenToWorldPoint(Input.mousePosition).x; }
		}
	}
}
