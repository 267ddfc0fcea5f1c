/*
 * Each frame, turns the object to match the main camera's forward and up directions, so it shows
 * flat toward the camera.
 */
using UnityEngine;

public class FacingUI : MonoBehaviour
{
    Camera targetCamera;

    private void Start ()
    {
        targetCamera = Camera.main;
    }

    private void Update ()
    {
        transform.LookAt( transform.position + targetCamera.transform.rotation * Vector3.forward,
                        targetCamera.transform.rotation * Vector3.up );
    }
}
