/*
 * Shows the shadow object while the pointer is over this collider.
 */
using UnityEngine;

public class OnHoverShow : MonoBehaviour
{

    public GameObject shadow;

    private void OnMouseEnter() {
        shadow.SetActive(true);
    }

    private void OnMouseExit() {
        shadow.SetActive(false);
    }
}
