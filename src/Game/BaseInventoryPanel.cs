using System.Collections.Generic;
using UnityEngine;

namespace Com.Game
{
	/// <summary>
	/// The inventory panel: its slots hold the panel parts, which fade in and become draggable while
	/// the panel is shown.
	/// </summary>
	public class BaseInventoryPanel : MonoBehaviour
	{
		private const float ShowTime = 0.3f;

		[SerializeField]
		protected List<InventoryWp> _inctrumentsWPs = new List<InventoryWp>();

		[SerializeField]
		private List<tk2dSprite> _sprites = new List<tk2dSprite>();

		protected List<BasePanelObject> _panelObjects = new List<BasePanelObject>();

		private bool _isShowed;
		public bool IsShowed { get { return _isShowed; } }

		public void SetState(bool state)
		{
			_isShowed = state;
			_sprites.ForEach(a => a.ChangeAlpha(ShowTime, a.color.a, state ? 1f : 0f));
			_panelObjects.ForEach(a => RefreshPanelObject(a, ShowTime));
		}

		protected BasePanelObject SpawnIntrument(GameObject prefab, Transform wp)
		{
			var go = Instantiate(prefab);
			go.transform.parent = wp;
			go.transform.localPosition = Vector3.zero;

			var panelObject = go.GetComponent<BasePanelObject>();
			RefreshPanelObject(panelObject, _isShowed ? ShowTime : 0f);
			return panelObject;
		}

		/// <summary>
		/// Moves each part from fromIndex on down into a free slot just before it, so the parts stay
		/// side by side after a removal.
		/// </summary>
		protected void RefreshPos(int fromIndex)
		{
			for (int i = Mathf.Max(fromIndex, 1); i < _inctrumentsWPs.Count; i++)
			{
				var from = _inctrumentsWPs[i];
				var to = _inctrumentsWPs[i - 1];

				if (from.IsEmpty || !to.IsEmpty) continue;

				to.Object = from.Object;
				to.BreakingInnerStep = from.BreakingInnerStep;
				to.IsEmpty = false;
				from.Object = null;
				from.BreakingInnerStep = null;
				from.IsEmpty = true;

				if (to.Object != null) to.Object.GoToNewWp(to.Wp);
				if (to.BreakingInnerStep != null) to.BreakingInnerStep.GoToNewWp(to.Wp);
			}
		}

		private void RefreshPanelObject(BasePanelObject panelObject, float time)
		{
			if (_isShowed)
			{
				panelObject.ShowPanelObject(time);
			}
			else
			{
				panelObject.HidePanelObject(time);
			}
		}
	}
}
