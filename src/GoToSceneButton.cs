/*
 * Connects the button's click to a transitioned load of sceneIndex through the HandleScenes
 * singleton, and removes that listener on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToSceneButton : MonoBehaviour
{
    public Button button;
    public int sceneIndex;

    private void Start ()
    {
        button.onClick.AddListener( GoToScene );
    }

    private void GoToScene ()
    {
        HandleScenes.instance.LoadSceneWithTransition( sceneIndex );
    }

    private void OnDestroy()
    {
        button.onClick.RemoveListener( GoToScene );
    }
}
