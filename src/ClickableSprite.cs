/*
 * Invokes action when the mouse is pressed and released over this object's collider.
 */
using UnityEngine;
using UnityEngine.Events;

public class ClickableSprite : MonoBehaviour
{
    public UnityEvent action;

    private void Start ()
    {
        
    }

    private void OnMouseUpAsButton ()
    {
        // The enabled check keeps a disabled component from firing the action.
        if ( ! enabled )
            return;

        action.Invoke();
    }
}
