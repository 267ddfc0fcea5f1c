/*
 * Pauses the Animator once at startup for either minDelay or a random delay, then resumes it.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(Animator))]
public class DelayAnimation : MonoBehaviour
{
    private Animator animator;

    public bool randomDelay;
    public float minDelay;
    public float maxDelay;

    private void Start()
    {
        animator = GetComponent<Animator>();

        StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        // The animator stays enabled for the first frame, because this yield comes before it is
        // disabled.
        yield return null;
        
        animator.enabled = false;

        if (randomDelay)
        {
            // Float Random.Range includes both ends. When randomDelay is off, minDelay alone is
            // used.
            yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));
        }
        else
        {
            yield return new WaitForSeconds(minDelay);
        }
        
        animator.enabled = true;
    }
}
