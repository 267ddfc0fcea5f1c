/*
 * Opens a rating window once total play time passes 600 seconds, counting time from earlier
 * sessions plus time since this level loaded. It waits while any window is open. StartRedirect
 * opens storeUrl after 4 real seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RateGameWatcher : MonoBehaviour
{
    public GameObject rateGameWindow;
    public string storeUrl;

    private float playedTimeFromPreviousSessions;
    private bool alreadyRated;

    void Start()
    {
        if ( UserPrefs.instance.HasPlayedTime() )
            playedTimeFromPreviousSessions = UserPrefs.instance.GetPlayedTime();

        // Negative stored values count as zero.
        if ( playedTimeFromPreviousSessions <= 0f )
            playedTimeFromPreviousSessions = 0f;

        if ( UserPrefs.instance.HasRated() )
            alreadyRated = UserPrefs.instance.GetRated();
    }

    // Update is called once per frame
    void Update ()
    {
        if ( alreadyRated )
            return;

        if ( WindowOpener.windowOpened )
            return;

        // For example, 550 stored seconds plus 51 seconds in the level gives 601, which opens the
        // window.
        if ( playedTimeFromPreviousSessions + Time.timeSinceLevelLoad > 600)
        {
            // Saved before opening, so the window never appears again, even if dismissed.
            UserPrefs.instance.SetRated( true );
            alreadyRated = true;

            rateGameWindow.GetComponent<WindowOpener>().OpenWindow();
        }
    }

    public void StartRedirect()
    {
        StartCoroutine( RedirectToStore() );
    }

    IEnumerator RedirectToStore()
    {
        // Realtime wait, unaffected by a zero time scale.
        yield return new WaitForSecondsRealtime( 4 );

        Application.OpenURL( storeUrl );
    }
}
