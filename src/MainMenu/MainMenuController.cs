/*
 * Resets the level chooser's cached scroll position to 1 whenever the main menu starts.
 */
using Com.MenuChooseLevel;
using UnityEngine;

namespace Com.MainMenu
{
    public class MainMenuController : MonoBehaviour
    {

		// Use this for initialization
		private void Start ()
		{
		    MenuChooseLevelScroll.CachedPos = 1;
	    }
	
	}
}
