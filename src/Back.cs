/*
 * Invokes the backPress event on each frame in which the Escape key is released.
 */
using UnityEngine;
using UnityEngine.Events;

public class Back : MonoBehaviour
{
    public UnityEvent backPress;

    private void Update ()
    {
        if ( Input.GetKeyUp( KeyCode.Escape ) )
            backPress.Invoke();
    }
}
