/*
 * Sets the tint of every SpriteRenderer on this object and its children to color.
 */
using UnityEngine;

public class Colorizer : MonoBehaviour
{
    public Color color;

    [ContextMenu("Colorize")]
    public void Colorize()
    {
        foreach ( SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>() )
        {
            spriteRenderer.color = color;
        }
    }
}
