using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game
{
	/// <summary>
	/// The level's inventory: its panel and the pomogator, the button that opens the panel, takes the
	/// picked up items and moves along the shown panel to stand after the last item.
	/// </summary>
	public abstract class BaseInventoryManager<T> : MonoBehaviour where T : BaseInventoryManager<T>
	{
		private const string PomogatorAnimatorTrigger = "StartAnim";
		private const float PomogatorMoveTime = 0.3f;

		/// <summary>
		/// Null while the scene has no inventory of this kind.
		/// </summary>
		public static T Instance;

		[SerializeField]
		protected BaseInventoryPanel _panel;

		[SerializeField]
		private Transform _pomogator;

		[SerializeField]
		private Animator _pomogatorAnimator;

		[SerializeField]
		private Vector3 _pomogatorStep = new Vector3(2f, 0f, 0f);

		[SerializeField]
		private Transform _pickUpedObjectsWp;
		public Transform PickUpedObjectsWp { get { return _pickUpedObjectsWp; } }

		[SerializeField]
		private Transform _pomogatorWp;
		public Transform PomogatorWp { get { return _pomogatorWp; } }

		private Vector3 _pomogatorStartPos;

		public abstract int InventoryCount { get; }

		public abstract bool IsInventoryEmpty { get; }

		private void Awake()
		{
			Instance = (T)this;
			_pomogatorStartPos = _pomogator.localPosition;
		}

		private void OnDestroy()
		{
			if (Instance == this)
			{
				Instance = null;
			}
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDisable()
		{
		}

		protected virtual void InventoryChangeState(bool state)
		{
		}

		/// <summary>
		/// An empty inventory does not open.
		/// </summary>
		public void ShowHideInventory()
		{
			if (!_panel.IsShowed && IsInventoryEmpty) return;

			_panel.SetState(!_panel.IsShowed);
			MovePomogatorToPos();
			InventoryChangeState(_panel.IsShowed);
		}

		public void PomogatorAnim()
		{
			if (_pomogatorAnimator != null)
			{
				_pomogatorAnimator.SetTrigger(PomogatorAnimatorTrigger);
			}
		}

		public void MovePomogatorToPos()
		{
			var pos = _panel.IsShowed ? _pomogatorStartPos + _pomogatorStep * InventoryCount : _pomogatorStartPos;
			LeanTween.moveLocal(_pomogator.gameObject, pos, PomogatorMoveTime);
		}

		public void ShowPomogator(float time)
		{
			SetPomogatorState(true, time);
		}

		public void HidePomogator(float time)
		{
			SetPomogatorState(false, time);
		}

		private void SetPomogatorState(bool state, float time)
		{
			_pomogator.GetComponentsInChildren<Collider>().ToList().ForEach(a => a.enabled = state);
			_pomogator.GetComponentsInChildren<tk2dSprite>().ToList().ForEach(a => a.ChangeAlpha(time, a.color.a, state ? 1f : 0f));
		}
	}
}
