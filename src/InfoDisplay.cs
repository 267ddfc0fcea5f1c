/*
 * Makes its Button show the info text in the shared alert, titled "Info", on each click. The
 * listener is removed when the component is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Button ) )]
public class InfoDisplay : MonoBehaviour
{
    [TextArea]
    public string info;
    Button button;

    // Start is called before the first frame update
    void Start ()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener( ShowInfo );
    }

    void ShowInfo ()
    {
        AlertOpener.instance.OpenAlert( "Info", info );
    }

    private void OnDestroy()
    {
        button.onClick.RemoveListener( ShowInfo );
    }
}
