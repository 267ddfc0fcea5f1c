/*
 * Activates one random inactive spawner per tick. The interval shrinks by rateLimiter each time
 * while it is still above rateMin. The first tick happens on the first frame. If no spawner is
 * inactive, the tick does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnIncrease : MonoBehaviour
{
	public GameObject[] spawners;
	public float rate;
	public float rateMin;
    public float rateLimiter;

	// Private variables
	private float countdown;

    void Start() {
        countdown = 0;
    }

    void Update()
    {
		countdown -= Time.deltaTime;

		if (countdown < 0) {
			// For example, rate 3, rateMin 1 and rateLimiter 0.5 give waits of 2.5, 2, 1.5 and 1,
			// and it then stays at 1.
			if (rate > rateMin) { rate -= rateLimiter; }
			countdown = rate;
			List<GameObject> avaiableSpawners = new List<GameObject>();
            for (int i = 0; i < spawners.Length; i++) {
				if (!spawners[i].activeSelf) {
					avaiableSpawners.Add(spawners[i]);
				}
			}
			if (avaiableSpawners.Count > 0) {
				avaiableSpawners[Random.Range(0, avaiableSpawners.Count)].SetActive(true);
			}
		}
    }
}
