/*
 * Gives animation clips and other callers one public method that invokes the UnityEvent action set
 * up in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationEvent : MonoBehaviour {
    public UnityEvent action;

    public void CallAnimationEvent() {
        action.Invoke();
    }
}
