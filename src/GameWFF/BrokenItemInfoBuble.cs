/*
 * Shows a popup listing the inner repair steps of a breaking. It places one read-only panel-part
 * prefab per step and closes on the first touch or mouse press. Init must run before the first
 * Update because it stores the breaking that sizing and layout read. Closing waits one second,
 * fades every child sprite, raises the static OnCloseBuble event and then destroys the popup.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.GameWFF
{
	public class BrokenItemInfoBuble : MonoBehaviour
	{
		[SerializeField] private tk2dSlicedSprite _bubleSprite;
		[SerializeField] private List<BrokenItemInfoBubleWps> _wps;

		private WorkForFixikBreaking _breaking;
		private bool _isClosed;

		public static event System.Action OnCloseBuble;

		public void Init(WorkForFixikBreaking breaking)
		{
			_breaking = breaking;

			// Above world y zero the whole bubble is mirrored vertically (coef -1).
			var coef = transform.position.y > 0 ? -1 : 1;

			transform.localScale = new Vector3(1, coef, 1);

			_bubleSprite.dimensions = GetBubleScale();
			_bubleSprite.transform.localPosition = new Vector3(2.22f, 0f, 0);

			var i = 0;
			foreach (var innerStep in _breaking.CurrentInnerBreaking.BreakingInnerSteps)
			{
				var partGo = Instantiate(Resources.Load(innerStep.PanelPartResourcesPath)) as GameObject;
				// The layout is picked by step count minus one, so _wps needs one entry per
				// supported count. For example, three steps use _wps[2] and its Wps[0..2].
				partGo.transform.parent = _wps[_breaking.CurrentInnerBreaking.BreakingInnerSteps.Count - 1].Wps[i++];
				partGo.transform.localPosition = Vector3.zero;
				// The coef factor cancels the parent's mirror. A parent y scale of -1 times -0.7
				// gives a net 0.7, so parts stay upright.
				partGo.transform.localScale = new Vector3(0.7f, coef * 0.7f, 1);

				partGo.transform.GetComponent<WorkForFixikInventoryObject>().DragEnabled = false;

				// For steps that are not yet done, sprites tagged CheckMark are left out. Check
				// marks are therefore recoloured only on completed parts.
				var sprites = innerStep.IsComplete 
					? partGo.GetComponentsInChildren<tk2dSprite>().ToList() 
					: partGo.GetComponentsInChildren<tk2dSprite>().Where(a => a.tag != "CheckMark").ToList();
				sprites.ForEach(a=> a.SortingOrder = -9);
				sprites.ForEach(a => a.SetAlpha(1));

			}
		}

		/// <summary>
		/// Step counts other than 2, 3 or 4, including 1, fall to the 400 by 400 default.
		/// </summary>
		Vector2 GetBubleScale()
		{
			switch (_breaking.CurrentInnerBreaking.BreakingInnerSteps.Count)
			{
				case 2:
					return new Vector2(550, 400);
				case 3:
					return new Vector2(700, 400);
				case 4:
					return new Vector2(550, 550);
				default:
					return new Vector2(400, 400);
			}
		}

		private void Update()
		{
			// _isClosed keeps a held touch from starting a new close coroutine every frame.
			if (!_isClosed && (Input.touchCount > 0 || Input.GetMouseButtonDown(0)))
			{
				StartCoroutine(CloseBuble());
			}
		}

		IEnumerator CloseBuble()
		{
			_isClosed = true;

			yield return new WaitForSeconds(1f);
			GetComponentsInChildren<tk2dSprite>().ToList().ForEach(a => a.SetAlpha(0.2f, 0));

			yield return new WaitForSeconds(0.2f);
			if (OnCloseBuble != null) OnCloseBuble();

			Destroy(gameObject);
		}
	}
}
