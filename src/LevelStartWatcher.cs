/*
 * Starts a level: hides the player and waits while the tutorial image is active. If loading is
 * still enabled, it then waits 70 frames, shows the player, plays the "Portal" sound and switches
 * the animator to unscaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelStartWatcher : MonoBehaviour
{
    public Animator animator;
    public GameObject player;
    public GameObject imageTutorial;

    private void Start ()
    {
        StartCoroutine( Watch() );
    }

    private IEnumerator Watch ()
    {
        // Wait for one frame to activate level color previously (due to title screen)
        yield return null;

        player.SetActive( false );

        // A missing tutorial value counts as unfinished, and then the animator runs in unscaled
        // time.
        if ( ! ( UserPrefs.instance.HasTutorialFinished() && UserPrefs.instance.GetTutorialFinished() ) )
            animator.updateMode = AnimatorUpdateMode.UnscaledTime;

        while ( imageTutorial.activeSelf )
            yield return null;

        // If a transition has already cleared loadingEnabled, the player stays hidden.
        if ( HandleScenes.instance.loadingEnabled )
        {
            // Counted in frames, so the wait depends on the frame rate; at 60 fps it is about 1.2
            // seconds.
            for ( int i = 0; i < 70; i++ )
                yield return null;

            player.SetActive( true );
            AudioManager.instance.PlaySoundEffect( "Portal" );
            animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        }
    }
}
