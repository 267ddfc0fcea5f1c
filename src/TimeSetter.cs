/*
 * Lets inspector events set Time.timeScale, for example 0 to pause and 1 to resume.
 */
using UnityEngine;

public class TimeSetter : MonoBehaviour
{
    public void SetTimeScale(float scale) {
        Time.timeScale = scale;
    }
}
