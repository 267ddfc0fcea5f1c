/*
 * Context-menu tools that shift the RGB of every renderer in sprites by step and keep alpha.
 * LoadAllChildren fills the array from this object and its children, and the array must be filled
 * before the other two run.
 */
using UnityEngine;

public class BrightnessChanger : MonoBehaviour
{
    public int step;
    public SpriteRenderer[] sprites;

    [ContextMenu("Load all children sprites")]
    public void LoadAllChildren()
    {
        sprites = GetComponentsInChildren<SpriteRenderer>();
    }

    [ContextMenu("Add brightness")]
    public void AddBrightness()
    {
        for (int n = 0; n < sprites.Length; n++)
        {
            Color32 oldColor = sprites[n].color;
            
            // Each sum is done in int and clamped before the byte cast, so red 250 plus step 10
            // gives 255 rather than wrapping to 4.
            sprites[n].color = new Color32( (byte)Mathf.Clamp(oldColor.r + step, 0, 255),
                (byte)Mathf.Clamp(oldColor.g + step, 0, 255),
                (byte)Mathf.Clamp(oldColor.b + step, 0, 255),
                oldColor.a );
        }
    }

    [ContextMenu("Lower brightness")]
    public void LowerBrightness()
    {
        for (int n = 0; n < sprites.Length; n++)
        {
            Color32 oldColor = sprites[n].color;
            
            sprites[n].color = new Color32( (byte)Mathf.Clamp(oldColor.r - step, 0, 255),
                (byte)Mathf.Clamp(oldColor.g - step, 0, 255),
                (byte)Mathf.Clamp(oldColor.b - step, 0, 255),
                oldColor.a );
        }
    }
}
