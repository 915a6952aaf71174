/*
 * Sets the aquarium's mud, on and off objects, water colour and waterline from one of three saved
 * conditions after the scene load ends.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2AddObjectAquarium : AbstractAddObject
	{
        [SerializeField] private List<tk2dSprite> _mudSprites = new List<tk2dSprite>();
		[SerializeField] private GameObject _offGO;
		[SerializeField] private GameObject _onGO;
		[SerializeField] private tk2dSprite _water;
		[SerializeField] private tk2dSprite _waterline;
		[SerializeField] private Color _waterColor1;
		[SerializeField] private Color _waterColor2;
		[SerializeField] private Color  _waterColor3;

	    protected override void LoadObjectCondition()
	    {
	        // Condition 0 or any unlisted value shows the mud, the off object and the first water
	        // colour, with the waterline hidden. Conditions 1 and 2 clear the mud, swap to the on
	        // object and show the waterline, differing only in the water colour. Each branch sets
	        // all five visuals.
	        switch (Condition)
	        {
	            default:
	                _mudSprites.ForEach(a => a.SetAlpha(1));
	                _offGO.SetActive(true);
	                _onGO.SetActive(false);
	                _water.color = _waterColor1;
	                _waterline.SetAlpha(0);
	            break;
	            case 1:
	                _mudSprites.ForEach(a => a.SetAlpha(0));
	                _offGO.SetActive(false);
	                _onGO.SetActive(true);
	                _water.color = _waterColor2;
	                _waterline.SetAlpha(1);
	                break;
	            case 2:
	                _mudSprites.ForEach(a => a.SetAlpha(0));
	                _offGO.SetActive(false);
	                _onGO.SetActive(true);
	                _water.color = _waterColor3;
	                _waterline.SetAlpha(1);
	                break;
	        }
	    }
	}
}
