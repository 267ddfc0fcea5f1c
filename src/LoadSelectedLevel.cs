/*
 * Loads the stored selected level by build index, with a transition through HandleScenes.
 */
using UnityEngine;

public class LoadSelectedLevel : MonoBehaviour
{
    public void LoadLevel ()
    {
        HandleScenes.instance.LoadSceneWithTransition( ( int )UserPrefs.instance.GetLevel() );
    }
}
