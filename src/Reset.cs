using UnityEngine;

/// <summary>
/// Toggles the object off and on at start, which runs its OnDisable and OnEnable again.
/// </summary>
public class Reset : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log( "Restarting " + gameObject.transform.position );

        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
