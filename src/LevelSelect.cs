/*
 * Turns a level button's string into a Levels value, stores it in UserPrefs and loads a scene by
 * build index.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour {

    /// <summary>
    /// Each value equals the build index of the scene loaded for that level.
    /// </summary>
    public enum Levels {CAVE = 3, WATER = 4, SPACE = 5};

    public void SelectLevel(string level) {
		Levels enumLevel = GetLevelByName(level);
		UserPrefs.instance.SetLevel(enumLevel);
		// When the comix flag is set, scene 7 loads instead of the level scene.
		if (UserPrefs.instance.GetComix()) {
			HandleScenesWithFinalAnim.instance.LoadSceneWithFinalTransition(7);
			return;
		}
		switch (enumLevel) {
			case LevelSelect.Levels.CAVE:
				HandleScenesWithFinalAnim.instance.LoadSceneWithFinalTransition(3);
				break;
			case LevelSelect.Levels.WATER:
				HandleScenesWithFinalAnim.instance.LoadSceneWithFinalTransition(4);
				break;
			case LevelSelect.Levels.SPACE:
				HandleScenesWithFinalAnim.instance.LoadSceneWithFinalTransition(5);
				break;
			default:
				HandleScenesWithFinalAnim.instance.LoadSceneWithFinalTransition(3);
				break;
		}
	}

	/// <summary>
	/// If the name cannot be parsed, level stays at default(Levels), which is 0 and matches no
	/// member, so SelectLevel loads scene 3 through its default branch.
	/// </summary>
	public Levels GetLevelByName(string levelName) {
		Levels level;
		Levels.TryParse(levelName, out level);
		return level;
	}
}
