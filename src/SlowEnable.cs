/*
 * Activates the gameObjects in array order, one every pauseFrameLength frames, starting in the
 * Start frame.
 */
using System.Collections;
using UnityEngine;

public class SlowEnable : MonoBehaviour
{
    public GameObject[] gameObjects;
    public int pauseFrameLength = 1;

    private void Start()
    {
        StartCoroutine(ProcessEnable());    
    }
    
    private IEnumerator ProcessEnable()
    {
        for ( int i = 0 ; i < gameObjects.Length ; i++ )
        {
            gameObjects[i].SetActive(true);

            // A pauseFrameLength of 0 or less activates them all in one frame.
            for ( int j = 0 ; j < pauseFrameLength ; j++ )
            {
                yield return null;
            }
        }
    }
}
