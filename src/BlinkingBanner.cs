/*
 * Alternates a SpriteRenderer between its starting sprite and swapSprite in bursts. Update counts
 * down one timer per phase: in the blinking phase the sprite toggles each time a random delay
 * expires, and then a stable phase of random length follows. Start must run first, because it
 * caches the renderer and the sprite to restore.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class BlinkingBanner : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    [Header("Sprites")]
    private Sprite originalSprite;
    public Sprite swapSprite;

    [Header("Timing settings")]
    [Range(0.01f, 5f)] public float blinkingDelayMin;
     [Range(0.01f, 5f)] public float blinkingDelayMax;
     [Range(0.01f, 5f)] public float stableDelayMin;
     [Range(0.01f, 5f)] public float stableDelayMax;

    private float blinkTimeout;
    private float stableTimeout;

    /// <summary>
    /// Remaining expiries in the current blinking phase. It starts at 0, so the first Update goes
    /// straight into a stable phase.
    /// </summary>
    private int blinkCount;
    
    private bool isStable;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        originalSprite = spriteRenderer.sprite;
    }

    void Update()
    {
        if (isStable)
        {
            stableTimeout -= Time.deltaTime;
        }
        else
        {
            blinkTimeout -= Time.deltaTime;
        }
        
        if (blinkTimeout <= 0f && !isStable)
        {
            // The count drops before the toggle, so a count of 3 gives two toggles, and the third
            // expiry switches to stable without toggling.
            blinkCount--;

            if (blinkCount <= 0)
            {
                stableTimeout = Random.Range(stableDelayMin, stableDelayMax);
                isStable = true;
                return;
            }
            
            blinkTimeout = Random.Range(blinkingDelayMin, blinkingDelayMax);

            SwitchMaterial(false);
        }

        if (stableTimeout <= 0f && isStable)
        {
            // Integer Random.Range excludes the max, so this picks 3 to 9.
            blinkCount = Random.Range(3, 10);
            blinkTimeout = Random.Range(blinkingDelayMin, blinkingDelayMax);
            SwitchMaterial(true);
            isStable = false;
        }
    }

    private void SwitchMaterial(bool setStable)
    {
        if (setStable)
        {
            spriteRenderer.sprite = originalSprite;
            
            return;
        }

        spriteRenderer.sprite = spriteRenderer.sprite == originalSprite ? swapSprite : originalSprite;
    }
}
