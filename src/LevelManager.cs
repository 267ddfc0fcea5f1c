using UnityEngine;

/// <summary>
/// Keeps the running level's score. Fail ends the level once: a beaten high score is stored for
/// the selected level and the fail window opens.
/// </summary>
public class LevelManager : MonoBehaviour {
	public static LevelManager instance;

	public GameObject failWindow;
	public int score;

	private bool failed;

	private void Awake() {
		if(instance == null) {
			instance = this;
		} else if(instance != this) {
			Destroy(gameObject);
		}
	}

	public void IncreaseScore(int amount) {
		score += amount;
	}

	public void Fail() {
		if(failed) {
			return;
		}
		failed = true;

		// Unknown levels count as Cave, as AudioManager.GetLevelTrack does.
		switch (UserPrefs.instance.GetLevel()) {
			case LevelSelect.Levels.WATER:
				if(score > UserPrefs.instance.GetWaterLevelScore()) {
					UserPrefs.instance.SetWaterLevelScore(score);
				}
				break;
			case LevelSelect.Levels.SPACE:
				if(score > UserPrefs.instance.GetSpaceLevelScore()) {
					UserPrefs.instance.SetSpaceLevelScore(score);
				}
				break;
			default:
				if(score > UserPrefs.instance.GetCaveLevelScore()) {
					UserPrefs.instance.SetCaveLevelScore(score);
				}
				break;
		}

		failWindow.GetComponent<WindowOpener>().OpenWindow();
	}
}
