/*
 * Swings the object about Z between minAngle and maxAngle at speed degrees per second, reversing
 * once an edge is passed. The first swing goes downward because goingForward starts false.
 */
using UnityEngine;

public class TraversingRotation : MonoBehaviour {

	public float minAngle;
	public float maxAngle;
	public float speed;
	private bool goingForward;

    private void Update() {
        if (goingForward) {
			// eulerAngles.z reads back in the 0 to 360 range, so the limits must use that range;
			// -10 would read back as 350.
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, transform.rotation.eulerAngles.z + Time.deltaTime * speed));
			if (transform.rotation.eulerAngles.z > maxAngle) {
				goingForward = false;
			}
		} else {
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, transform.rotation.eulerAngles.z - Time.deltaTime * speed));
			if (transform.rotation.eulerAngles.z < minAngle) {
				goingForward = true;
			}
		}
    }
}
