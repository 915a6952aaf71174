using UnityEngine;

namespace Com
{
	/// <summary>
	/// An object that follows the pointer while dragged. _dragItem is the component that moves it;
	/// a disabled _dragItem takes no drags.
	/// </summary>
	public abstract class AbstractDragItem : MonoBehaviour
	{
		protected bool _isDragAvalibal = true;
		[SerializeField]
		protected Behaviour _dragItem;

		public bool IsDrag { get; private set; }

		public virtual bool DragEnabled
		{
			get { return _isDragAvalibal; }
			set
			{
				_isDragAvalibal = value;
				_dragItem.enabled = value;
			}
		}

		protected virtual void Awake()
		{
			if (_dragItem == null)
			{
				_dragItem = GetComponent<DragItem>();
			}
			if (_dragItem == null)
			{
				_dragItem = gameObject.AddComponent<DragItem>();
			}
		}

		/// <summary>
		/// A drag cut off by disabling ends as a drop.
		/// </summary>
		protected virtual void OnDisable()
		{
			StopDrag();
		}

		protected abstract void StartDrag();

		protected abstract void EndDrag();

		public void BeginDrag()
		{
			if (!_isDragAvalibal || IsDrag)
			{
				return;
			}
			IsDrag = true;
			StartDrag();
		}

		public void StopDrag()
		{
			if (!IsDrag)
			{
				return;
			}
			IsDrag = false;
			EndDrag();
		}
	}

	/// <summary>
	/// Moves its object with the pointer in the XY plane, keeping the grab offset, and tells the
	/// AbstractDragItem beside it when a drag starts and ends.
	/// </summary>
	public class DragItem : MonoBehaviour
	{
		private Vector3 _offset;

		private AbstractDragItem Item
		{
			get { return GetComponent<AbstractDragItem>(); }
		}

		private static Vector3 PointerPosition
		{
			get { return Camera.main.ScreenToWorldPoint(Input.mousePosition); }
		}

		private void OnMouseDown()
		{
			_offset = transform.position - PointerPosition;
			Item.BeginDrag();
		}

		private void OnMouseDrag()
		{
			if (!Item.IsDrag)
			{
				return;
			}
			var position = PointerPosition + _offset;
			transform.position = new Vector3(position.x, position.y, transform.position.z);
		}

		private void OnMouseUp()
		{
			Item.StopDrag();
		}

		private void OnDisable()
		{
			if (Item != null)
			{
				Item.StopDrag();
			}
		}
	}
}
