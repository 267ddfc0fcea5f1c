/*
 * Opens quitGameWindow through HandleWindow when Escape is released. DoQuitGame exits the
 * application.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    public GameObject quitGameWindow;

    private void Update()
    {
        if ( Input.GetKeyUp(KeyCode.Escape) )
        {
            HandleWindow.instance.OpenWindowNoLimit(quitGameWindow);
        }
    }

    public void DoQuitGame()
    {
        Application.Quit();
    }
}
