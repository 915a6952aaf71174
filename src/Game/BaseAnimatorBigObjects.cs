/*
 * Starts a subclass-defined animation coroutine on request; by default the animation waits zero
 * seconds and ends.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game
{
	public class BaseAnimatorBigObjects : MonoBehaviour
	{
		public void StartAnim()
		{
			StartCoroutine(Anim());
		}

		protected virtual IEnumerator Anim()
		{
			yield return new WaitForSeconds(0f);
		}
	}
}
