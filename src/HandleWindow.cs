/*
 * Persistent singleton that tracks at most one opened window. OpenWindow refuses while a window is
 * tracked or blockedByButton is set. Opening disables the listed colliders and deactivates the
 * listed objects; closing re-enables the colliders only. The NoLimit methods skip tracking and
 * blocking, and a scene load clears the tracked window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HandleWindow : MonoBehaviour
{
    [HideInInspector]
    public GameObject openedWindow;
    /// <summary>
    /// Set through BlockByButton to refuse OpenWindow, and cleared by every CloseWindow call.
    /// </summary>
    public bool blockedByButton = false;

    public Collider[] collidersToDisableOnWindowOpen;
    public GameObject[] gameObjectsToDeactivateOnWindowOpen;

    public static HandleWindow instance;

    private void Awake ()
    {
        if ( instance == null )
            instance = this;
        else if ( instance != this )
        {
            // Newest instance wins; the earlier object is destroyed.
            Destroy( instance.gameObject );
            instance = this;
        }

        DontDestroyOnLoad( gameObject );
    }

    private void Start ()
    {
        // Removed again in OnDestroy.
        SceneManager.sceneLoaded += SceneLoaded;
    }

    private void SceneLoaded ( Scene scene, LoadSceneMode loadSceneMode )
    {
        // Reset window open
        openedWindow = null;
    }

    public void BlockByButton ( bool blocked )
    {
        blockedByButton = blocked;
    }

    public void CloseWindow ( GameObject window )
    {
        // Closing a window that is not the tracked one leaves the tracking as it is, but still
        // re-enables the colliders and clears the block.
        if ( window == openedWindow )
            openedWindow = null;

        window.SetActive( false );

        EnableOnClose();
        blockedByButton = false;
    }

    public void OpenWindow ( GameObject window )
    {
        // A refused call changes nothing, including colliders and objects.
        if ( openedWindow != null || blockedByButton )
            return;

        openedWindow = window;
        window.SetActive( true );

        DisableOnOpen();
    }

    /// <summary>
    /// Does not clear openedWindow. Closing the tracked window this way leaves OpenWindow refusing
    /// until a scene load or CloseWindow.
    /// </summary>
    public void CloseWindowNoLimit ( GameObject window )
    {
        window.SetActive( false );

        EnableOnClose();
    }

    public void OpenWindowNoLimit ( GameObject window )
    {
        window.SetActive( true );

        DisableOnOpen();
    }

    public void OpenWindowNoLimitNoDisable ( GameObject window )
    {
        window.SetActive( true );
    }

    private void DisableOnOpen ()
    {
        // A null collider array ends the method here, before the object loop. Null entries are
        // skipped.
        if ( collidersToDisableOnWindowOpen == null )
            return;

        for ( int i = 0; i < collidersToDisableOnWindowOpen.Length; i++ )
        {
            if ( collidersToDisableOnWindowOpen[ i ] == null )
                continue;

            collidersToDisableOnWindowOpen[ i ].enabled = false;
        }

        if ( gameObjectsToDeactivateOnWindowOpen == null )
            return;

        for ( int i = 0; i < gameObjectsToDeactivateOnWindowOpen.Length; i++ )
        {
            if ( gameObjectsToDeactivateOnWindowOpen[ i ] == null )
                continue;

            gameObjectsToDeactivateOnWindowOpen[ i ].SetActive( false );
        }
    }

    private void EnableOnClose ()
    {
        // Only colliders are restored; objects deactivated on open stay inactive.
        if ( collidersToDisableOnWindowOpen != null )
            for ( int i = 0; i < collidersToDisableOnWindowOpen.Length; i++ )
            {
                if ( collidersToDisableOnWindowOpen[ i ] == null )
                    continue;

                collidersToDisableOnWindowOpen[ i ].enabled = true;
            }
    }

    private void OnDestroy ()
    {
        SceneManager.sceneLoaded -= SceneLoaded;
    }
}
