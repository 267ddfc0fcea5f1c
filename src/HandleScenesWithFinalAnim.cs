/*
 * HandleScenes variant that plays a final transition on a second animator and percentage label. It
 * reuses the inherited openHash, the loadingEnabled gate and the same load loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class HandleScenesWithFinalAnim : HandleScenes
{
    [Header( "Final Animation" )]
    public TextMeshProUGUI finalPercentage;
    public Animator finalAnimator;

    /// <summary>
    /// Hides HandleScenes.instance, so this static is registered separately from the base
    /// singleton.
    /// </summary>
    public new static HandleScenesWithFinalAnim instance;

    private void Awake ()
    {
        if ( instance == null )
            instance = this;
        else if ( this != instance )
        {
            Destroy( instance.gameObject );
            instance = this;
        }

        DontDestroyOnLoad( gameObject );
    }

    public void LoadSceneWithFinalTransition ( int buildIndex )
    {
        StartCoroutine( TransitionToSceneWithFinalAnim( buildIndex ) );
    }

    //start the new scene
    public IEnumerator TransitionToSceneWithFinalAnim ( int buildIndex )
    {
        // Closes finalAnimator and waits for EnableLoading, which FinalAnimationFinished in
        // HandleScenesDelegate calls on this instance.
        finalAnimator.SetBool( openHash, false );
        loadingEnabled = false;

        if ( finalPercentage )
            finalPercentage.text = "0%";

        while ( ! loadingEnabled )
            yield return null;

        AsyncOperation loadOperation = SceneManager.LoadSceneAsync( buildIndex );
        loadOperation.allowSceneActivation = true;

        while ( ! loadOperation.isDone )
        {
            // Same 0.9 rescale as the base loader. For example, a progress of 0.63 shows "70%".
            float progress = Mathf.Clamp01(loadOperation.progress / .9f);

            if ( finalPercentage )
                finalPercentage.text = ((int)( progress * 100 )) + "%";

            if ( loadOperation.progress == 0.9f )
                Time.timeScale = 1;

            yield return null;
        }

        // Restores the normal time scale once the load and activation are done.
        Time.timeScale = 1;
    }
}
