/*
 * Scene object whose click runs the callback passed to Init; before Init, or with a null callback,
 * a click does nothing.
 */
using System;
using UnityEngine;

namespace Com.GameWFF
{
    public class DrytsTytsSceneObject : BaseWFFSceneObject
    {
        private Action _onClick;

        public void Init(Action onClick)
        {
            _onClick = onClick;
        }

        protected override void OnClick()
        {
            if (_onClick != null)
            {
                _onClick();
            }
        }
    }
}
