/*
 * Spawns spawnPrefab 0.8 units below a random spawner point whose x lies strictly between minX and
 * maxX. The interval shrinks by rateLimiter per tick while above rateMin. The first spawn waits a
 * full rate, and a tick with no point in range spawns nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour {

	public GameObject[] spawnerPoints;
	public GameObject spawnPrefab;
	public float minX;
	public float maxX;
	public float rate;
	public float rateMin;
    public float rateLimiter;

	// Private variables
	private float countdown;

    private void Start() {
        countdown = rate;
    }

    private void Update() {
		countdown -= Time.deltaTime;

		if (countdown < 0) {
			// The step can take rate below rateMin when it does not divide evenly. For example, 2
			// with step 0.75 and rateMin 1 goes to 1.25, then 0.5.
			if (rate > rateMin) { rate -= rateLimiter; }
			countdown = rate;
			List<GameObject> avaiableSpawners = new List<GameObject>();
            for (int i = 0; i < spawnerPoints.Length; i++) {
				GameObject spawner = spawnerPoints[i];
				if (spawner.transform.position.x > minX && spawner.transform.position.x < maxX) {
					avaiableSpawners.Add(spawner);
				}
			}
			if (avaiableSpawners.Count > 0) {
                Vector2 spawnerPos = avaiableSpawners[Random.Range(0, avaiableSpawners.Count)].transform.position;
                if (spawnerPos.x < minX || spawnerPos.x > maxX) { return; }
                spawnerPos.y -= 0.8f;
                Instantiate(spawnPrefab, spawnerPos, Quaternion.identity);
			}
		}
    }
}
