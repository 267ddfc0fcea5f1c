using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles sprite and/or color at random intervals between the min and max delay.
/// </summary>
[RequireComponent( typeof( Image ) )]
public class BlinkingImage : MonoBehaviour
{
    private Image image;
    [Header( "Sprites")]
    public bool switchingSprites;
    private Sprite originalSprite;
    public Sprite swapSprite;

    [Header( "Colors" )]
    public bool switchingColors;
    public Color originalColor;
    public Color swapColor;

    [Header( "Timing settings" )]
    [Range( 0.01f, 5f )]
    public float blinkingDelayMin;
    [Range( 0.01f, 5f )]
    public float blinkingDelayMax;
    private float blinkTimeout;
    private bool isStable;

    private void Start ()
    {
        image = GetComponent<Image>();
        originalSprite = image.sprite;
    }

    // Update is called once per frame
    private void Update ()
    {
        // The timeout starts at zero, so the first frame toggles at once.
        blinkTimeout -= Time.deltaTime;

        if ( blinkTimeout <= 0 )
        {
            // Random.Range with floats includes both ends; if min is greater than max the values
            // are still returned from that span.
            blinkTimeout = Random.Range( blinkingDelayMin, blinkingDelayMax );

            // After the first toggle the state is true and shows the original values; the next
            // toggle shows the swap values.
            isStable = !isStable;

            if ( switchingSprites )
                image.sprite = isStable ? originalSprite : swapSprite;

            if ( switchingColors )
                image.color = isStable ? originalColor : swapColor;
        }
    }
}
