/*
 * Shifts the rect's left anchor from rangeMin toward rangeMax as the combined digit count of
 * bullets and coins grows, then zeroes the offsets.
 */
using UnityEngine;

public class CornerRectScaler : MonoBehaviour
{
    public float rangeMin;
    public float rangeMax;

    private void Start ()
    {
        // For example, 120 bullets and 4500 coins give 3 + 4 = 7 digits.
        int coinsLength = UserPrefs.instance.GetBullets().ToString().Length + UserPrefs.instance.GetCoins().ToString().Length;
        float xMove;

        // Six digits or fewer give no move and eleven give the full span; the clamp order matches
        // the sign of the span. For example, rangeMin 0.6, rangeMax 0.4 and 8 digits give -0.08,
        // so the anchor lands at 0.52.
        if ( rangeMax < rangeMin )
            xMove = Mathf.Clamp( ( rangeMax - rangeMin ) * ( ( coinsLength - 6 ) / 5f ), rangeMax - rangeMin, 0 );
        else
            xMove = Mathf.Clamp( ( rangeMax - rangeMin ) * ( ( coinsLength - 6 ) / 5f ), 0, rangeMax - rangeMin );

        RectTransform rect = GetComponent<RectTransform>();
        rect.anchorMin = new Vector2( ( rangeMin + xMove ), rect.anchorMin.y );

        rect.offsetMin = new Vector2();
        rect.offsetMax = new Vector2();
    }
}
