/*
 * At Start, deactivates this object when the switch from the last recorded scene to the current
 * one is one of four listed menu pairs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingDoorWatcher : MonoBehaviour
{
    private void Start ()
    {
        string lastScene = UserPrefs.instance.GetLastScene();
        string currentScene = SceneManager.GetActiveScene().name;

        // MainMenu and CharacterSelect hide it in both directions, as do CharacterSelect and
        // LevelSelect. LevelSelect to MainMenu keeps it shown.
        if ( ( lastScene.Equals( "CharacterSelect" ) && currentScene.Equals( "MainMenu" ) ) ||
            ( lastScene.Equals( "CharacterSelect" ) && currentScene.Equals( "LevelSelect" ) ) ||
            ( lastScene.Equals( "LevelSelect" ) && currentScene.Equals( "CharacterSelect" ) ) ||
            ( lastScene.Equals( "MainMenu" ) && currentScene.Equals( "CharacterSelect" ) ) )
            gameObject.SetActive( false );
    }
}
