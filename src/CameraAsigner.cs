/*
 * Points its Canvas's worldCamera at Camera.main at start. When checkOnLevelLoad is set, it does
 * so again after every scene load, picking up the new scene's main camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent( typeof( Canvas ) )]
public class CameraAsigner : MonoBehaviour
{
    Canvas canvas;
    public bool checkOnLevelLoad;

    private void Awake ()
    {
        // Subscribed in Awake and removed in OnDestroy, so a destroyed component gets no more
        // callbacks.
        SceneManager.sceneLoaded += SceneLoaded;
    }

    private void Start ()
    {
        canvas = GetComponent<Canvas>();
        canvas.worldCamera = Camera.main;
    }

    private void SceneLoaded ( Scene scene, LoadSceneMode loadSceneMode )
    {
        if ( checkOnLevelLoad )
            Start();
    }

    private void OnDestroy ()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
    }
}
