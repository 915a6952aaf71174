/*
 * Waits seven seconds after the animation starts, then closes the second mobile phone state popup.
 */
using System.Collections;
using Com.Game;
using UnityEngine;

namespace Com.Game.Level1
{
	public class AnimatorPhone2 : BaseAnimatorBigObjects
	{
		protected override IEnumerator Anim()
		{
			yield return new WaitForSeconds(7f);
			GamePopupsManager.Close(PopupId.GameLevel1MobilePhoneState2);
		}
	}
}
