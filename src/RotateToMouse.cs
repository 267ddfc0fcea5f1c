/*
 * Each frame, rotates the object about Z to face the mouse cursor in world space.
 */
using UnityEngine;

public class RotateToMouse : MonoBehaviour {

	Camera mainCamera;

    void Start() {
		mainCamera = Camera.main;
    }

    void Update() {
		Vector3 mousePosition = mainCamera.ScreenToWorldPoint(Input.mousePosition);
		float rotateZ = Mathf.Atan2(mousePosition.y - transform.position.y, mousePosition.x - transform.position.x);
		// Atan2 gives radians from +X. For example, a cursor straight above gives 90 - 55 = 35
		// degrees.
		float angle = Mathf.Rad2Deg * rotateZ - 55;
		transform.rotation = Quaternion.Euler(0f, 0f, angle);
    }
}
