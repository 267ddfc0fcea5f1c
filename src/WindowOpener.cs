/*
 * Shows and hides a window through an Animator bool named Opened. The static windowOpened flag is
 * shared by every WindowOpener, so a checked open does nothing while any checked window is open.
 * Closing sets Opened to false and deactivates the object after 1.5 real seconds.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class WindowOpener : MonoBehaviour {
    protected Animator animator;

    public static bool windowOpened;

    protected readonly int openedHash = Animator.StringToHash("Opened");

    protected void Start() {
		animator = GetComponent<Animator>();
	}
	
	protected void OnEnable() {
        if(!animator) {
            // Unity runs OnEnable before Start, so the first enable fetches the Animator here.
            animator = GetComponent<Animator>();
        }

        animator.SetBool(openedHash, true);

        // This cancels any pending Disable, so a window reopened within 1.5 seconds of closing is
        // not switched off.
        StopAllCoroutines();
    }

    public void OpenWindow() {
        if(windowOpened) {
            return;
        }
        
        gameObject.SetActive(true);
        windowOpened = true;

        // SetActive(true) already runs OnEnable on an inactive object; this explicit call also
        // covers an object that is still active, such as one that is still closing.
        OnEnable();
    }

    public bool OpenWindowWithCheck() {
        if(windowOpened) {
            return false;
        }

        gameObject.SetActive(true);
        windowOpened = true;

        OnEnable();

        return true;
    }

    /// <summary>
    /// Ignores windowOpened and leaves it untouched, so it can stack over a checked window.
    /// </summary>
    public void OpenWindowNoCheck() {
        gameObject.SetActive(true);

        OnEnable();
    }

    public void CloseWindow() {
        StopAllCoroutines();
        StartCoroutine(Disable());
        
        animator.SetBool(openedHash, false);
        windowOpened = false;
    }

    /// <summary>
    /// Leaves windowOpened as it was.
    /// </summary>
    public void CloseWindowNoCheck() {
        StopAllCoroutines();
        StartCoroutine(Disable());

        animator.SetBool(openedHash, false);
    }

    protected IEnumerator Disable() {
        yield return new WaitForSecondsRealtime(1.5f);

        gameObject.SetActive(false);
    }
}
