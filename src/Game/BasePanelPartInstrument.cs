using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game
{
	/// <summary>
	/// An inventory part dragged from the panel: dropped on a T that GetComparedSceneObjects keeps it
	/// acts on it, else it goes back to its slot.
	/// </summary>
	public class BasePanelPartInstrument<T> : BasePanelObject where T : Component
	{
		private const float GoToStartPosTime = 0.2f;
		private const float AwayFromPanelDistance = 1f;

		[SerializeField]
		protected Animator _animator;

		/// <summary>
		/// The point under which targets are looked for; the part itself when not set.
		/// </summary>
		[SerializeField]
		protected Transform _checkTargetPoint;

		protected Transform _instanceTransform;

		protected bool _onPanel = true;

		private bool _dragState;

		protected override void OnAwake()
		{
			base.OnAwake();
			_instanceTransform = transform;
			if (_checkTargetPoint == null)
			{
				_checkTargetPoint = _instanceTransform;
			}
		}

		protected override void SetDragState(bool state)
		{
			_dragState = state;
			_isDragAvalibal = state;
			GetComponent<Collider>().enabled = state;
			_dragItem.enabled = state;
		}

		protected override void StartDrag()
		{
			OnStartDrag();
		}

		private void Update()
		{
			if (IsDrag)
			{
				if (_onPanel && _instanceTransform.localPosition.magnitude > AwayFromPanelDistance)
				{
					_onPanel = false;
					PanelPartDragEvent(PanelPartState.awayFromPanel);
				}
				CheckWorldBorderMove();
				OnGameDragUpdate();
			}
		}

		protected override void EndDrag()
		{
			OnEndDrag();

			var p = _checkTargetPoint.position;
			var sceneObjects = Physics.RaycastAll(new Ray(new Vector3(p.x, p.y, -200f), Vector3.forward))
				.SelectMany(a => a.collider.GetComponents<T>())
				.Where(a => a.gameObject != gameObject).ToList();

			var comparedObjects = GetComparedSceneObjects(sceneObjects);
			if (comparedObjects.Count > 0)
			{
				InstrumentAction(comparedObjects[0]);
			}
			else
			{
				OnFaultAction();
			}
		}

		protected virtual List<T> GetComparedSceneObjects(List<T> sceneObjects)
		{
			return sceneObjects;
		}

		protected virtual void InstrumentAction(T comparedItem)
		{
			DragEnabled = false;
			EndUsePanelPart();
		}

		protected virtual void EndUsePanelPart()
		{
			GoToStartPos(true);
			PanelPartDragEvent(PanelPartState.endDragUse);
		}

		protected virtual void OnFaultAction()
		{
			GoToStartPos(true);
			PanelPartDragEvent(PanelPartState.endDragUse);
		}

		/// <summary>
		/// Returns the part to its slot, where it is draggable again while the panel is shown.
		/// </summary>
		protected void GoToStartPos(bool isAnimate)
		{
			_onPanel = true;
			if (isAnimate)
			{
				LeanTween.moveLocal(gameObject, Vector3.zero, GoToStartPosTime).setOnComplete(() => SetDragState(_dragState));
			}
			else
			{
				_instanceTransform.localPosition = Vector3.zero;
				SetDragState(_dragState);
			}
		}

		protected void DestroyInstrument()
		{
			LeanTween.scale(gameObject, Vector3.zero, GoToStartPosTime);
			Destroy(gameObject, GoToStartPosTime);
		}

		protected virtual void OnStartDrag()
		{
		}

		protected virtual void OnEndDrag()
		{
		}

		protected virtual void OnGameDragUpdate()
		{
		}

		protected virtual void CheckWorldBorderMove()
		{
		}
	}
}
