/*
 * Covers scene loading through HandleScenes and its helpers: transition timing, loading text,
 * restoring the time scale, where each selected level leads, and which objects survive a scene
 * change. Scenes are registered with the harness by build index. A load that uses a transition
 * finishes only after an AnimationFinished or FinalAnimationFinished message is sent from a
 * HandleScenesDelegate.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest {
	/// <summary>
	/// Registers empty scenes named "Scene" plus their index, so GetLastScene can be checked by
	/// name.
	/// </summary>
	static void Scenes(params int[] indices) {
		foreach (int index in indices)
			Engine.AddScene(index, "Scene" + index, () => { });
	}

	static int ActiveScene => SceneManager.GetActiveScene().buildIndex;

	[Fact]
	public void SceneTransitions() {
		UserPrefs prefs = Make<UserPrefs>();
		Scenes(0, 2, 4);
		SceneManager.LoadScene(0);
		HandleScenes scenes = Make<HandleScenes>(h => { h.animator = h.gameObject.AddComponent<Animator>(); h.loadingPercentage = h.gameObject.AddComponent<TextMeshProUGUI>(); });
		Button button = Make<GoToSceneButton>(b => { b.button = b.gameObject.AddComponent<Button>(); b.sceneIndex = 2; }).button;
		Engine.Frame();
		// Pausing before the click shows that the transition still restores a time scale of 1 once
		// loading completes.
		Time.timeScale = 0;
		button.onClick.Invoke();
		Assert.False(scenes.animator.GetBool("Open"));
		Assert.Equal("0%", scenes.loadingPercentage.text);
		// Without the animation message, five frames are not enough to leave scene 0.
		Engine.Frames(5);
		Assert.Equal(0, ActiveScene);

		Make<HandleScenesDelegate>().SendMessage("AnimationFinished");
		Engine.Frames(2);
		// After the message, two frames show 100% and restored time, and the switch to scene 2
		// lands on the third frame.
		Assert.Equal("100%", scenes.loadingPercentage.text);
		Assert.Equal(1, Time.timeScale);
		Engine.Frame();
		Assert.Equal(2, ActiveScene);

		scenes.TransitionFromScene();
		// With windowOpened set, the checked load is expected to leave the Open animator flag
		// true.
		WindowOpener.windowOpened = true;
		scenes.LoadSceneWithTransitionAndWindowCheck(0);
		Assert.True(scenes.animator.GetBool("Open"));

		scenes.LoadSceneNoTransition(0);
		Assert.Equal(0, ActiveScene);
		// The last scene records the name of the scene being left, here Scene2.
		Assert.Equal("Scene2", prefs.GetLastScene());

		prefs.SetLevel(LevelSelect.Levels.WATER);
		Make<LoadSelectedLevel>().LoadLevel();
		Make<HandleScenesDelegate>().SendMessage("AnimationFinished");
		Engine.Frames(3);
		Assert.Equal(4, ActiveScene);

		// With QuickLoads on, the scene still arrives within three frames and the paused time is
		// restored.
		Engine.QuickLoads = true;
		Time.timeScale = 0;
		scenes.LoadSceneWithTransition(2);
		Make<HandleScenesDelegate>().SendMessage("AnimationFinished");
		Engine.Frames(3);
		Assert.Equal(2, ActiveScene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void LevelSelection() {
		UserPrefs prefs = Make<UserPrefs>();
		Scenes(3, 4, 5, 7);
		Make<HandleScenesWithFinalAnim>(h => h.finalAnimator = h.gameObject.AddComponent<Animator>());
		LevelSelect select = Make<LevelSelect>();
		Func<string, int> load = level => {
			select.SelectLevel(level);
			Make<HandleScenesDelegate>().SendMessage("FinalAnimationFinished");
			Engine.Frames(3);
			return ActiveScene;
		};
		// SPACE loads 7 while comix is still on and 5 once SetComix(false) is called. WATER and
		// MOON load 4 and 3.
		Assert.Equal(7, load("SPACE"));
		Assert.Equal(LevelSelect.Levels.SPACE, prefs.GetLevel());
		prefs.SetComix(false);
		Assert.Equal(5, load("SPACE"));
		Assert.Equal(4, load("WATER"));
		Assert.Equal(3, load("MOON"));

		Engine.QuickLoads = true;
		Time.timeScale = 0;
		Assert.Equal(4, load("WATER"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ObjectsAcrossScenes() {
		Make<UserPrefs>();
		HandleScenes scenes = Make<HandleScenes>();
		GameObjectKeeper keeper = null, copy = null;
		Camera camera = null;
		LoadingDoorWatcher door = null;
		// Builds the keeper, camera and door each time scene 0 or 1 loads. The first keeper is
		// held in keeper and later ones in copy.
		Action scene = () => {
			GameObjectKeeper made = new GameObject("Keeper") { tag = "Immortal" }.AddComponent<GameObjectKeeper>();
			made.allowedLevels = new[] { 0, 1 };
			made.gameObject.AddComponent<CameraAsigner>().checkOnLevelLoad = true;
			if (keeper == null) keeper = made; else copy = made;
			camera = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
			door = new GameObject("Door").AddComponent<LoadingDoorWatcher>();
		};
		Engine.AddScene(0, "MainMenu", scene);
		Engine.AddScene(1, "CharacterSelect", scene);
		Engine.AddScene(2, "Cave", () => { });
		SceneManager.LoadScene(2);
		scenes.LoadSceneNoTransition(0);
		Engine.Frame();
		Assert.True(door.gameObject.activeSelf);

		scenes.LoadSceneNoTransition(1);
		Engine.Frame();
		// Moving from 0 to 1, both allowed, keeps the first keeper and removes the new copy. The
		// keeper's canvas takes the new scene's camera.
		Assert.True(keeper);
		Assert.False(copy);
		Assert.Same(camera, keeper.GetComponent<Canvas>().worldCamera);
		Assert.False(door.gameObject.activeSelf);

		// Scene 2 isn't in allowedLevels, so the keeper is destroyed there.
		SceneManager.LoadScene(2);
		Engine.Frame();
		Assert.False(keeper);
	}
}
