/*
 * Invokes onClick when the mouse is pressed and released over this object's collider.
 */
using UnityEngine;
using UnityEngine.Events;

public class SpriteClick : MonoBehaviour
{
    public UnityEvent onClick;

    void OnMouseUpAsButton ()
    {
        onClick.Invoke();
    }
}
