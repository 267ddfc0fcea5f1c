/*
 * Holds the Animator off for delay seconds after Start and after each enable. It waits one frame,
 * disables the Animator, then re-enables it when the wait ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class DelayedAnimation : MonoBehaviour
{
    public float delay;
    Animator animator;

    private void Start ()
    {
        animator = GetComponent<Animator>();
        StartCoroutine( PlayWithDelay() );
    }

    private void OnEnable ()
    {
        // On the first activation OnEnable runs before Start, so the Animator is fetched here if
        // Start has not done it yet.
        if ( ! animator )
            animator = GetComponent<Animator>();

        StartCoroutine( PlayWithDelay() );
    }

    private IEnumerator PlayWithDelay ()
    {
        yield return null;
        animator.enabled = false;

        // Scaled time, so a zero time scale stretches the wait.
        yield return new WaitForSeconds( delay );

        animator.enabled = true;
    }
}
