/*
 * Persistent loader singleton. A load first closes the transition animator, then waits until
 * EnableLoading is called, which HandleScenesDelegate does from an animation event. It then loads
 * the scene asynchronously while writing a percentage label, and finally restores the time scale.
 * TransitionFromScene opens the animator again. A newer instance replaces the older one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class HandleScenes : MonoBehaviour
{
    public const int LOBBY_SCENE = 0;

    /// <summary>
    /// Hashed once per instance, so SetBool avoids a string lookup.
    /// </summary>
    protected readonly int openHash = Animator.StringToHash( "Open" );

    public TextMeshProUGUI loadingPercentage;

    public Animator animator;
    public bool loadingEnabled = true;

    public static HandleScenes instance;

    void Awake ()
    {
        if ( instance == null )
            instance = this;
        else if ( this != instance )
        {
            // Unlike AlertOpener, the newest instance wins and the older object is destroyed.
            Destroy( instance.gameObject );
            instance = this;
        }

        DontDestroyOnLoad( gameObject );
    }

    public void LoadSceneWithTransition ( int buildIndex )
    {
        StartCoroutine( TransitionToScene( buildIndex ) );
    }

    //start the new scene
    public IEnumerator TransitionToScene ( int buildIndex )
    {
        // Clearing loadingEnabled makes the loop below wait for the closing animation's
        // EnableLoading call. If EnableLoading never comes, the coroutine never loads.
        animator.SetBool( openHash, false );
        loadingEnabled = false;

        if ( loadingPercentage )
            loadingPercentage.text = "0%";

        while ( ! loadingEnabled )
            yield return null;

        AsyncOperation loadOperation = SceneManager.LoadSceneAsync( buildIndex );
        loadOperation.allowSceneActivation = true;

        while ( ! loadOperation.isDone )
        {
            // Unity's async progress stops at 0.9 until activation, so it is rescaled. For
            // example, 0.45 shows "50%" and 0.9 shows "100%".
            float progress = Mathf.Clamp01( loadOperation.progress / .9f );

            if ( loadingPercentage )
                loadingPercentage.text = ( int )( progress * 100 ) + "%";

            // Restores the normal time scale at 0.9, when loading is done and only activation
            // remains, or after the load when 0.9 was passed between frames.
            if ( loadOperation.progress == 0.9f )
                Time.timeScale = 1;

            yield return null;
        }

        // Reached after activation, so the time scale is reset even when 0.9 was never seen
        // exactly.
        Time.timeScale = 1;
    }

    public void LoadSceneNoTransition ( int buildIndex )
    {
        // Stores the scene being left before the switch; LoadingDoorWatcher compares it with the
        // new scene. The transitioned load does not store it.
        UserPrefs.instance.SetLastScene( SceneManager.GetActiveScene().name );
        SceneManager.LoadScene( buildIndex );
    }

    public void EnableLoading ()
    {
        loadingEnabled = true;
    }

    public void TransitionFromScene ()
    {
        animator.SetBool( openHash, true );
    }

    public void LoadSceneWithTransitionAndWindowCheck ( int buildIndex )
    {
        // Ignored while any WindowOpener window is marked open.
        if ( WindowOpener.windowOpened )
            return;

        LoadSceneWithTransition( buildIndex );
    }
}
