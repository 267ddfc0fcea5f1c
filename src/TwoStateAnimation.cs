/*
 * Drives one Animator bool, named in animationName, as an on/off state that is reset to
 * defaultState on start and on each enable. Unity runs OnEnable before Start, so OnEnable calls
 * Start itself while animator is still unset; InverseState flips the current value.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class TwoStateAnimation : MonoBehaviour {
    public bool defaultState = false;
    [Header("Animation")]
    private Animator animator;
    public string animationName;
    private int animationHash;

    void Start() {
		animator = GetComponent<Animator>();
        animationHash = Animator.StringToHash(animationName);

        ChangeState(defaultState);
	}

    private void OnEnable() {
        if(!animator) {
            Start();

            return;
        }

        ChangeState(defaultState);
    }

    public void InverseState() {
        animator.SetBool(animationHash, !animator.GetBool(animationHash));
    }

    public void ChangeState(bool newState) {
        animator.SetBool(animationHash, newState);
    }
}
