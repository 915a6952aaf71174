/*
 * Pulses a phone battery fragment, then hides the battery and closes the first mobile phone popup.
 */
using System.Collections;
using Com.Game;
using UnityEngine;

namespace Com.Game.Level1
{
	public class AnimatorPhone1 : BaseAnimatorBigObjects
	{
		[SerializeField] private tk2dSprite _battary;
		[SerializeField] private tk2dSprite _battaryFragnent;
		[SerializeField] private float _pulseTime = .5f;

		protected override IEnumerator Anim()
		{
			// With the default 0.5 s pulse, the four SetAlpha calls alternate 0 and 1 every 0.5 s,
			// 2 s in all; both sprites are then set to 0, and the popup closes 4 s later.
			_battaryFragnent.SetAlpha(_pulseTime, 0);
			yield return new WaitForSeconds(_pulseTime);
			_battaryFragnent.SetAlpha(_pulseTime, 1);
			yield return new WaitForSeconds(_pulseTime);
			_battaryFragnent.SetAlpha(_pulseTime, 0);
			yield return new WaitForSeconds(_pulseTime);
			_battaryFragnent.SetAlpha(_pulseTime, 1);
			yield return new WaitForSeconds(_pulseTime);
			_battaryFragnent.SetAlpha(_pulseTime, 0);
			_battary.SetAlpha(_pulseTime, 0);

			yield return new WaitForSeconds(4f);
			GamePopupsManager.Close(PopupId.GameLevel1MobilePhoneState1);
		}
	}
}
