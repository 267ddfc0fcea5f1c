/*
 * Base toggle that shows onState or offState according to a state supplied by a subclass. Here the
 * state is always true and both ChangeState overloads do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoolControl : MonoBehaviour
{
    public Image image;

    public Sprite onState;
    public Sprite offState;

    protected virtual void Start ()
    {
        // The sprite is chosen once at Start, so later changes must set image.sprite themselves.
        image.sprite = GetCurrentState() ? onState : offState;
    }

    protected virtual bool GetCurrentState () { return true; }
    public virtual void ChangeState () { }
    public virtual void ChangeState ( bool state ) { }
}
