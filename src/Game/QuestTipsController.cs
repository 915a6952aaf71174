/*
 * Shows a hint star on the current guide object after more than 30 seconds with no star shown, and
 * restarts that wait whenever any quest object completes.
 */
using UnityEngine;

namespace Com.Game
{
	public class QuestTipsController : BaseTipsController
	{
		private const float AutoTipTime = 30f;

		private float _autoTipTimer;

		private void OnEnable()
		{
			AbstractQuestObject.OnComplete += CompleteAnyQuestObject;
		}

		private void OnDisable()
		{
			AbstractQuestObject.OnComplete -= CompleteAnyQuestObject;
		}

		public void ShowManualTip(AbstractQuestObject questObject){
		}

		void Update () {
			_autoTipTimer += Time.deltaTime;

			// The timer resets only when it has passed the limit and no star is up, so it keeps
			// growing while a star is shown.
			if(_autoTipTimer > AutoTipTime && !_isAnyStarShowed)
			{
				_autoTipTimer = 0f;
				var tmp = BaseQuestManager.GetCurrentGuidObject();
				if(tmp != null){
					ShowStar(tmp.SceneObject.transform);
				}

			}
		}

		void CompleteAnyQuestObject(AbstractQuestObject questObject)
		{
			_autoTipTimer = 0f;
			HideStar();
		}
	}
}
