/*
 * Tap quest object with an inspector-assigned Animator for subclasses to drive.
 */
using UnityEngine;

namespace Com.Game {
    public abstract class AbstractAnimationObject : TapQuestObject {
	    [SerializeField]
	    protected Animator _animator;
    }
}
