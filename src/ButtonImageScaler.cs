/*
 * Gives a pressed look to a button image. OnButtonDown shrinks the rect by scalePercentage and can
 * shift it down by pixelDistanceToMove, and OnButtonUp restores the scale and shifts it back up.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( RectTransform ) )]
public class ButtonImageScaler : MonoBehaviour
{
    public Button targetButton;
    [Range(0.1f, 1f)]
    public float scalePercentage;
    public bool moveDown;
    public int pixelDistanceToMove;

    private Vector3 originalScale;
    private RectTransform rectTransform;

    private void Start () {
        rectTransform = GetComponent<RectTransform>();
        // Captured once at Start; every release returns to this scale.
        originalScale = rectTransform.localScale;
    }

    public void OnButtonDown () {
        // Only x and y are scaled and z is forced to 1. For example, a scale of 1 with 0.9 becomes
        // (0.9, 0.9, 1).
        rectTransform.localScale = new Vector3( originalScale.x * scalePercentage,
                                                originalScale.y * scalePercentage,
                                                1 );

        // The shift is relative, so down and up calls must come in pairs. Two downs without an up
        // lower the rect twice.
        if ( moveDown )
        {
            // Both offsets move by the same amount, so the rect keeps its height. For example, y
            // offsets 10 and 20 with distance 5 become 5 and 15.
            rectTransform.offsetMax = new Vector2( rectTransform.offsetMax.x, rectTransform.offsetMax.y - pixelDistanceToMove );
            rectTransform.offsetMin = new Vector2( rectTransform.offsetMin.x, rectTransform.offsetMin.y - pixelDistanceToMove );
        }
    }

    public void OnButtonUp ()
    {
        // Also restores z to the value captured at Start.
        rectTransform.localScale = originalScale;

        if ( moveDown )
        {
            rectTransform.offsetMax = new Vector2( rectTransform.offsetMax.x, rectTransform.offsetMax.y + pixelDistanceToMove );
            rectTransform.offsetMin = new Vector2( rectTransform.offsetMin.x, rectTransform.offsetMin.y + pixelDistanceToMove );
        }
    }
}
