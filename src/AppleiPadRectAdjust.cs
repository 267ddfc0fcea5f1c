/*
 * On screens with a width-to-height ratio under 1.4, replaces the RectTransform anchors with the
 * inspector values at start. It also zeroes the offsets so the rect fills those anchors exactly.
 * With overrideAnimation set, it rewrites the anchors every LateUpdate, after animation has run.
 */
using UnityEngine;

public class AppleiPadRectAdjust : MonoBehaviour
{
    public RectTransform rectTransform;

    [Header( "Anchors")]
    public Vector2 anchorMin;
    public Vector2 anchorMax;

    public bool overrideAnimation = false;

    private void Start ()
    {
        // The float cast avoids integer division. For example, 1024x768 gives 1.33 and passes,
        // while 1920x1080 gives 1.78 and is left alone.
        if ( ( float )Screen.width / Screen.height < 1.4f ) // iPad ratio
        {
            rectTransform.anchorMin = anchorMin;
            rectTransform.anchorMax = anchorMax;
            rectTransform.offsetMin = new Vector2();
            rectTransform.offsetMax = new Vector2();
        }
    }

    private void LateUpdate ()
    {
        if ( ! overrideAnimation )
            return;

        if ( ( float )Screen.width / Screen.height < 1.4f ) // iPad ratio
        {
            rectTransform.anchorMin = anchorMin;
            rectTransform.anchorMax = anchorMax;
        }
    }
}
