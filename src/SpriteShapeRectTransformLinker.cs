/*
 * Fits the first four spline points of the SpriteShape to the RectTransform's rect, grown by the
 * pixel margins and moved by the translation, and then rebuilds the shape. Linking runs on Start
 * and on each enable, either immediately or one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

[RequireComponent( typeof( SpriteShapeController ) )]
[RequireComponent( typeof( RectTransform ) )]
public class SpriteShapeRectTransformLinker : MonoBehaviour
{
    SpriteShapeController spriteShapeController;
    RectTransform rectTransform;
    public int pixelMarginWidth;
    public int pixelMarginHeight;
    public int pixelTranslateX;
    public int pixelTranslateY;
    public bool useDelayedLink;

    /// <summary>
    /// The context menu lets the link be run from the inspector.
    /// </summary>
    [ContextMenu("Link shape")]
    private void Start ()
    {
        spriteShapeController = GetComponent<SpriteShapeController>();
        rectTransform = GetComponent<RectTransform>();

        if ( ! useDelayedLink )
            LinkShape();
        else
            StartCoroutine( DelayLink() );
    }

    private void OnEnable ()
    {
        // On the first activation OnEnable runs before Start, so Start is called here to fetch the
        // components. Start still runs afterwards and links again.
        if (! spriteShapeController )
        {
            Start();
            return;
        }

        if ( ! useDelayedLink )
            LinkShape();
        else
            StartCoroutine( DelayLink() );
    }

    private IEnumerator DelayLink ()
    {
        // Defers the link by one frame, so the rect size read is the one it has then.
        yield return null;

        LinkShape();
    }

    private void LinkShape ()
    {
        // Writes points 0 to 3, so the spline needs at least four points; any further points are
        // left unchanged.
        Spline spline = spriteShapeController.spline;

        // Corners run top-left, top-right, bottom-right, bottom-left, in the rect's local space.
        // For example, x -50, y -25, width 100, height 50 and margins 10 and 5 give (-60,30),
        // (60,30), (60,-30) and (-60,-30).
        spline.SetPosition( 0, new Vector3( rectTransform.rect.x - pixelMarginWidth + pixelTranslateX,
                                            rectTransform.rect.y + rectTransform.rect.height + pixelMarginHeight + pixelTranslateY ) );
        spline.SetPosition( 1, new Vector3( rectTransform.rect.x + rectTransform.rect.width + pixelMarginWidth + pixelTranslateX,
                                            rectTransform.rect.y + rectTransform.rect.height + pixelMarginHeight + pixelTranslateY ) );
        spline.SetPosition( 2, new Vector3( rectTransform.rect.x + rectTransform.rect.width + pixelMarginWidth + pixelTranslateX,
                                            rectTransform.rect.y - pixelMarginHeight + pixelTranslateY ) );
        spline.SetPosition( 3, new Vector3( rectTransform.rect.x - pixelMarginWidth + pixelTranslateX,
                                            rectTransform.rect.y - pixelMarginHeight + pixelTranslateY ) );

        // Rebuilds the rendered shape from the updated spline.
        spriteShapeController.RefreshSpriteShape();
    }
}
