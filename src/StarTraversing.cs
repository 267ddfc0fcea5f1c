/*
 * Moves a star toward maxPosition and fires targetReached once it is within 0.2 units, after which
 * it stops moving. Clicking it destroys it at once. InitStopShining shrinks it over 60 frames,
 * fails the level unless calledByUser is set, then destroys it; repeat calls start only one
 * shrink.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class StarTraversing : MonoBehaviour {

    public Vector2 minPosition;
    public Vector2 maxPosition;
    public float speed = 1f;
    public Vector2 targetPosition;
    public Vector3 originalScale;

    public UnityEvent targetReached;

    private bool calledByUser = false;
    private bool targetReachedCalled = false;
    private bool fadingStarted = false;

    private void Start() {
        originalScale = transform.localScale;
        targetPosition = maxPosition;
    }

    private void Update() {
        if (targetReachedCalled) { return; }
        // The distance check uses maxPosition, which Start copied into targetPosition.
        if (Vector3.Distance(transform.position, maxPosition) < 0.2f) {
            targetReached.Invoke();
            targetReachedCalled = true;
        }
		// Each frame this covers a fixed fraction of the remaining gap, about 1/60 at speed 1 and
		// 60 fps. The star slows as it nears the target and depends on the 0.2 threshold to
		// finish.
		transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * speed);
    }
    
    /// <summary>
    /// Needs a collider. Destroying here ends the star without going through the fail path in
    /// StopShining.
    /// </summary>
    private void OnMouseUpAsButton() {
        Destroy(gameObject);
    }

    public void InitStopShining() {
        StartCoroutine(StopShining());
    }

    private IEnumerator StopShining() {
        if (fadingStarted) { yield break; }
        fadingStarted = true;
        for (int i = 0; i < 60; i++)
        {
            // Scale runs 1, 59/60, down to 1/60 of the original, with z held at 1. This counts
            // frames, so the real duration depends on frame rate.
            transform.localScale = new Vector3((1 - (i / 60f)) * originalScale.x, (1 - (i / 60f)) * originalScale.y, 1f);
            yield return null; // Waits for 1 frame
        }
        if (!calledByUser) {
			Debug.Log("Fail");
            LevelManager.instance.Fail();
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Jumps to minPosition; movement then resumes toward targetPosition unless targetReached has
    /// already fired.
    /// </summary>
    public void ResetPosition() {
        transform.position = minPosition;
    }

    private void OnDrawGizmosSelected() {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(minPosition, 0.2f);
        Gizmos.DrawSphere(maxPosition, 0.2f);
        Gizmos.DrawLine(minPosition, maxPosition);
    }
}
