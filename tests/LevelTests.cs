/*
 * Plays through level flow: a tutorial that pauses the game, bird matching, falling hazards, score
 * saving on failure, spawner ramp-up and star spawning. Each test builds its objects with the
 * harness, often calling FailWindow, whose returned object is the window later checked for
 * activation. It then advances time frame by frame and checks activity flags, time scale, scores
 * and saved preferences. Frame counts stand for waiting times, so the assertions pin down when an
 * effect must and must not have happened yet.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest {
	/// <summary>
	/// Builds a tutorial whose window is its own object, with both parts inactive and a Next button
	/// that the test clicks.
	/// </summary>
	static ImageTutorial Tutorial() {
		return Make<ImageTutorial>(t => {
			t.window = t.gameObject;
			t.firstPart = Inactive("First");
			t.secondPart = Inactive("Second");
			t.nextButton = new GameObject("Next").AddComponent<Button>();
		});
	}

	[Fact]
	public void TutorialAndLevelStart() {
		UserPrefs prefs = Make<UserPrefs>();
		AudioSource portal = Audio("Portal").soundEffects[0].soundEffect;
		Make<HandleScenes>();
		ImageTutorial tutorial = Tutorial();
		GameObject player = null;
		Make<LevelStartWatcher>(w => { w.animator = w.gameObject.AddComponent<Animator>(); w.player = player = new GameObject("Player"); w.imageTutorial = tutorial.gameObject; });
		// After two frames the game is paused, with the first part shown and the player still
		// hidden.
		Engine.Frames(2);
		Assert.Equal(0, Time.timeScale);
		Assert.True(tutorial.firstPart.activeSelf);
		Assert.False(player.activeSelf);
		tutorial.nextButton.onClick.Invoke();
		Assert.True(tutorial.secondPart.activeSelf);
		// The second click ends the tutorial: time resumes and the window closes.
		tutorial.nextButton.onClick.Invoke();
		Assert.Equal(1, Time.timeScale);
		Assert.False(tutorial.gameObject.activeSelf);

		// The player appears on the 71st frame after the tutorial, not the 70th, together with the
		// portal sound.
		Engine.Frames(70);
		Assert.False(player.activeSelf);
		Engine.Frame();
		Assert.True(player.activeSelf);
		Assert.True(portal.isPlaying);

		// Once the first tutorial has been finished, a newly made one hides itself after one frame
		// and leaves time running.
		ImageTutorial next = Tutorial();
		Engine.Frame();
		Assert.False(next.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Make<TimeSetter>().SetTimeScale(0);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void BirdMatchThree() {
		FailWindow();
		GameObject prefab = Engine.Prefab("Cizek");
		prefab.AddComponent<BirdTraversing>();
		MatchThreeFeeder feeder = null;
		MatchThreeManager manager = Make<MatchThreeManager>(m => {
			feeder = new GameObject("Feeder").AddComponent<MatchThreeFeeder>();
			feeder.transform.parent = m.transform;
			feeder.prefabs = new[] { prefab };
			feeder.targetPosition = new Vector2(5, 0);
		});
		// All birds come from one prefab, so any three selections match. Each selected bird must
		// be under way toward x = 5 and linked to this manager, and three clicks score one point.
		Engine.Frames(200);
		for (int i = 0; i < 3; i++) {
			BirdTraversing bird = feeder.selectedBird.GetComponent<BirdTraversing>();
			Assert.Same(manager, bird.matchThreeManager);
			Assert.InRange(bird.transform.position.x, 0.01f, 5);
			bird.SendMessage("OnMouseUpAsButton");
			Engine.Frames(10);
		}
		Assert.Equal(1, LevelManager.instance.score);
	}

	[Fact]
	public void ABrokenStreakStartsCountingAgain() {
		FailWindow();
		MatchThreeManager manager = Make<MatchThreeManager>();
		// Holub, Holub, Dudek breaks the streak and scores nothing. The Dudek that broke it counts
		// as the first of a new streak, so two more Dudeks make three and score one.
		foreach (MatchThreeManager.MatchBird bird in new[] { MatchThreeManager.MatchBird.Holub, MatchThreeManager.MatchBird.Holub, MatchThreeManager.MatchBird.Dudek })
			manager.Match(bird);
		Assert.Equal(0, LevelManager.instance.score);
		manager.Match(MatchThreeManager.MatchBird.Dudek);
		manager.Match(MatchThreeManager.MatchBird.Dudek);
		Assert.Equal(1, LevelManager.instance.score);
	}

	[Fact]
	public void FallingPoop() {
		UserPrefs prefs = Make<UserPrefs>();
		prefs.SetLevel(LevelSelect.Levels.WATER);
		GameObject failWindow = FailWindow();
		GameObject mark = Engine.Prefab("Mark");
		mark.tag = "Mark";
		GameObject poop = Engine.Prefab("Poop");
		poop.tag = "Poop";
		poop.AddComponent<Poop>().poopGround = mark;
		Collider2D player = null, ground = null;
		Spawner spawner = Make<Spawner>(s => {
			// There are three spawn points at y = 6. The single poop seen after 62 frames is under
			// the middle point at x = 1.
			s.spawnerPoints = new[] { new GameObject("Left"), new GameObject("Middle"), new GameObject("Right") };
			s.spawnerPoints[0].transform.position = new Vector3(-5, 6);
			s.spawnerPoints[1].transform.position = new Vector3(1, 6);
			s.spawnerPoints[2].transform.position = new Vector3(5, 6);
			s.spawnPrefab = poop;
			s.minX = -5;
			s.maxX = 5;
			s.rate = 1;
			s.rateMin = 0.5f;
			s.rateLimiter = 0.25f;
			player = new GameObject("Boy") { tag = "Player" }.AddComponent<Collider2D>();
			player.gameObject.AddComponent<BoyPoopManager>();
			ground = new GameObject("Ground").AddComponent<Collider2D>();
		});
		Engine.Frames(62);
		GameObject[] poops = GameObject.FindGameObjectsWithTag("Poop");
		Assert.Single(poops);
		Assert.Equal(new Vector3(1, 5.2f), poops[0].transform.position);
		// One spawn lowered the rate by rateLimiter, 1 − 0.25 = 0.75, which is still above rateMin
		// 0.5.
		Assert.Equal(0.75f, spawner.rate);
		poops[0].SendMessage("OnCollisionEnter2D", new Collision2D(player, new Vector2(1, 1)));
		Assert.Equal(1, LevelManager.instance.score);

		Engine.Frames(50);
		poops = GameObject.FindGameObjectsWithTag("Poop");
		Assert.Single(poops);
		// Hitting the ground at (1, 0) removes the poop by the next frame and leaves a mark at the
		// contact point. It also opens the fail window and saves the score for the selected water
		// level.
		poops[0].SendMessage("OnCollisionEnter2D", new Collision2D(ground, new Vector2(1, 0)));
		Engine.Frame();
		Assert.Empty(GameObject.FindGameObjectsWithTag("Poop"));
		Assert.Equal(new Vector3(1, 0), GameObject.FindGameObjectsWithTag("Mark")[0].transform.position);
		Assert.True(failWindow.activeSelf);
		Assert.Equal(1, prefs.GetWaterLevelScore());
	}

	[Fact]
	public void FailKeepsABeatenHighScoreOnce() {
		UserPrefs prefs = Make<UserPrefs>();
		prefs.SetLevel(LevelSelect.Levels.SPACE);
		prefs.SetSpaceLevelScore(5);
		FailWindow();
		// A run of 3 doesn't beat the stored 5, so 5 stays.
		LevelManager.instance.IncreaseScore(3);
		LevelManager.instance.Fail();
		Assert.Equal(5, prefs.GetSpaceLevelScore());

		// The old manager is destroyed and a frame is run before FailWindow is called again, so
		// the next run has its own manager.
		Object.Destroy(LevelManager.instance.gameObject);
		Engine.Frame();
		FailWindow();
		LevelManager.instance.IncreaseScore(7);
		LevelManager.instance.Fail();
		// A score of 7 beats 5 and is saved. Adding 5 makes 12, yet the second Fail leaves 7, so
		// only the first failure of a run saves, and only to the selected level's score.
		LevelManager.instance.IncreaseScore(5);
		LevelManager.instance.Fail();
		Assert.Equal(7, prefs.GetSpaceLevelScore());
		Assert.Equal(0, prefs.GetCaveLevelScore());
	}

	[Fact]
	public void Chimney() {
		Make<UserPrefs>();
		GameObject failWindow = FailWindow();
		SpawnIncrease spawns = Make<SpawnIncrease>(s => {
			s.spawners = new[] { Inactive("A"), Inactive("B"), Inactive("C") };
			s.rate = 1;
			s.rateMin = 0.5f;
			s.rateLimiter = 0.25f;
		});
		ChimneyInfo kominik = null;
		RandomEnable chimney = Make<RandomEnable>(r => {
			kominik = Inactive("Kominik").AddComponent<ChimneyInfo>();
			r.objects = new[] { kominik };
			r.minWait = r.maxWait = 1;
		});
		// One frame activates the first spawner. A second is active by frame 51 and the third by
		// frame 86.
		Engine.Frame();
		Assert.Single(spawns.spawners, s => s.activeSelf);
		Engine.Frames(50);
		Assert.Equal(2, System.Array.FindAll(spawns.spawners, s => s.activeSelf).Length);
		Engine.Frames(35);
		Assert.All(spawns.spawners, s => Assert.True(s.activeSelf));
		Assert.True(kominik.gameObject.activeSelf);
		// Hiding through the button path removes Kominik without failing, and Kominik returns
		// within 65 frames of its one-second wait.
		chimney.SetCanHideFromButton(true);
		Engine.Frame();
		Assert.False(kominik.gameObject.activeSelf);
		Assert.False(failWindow.activeSelf);
		Engine.Frames(65);
		Assert.True(kominik.gameObject.activeSelf);
		// SetCanHide sent as a message also hides Kominik, but this time the fail window opens.
		chimney.SendMessage("SetCanHide", true);
		Engine.Frame();
		Assert.False(kominik.gameObject.activeSelf);
		Assert.True(failWindow.activeSelf);
	}

	[Fact]
	public void Stars() {
		Make<UserPrefs>();
		GameObject failWindow = FailWindow();
		GameObject star = Engine.Prefab("Star");
		star.tag = "Star";
		StarTraversing falling = star.AddComponent<StarTraversing>();
		falling.speed = 5;
		// The test wires reaching the target to InitStopShining, so a star that isn't clicked
		// starts that step once it arrives.
		falling.targetReached.AddListener(falling.InitStopShining);
		Make<StarSpawner>(s => { s.star = star; s.max = new Vector2(10, 10); s.rate = s.rateMin = 3; });
		Engine.Frame();
		GameObject first = GameObject.FindGameObjectsWithTag("Star")[0];
		Vector2 point = first.GetComponent<StarTraversing>().maxPosition;
		// Targets lie within the spawner's max in x but only in the lower half in y: 0 to 5 for a
		// max y of 10.
		Assert.InRange(point.x, 0, 10);
		Assert.InRange(point.y, 0, 5);
		first.SendMessage("OnMouseUpAsButton");
		Engine.Frame();
		// A clicked star is destroyed by the next frame, and Unity's bool conversion of a
		// destroyed object is false.
		Assert.False(first);

		Engine.Frames(236);
		GameObject second = GameObject.FindGameObjectsWithTag("Star")[0];
		// The next star is near its target after 236 frames with no failure. Sixty-two frames
		// later it is gone and the fail window is open, so an unclicked star ends the level.
		Assert.True(Vector3.Distance(second.transform.position, second.GetComponent<StarTraversing>().maxPosition) < 0.2f);
		Assert.False(failWindow.activeSelf);
		Engine.Frames(62);
		Assert.False(second);
		Assert.True(failWindow.activeSelf);
	}
}
