/*
 * Pulses the first three arrow sprites in a loop. Arrow i starts i × 0.2 s later (0, 0.2 and 0.4
 * s), and later cycles pass a delay of 0, so the stagger is kept. The list needs at least three
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Com.MenuChooseLevel
{
    public class MenuChooseLevelArrows : MonoBehaviour
    {
        [SerializeField]
        private List<tk2dSprite> _arrows = new List<tk2dSprite>();

        private void Start ()
	    {
            for (int i = 0; i < 3; i++)
            {
                StartCoroutine(ArrowsAnimation(i, _arrows[i]));
            }
        }


        IEnumerator ArrowsAnimation(int delay, tk2dSprite arrow)
        {
            yield return new WaitForSeconds(delay * 0.2f);
            arrow.SetAlpha(0.5f, 0.4f);
            yield return new WaitForSeconds(0.5f);
            arrow.SetAlpha(0.5f, 1);
            yield return new WaitForSeconds(3);
            StartCoroutine(ArrowsAnimation(0, arrow));
        }

    }    
}
