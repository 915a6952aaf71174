/*
 * Pairs a scene object with a focus time that starts at zero.
 */
using UnityEngine;

namespace Com.Game
{
	public class PanelPartInstrumentFocusTimeData {
		public MonoBehaviour SceneObject;
		
		public float FocusTime;
		
		public PanelPartInstrumentFocusTimeData(MonoBehaviour sceneObject){
			SceneObject = sceneObject;
			FocusTime = 0;
		}
		
	}
}
