/*
 * Singleton alert window that writes a title and message into its two text fields and then opens
 * through the inherited WindowOpener logic. The first instance registers itself, and the parent
 * object is kept across scene loads.
 */
using UnityEngine;
using TMPro;

public class AlertOpener : WindowOpener, ICreated
{
    public TextMeshProUGUI title;
    public TextMeshProUGUI message;
    public static AlertOpener instance;

    private void Awake ()
    {
        if ( instance == null )
            instance = this;
        else if ( instance != this )
            Destroy( gameObject.transform.parent.gameObject );

        DontDestroyOnLoad( gameObject.transform.parent.gameObject );
    }

    public void OpenAlert ( string title, string message )
    {
        this.title.text = title;
        this.message.text = message;

        // If another window has set the shared flag, it is cleared for the OpenWindow call and
        // then set back to true.
        if ( windowOpened )
        {
            windowOpened = false;
            OpenWindow();
            windowOpened = true;
        }
        else
            OpenWindow();
    }

    public void Created ()
    {
        // Lets CreatedInvoke run the singleton registration through the ICreated interface.
        Awake();
    }
}
