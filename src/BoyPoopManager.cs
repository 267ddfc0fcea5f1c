using UnityEngine;

/// <summary>
/// Sits on the player; each poop that lands on the player scores a point.
/// </summary>
public class BoyPoopManager : MonoBehaviour {
	public void Hit() {
		LevelManager.instance.IncreaseScore(1);
	}
}
