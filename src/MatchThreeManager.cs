/*
 * Counts consecutive matches of the same bird type. Every third in a row adds one point and resets
 * the count, and a different type starts a new run at 1.
 */
using UnityEngine;

public class MatchThreeManager : MonoBehaviour {
	
	public enum MatchBird {
		Cizek,
		Dudek,
		Holub
	}

	public int counter;
	public MatchBird lastBirdType;

	public void Match(MatchBird birdType) {
		if (lastBirdType.Equals(birdType)) {
			counter += 1;
			if (counter == 3) {
				LevelManager.instance.IncreaseScore(1);
				counter = 0;
			}
		} else {
			counter = 1;
		}
		Debug.Log("Combo " + counter);
		lastBirdType = birdType;
	}
}
