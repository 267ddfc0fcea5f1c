/*
 * Moves the object to transformPosition once on Awake when the screen's width-to-height ratio is
 * under 1.4.
 */
using UnityEngine;

[RequireComponent( typeof( Transform ) )]
public class AppleiPadTransformAdjust : MonoBehaviour
{
    public Vector3 transformPosition;

    private void Awake ()
    {
        if ( ( float )Screen.width / Screen.height < 1.4f ) // iPad ratio
            GetComponent<Transform>().localPosition = transformPosition;
    }
}
