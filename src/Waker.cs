/*
 * During its own Awake, calls Created on the ICreated component of objectToWake.
 */
using UnityEngine;

public class Waker : MonoBehaviour {
    public GameObject objectToWake;

    void Awake () {
		objectToWake.GetComponent<ICreated>().Created();
	}
}
