/*
 * One frame after Start, makes the rect square using its current height for both sides, then turns
 * the object off and on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class SrollViewItemSizeKeeper : MonoBehaviour
{
    private void Start ()
    {
        StartCoroutine( LateStart() );
    }
    private IEnumerator LateStart ()
    {
        yield return null;

        RectTransform rect = GetComponent<RectTransform>();
        // sizeDelta equals the size only when the anchors coincide. For example, a height of 120
        // gives (120, 120).
        rect.sizeDelta = new Vector2( rect.rect.height, rect.rect.height );

        // Deactivating and reactivating runs OnDisable and OnEnable on the object's components.
        rect.gameObject.SetActive( false );
        rect.gameObject.SetActive( true );
    }
}
