/*
 * Holds one drum cell and reports the text its label currently shows.
 */
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1LockerDrumElement : MonoBehaviour
    {
        [SerializeField]
        private tk2dTextMesh _label = null;

        public string GetValue()
        {
            return this._label.text;
        }
    }
}
