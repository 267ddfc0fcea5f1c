/*
 * After countdown seconds, scrolls the horizontal scrollbar from 0 to 1 at speed per second. It
 * pauses while the mouse is held and resumes from wherever the user released it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlowScroll : MonoBehaviour
{
    public ScrollRect scroll;
    public float speed = 0.01f;
    public float countdown = 2;
    float distance;

    private void Start ()
    {
        // Stores false for the comix flag when no value exists yet.
        if ( ! UserPrefs.instance.HasComix() )
            UserPrefs.instance.SetComix( false );
    }

    // Update is called once per frame
    void Update()
    {
        if ( Input.GetMouseButton(0) )
            return;
        else if ( Input.GetMouseButtonUp( 0 ) )
            distance = scroll.horizontalScrollbar.value / speed;

        if ( countdown > 0 )
        {
            countdown -= Time.deltaTime;

            return;
        }

        // Stops once the end is reached.
        if ( scroll.horizontalScrollbar.value >= 1f )
            return;

        distance += Time.deltaTime;
        // A full scroll takes 1/speed seconds, which is 100 seconds at 0.01.
        scroll.horizontalScrollbar.value = Mathf.Lerp(0, 1, distance * speed);
    }
}
