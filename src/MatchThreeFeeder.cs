/*
 * Spawns birds one at a time as children of this feeder, after a random start delay. Each bird
 * gets a path from here to targetPosition, a random speed and the parent MatchThreeManager. A new
 * bird appears only after the previous one is destroyed, because Unity's null check on
 * selectedBird becomes true then.
 */
using UnityEngine;

public class MatchThreeFeeder : MonoBehaviour {

	public Vector2 targetPosition;
	public bool runningLeft;
	public GameObject[] prefabs;
	public GameObject selectedBird;

	private MatchThreeManager matchThreeManager;
	private float countdown;

	private void Start() {
		this.matchThreeManager = GetComponentInParent<MatchThreeManager>();
		// The int overload excludes the maximum, so the delay is 0, 1, 2 or 3 seconds.
		countdown = Random.Range(0, 4);
	}

	private void Update() {
		if (countdown > 0) {
			countdown -= Time.deltaTime;
			return;
		}
		if (selectedBird != null) return;

		selectedBird = Instantiate(prefabs[Random.Range(0, prefabs.Length)], transform.position, Quaternion.identity, transform);
		BirdTraversing birdTraversing = selectedBird.GetComponent<BirdTraversing>();
		birdTraversing.targetPosition = targetPosition;
		birdTraversing.minPosition = transform.position;
		birdTraversing.maxPosition = targetPosition;
		// The int overload again gives a speed of 5, 6 or 7.
		birdTraversing.speed = Random.Range(5, 8);
		birdTraversing.matchThreeManager = matchThreeManager;
	}

	private void OnDrawGizmosSelected() {
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(transform.position, 0.2f);
		Gizmos.DrawSphere(targetPosition, 0.2f);
		Gizmos.DrawLine(transform.position, targetPosition);
	}
}
