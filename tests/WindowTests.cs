/*
 * Checks window handling. HandleWindow opens one window at a time and toggles colliders and HUD
 * objects. WindowOpener has a shared windowOpened flag and a delayed close. The tests also cover
 * alerts opened from info buttons, the escape key and the rate prompt. Several steps set
 * Time.timeScale to 0 to show that delays still run while paused.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WindowTests : GameTest {
	[Fact]
	public void Windows() {
		Collider collider = null;
		GameObject hud = null, first = null, second = null;
		HandleWindow windows = Make<HandleWindow>(h => {
			collider = new GameObject("Collider").AddComponent<Collider>();
			hud = new GameObject("Hud");
			// Null entries sit in both lists to show that nulls there are tolerated.
			h.collidersToDisableOnWindowOpen = new[] { null, collider };
			h.gameObjectsToDeactivateOnWindowOpen = new[] { null, hud };
			first = Inactive("First");
			second = Inactive("Second");
		});
		windows.OpenWindow(first);
		// A second window can't open while the first is open.
		windows.OpenWindow(second);
		Assert.True(first.activeSelf);
		Assert.False(second.activeSelf);
		Assert.False(collider.enabled);
		Assert.False(hud.activeSelf);
		// Closing re-enables the collider but leaves the HUD object inactive.
		windows.CloseWindow(first);
		Assert.False(first.activeSelf);
		Assert.True(collider.enabled);
		Assert.False(hud.activeSelf);
		windows.OpenWindow(second);
		Assert.True(second.activeSelf);

		WindowOpener window = Make<WindowOpener>(), other = Make<WindowOpener>();
		other.gameObject.SetActive(false);
		window.OpenWindow();
		// The other opener was inactive and the flag is already set, so its open does nothing.
		other.OpenWindow();
		Assert.False(other.gameObject.activeSelf);
		Time.timeScale = 0;
		// Close clears the flag at once, but the window stays active for at least 85 frames and is
		// gone by 95, even with time paused.
		window.CloseWindow();
		Assert.False(WindowOpener.windowOpened);
		Engine.Frames(85);
		Assert.True(window.gameObject.activeSelf);
		Engine.Frames(10);
		Assert.False(window.gameObject.activeSelf);
	}

	[Fact]
	public void StackedWindowsLeaveTheCheckAndReopeningCancelsTheClose() {
		WindowOpener window = Make<WindowOpener>(), stacked = Make<WindowOpener>();
		window.OpenWindow();
		// The NoCheck pair leaves windowOpened as the first opener's open set it.
		stacked.OpenWindowNoCheck();
		stacked.CloseWindowNoCheck();
		Assert.True(WindowOpener.windowOpened);
		window.CloseWindow();
		Engine.Frames(30);
		// Reopening 30 frames into the close keeps the window active, so the pending close is
		// cancelled.
		window.OpenWindowNoCheck();
		Engine.Frames(100);
		Assert.True(window.gameObject.activeSelf);
		Assert.False(stacked.gameObject.activeSelf);
	}

	[Fact]
	public void Alerts() {
		AlertOpener alert = null, duplicate = null;
		InfoDisplay info = null;
		Engine.Build(() => {
			GameObject window = new GameObject("Alert");
			window.transform.parent = new GameObject("Alerts").transform;
			alert = window.AddComponent<AlertOpener>();
			alert.title = new GameObject("Title").AddComponent<TextMeshProUGUI>();
			alert.message = new GameObject("Message").AddComponent<TextMeshProUGUI>();
			window.SetActive(false);
			new GameObject("Waker").AddComponent<Waker>().objectToWake = window;
			info = new GameObject("Info", typeof(Button)).AddComponent<InfoDisplay>();
			info.info = "Catch them all";
			GameObject copy = Inactive("Alert");
			copy.transform.parent = new GameObject("Alerts").transform;
			duplicate = copy.AddComponent<AlertOpener>();
			// CreatedInvoke is given the info display and the duplicate opener together in one
			// list.
			new GameObject("Hooks").AddComponent<CreatedInvoke>().createds = new List<MonoBehaviour> { info, duplicate };
		});
		// The first AlertOpener built becomes the instance. After a frame, the duplicate's Alerts
		// parent no longer exists.
		Assert.Same(alert, AlertOpener.instance);
		Engine.Frame();
		Assert.False(duplicate.transform.parent);

		WindowOpener.windowOpened = true;
		// The info button opens the alert with the title Info and the info text, even with a
		// window flagged open, and the flag stays set.
		info.GetComponent<Button>().onClick.Invoke();
		Assert.True(alert.gameObject.activeSelf);
		Assert.Equal("Info", alert.title.text);
		Assert.Equal("Catch them all", alert.message.text);
		Assert.True(alert.GetComponent<Animator>().GetBool("Opened"));
		Assert.True(WindowOpener.windowOpened);
	}

	[Fact]
	public void EscapeKey() {
		Make<HandleWindow>();
		GameObject quitWindow = null;
		QuitGame quit = Make<QuitGame>(q => q.quitGameWindow = quitWindow = Inactive("Quit"));
		int backs = 0;
		Make<Back>(b => b.backPress.AddListener(() => backs++));
		// Nothing happens on the press frame. The back event fires once and the quit window opens
		// only after release.
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(0, backs);
		Assert.False(quitWindow.activeSelf);
		Engine.ReleaseKey(KeyCode.Escape);
		Engine.Frames(2);
		Assert.Equal(1, backs);
		Assert.True(quitWindow.activeSelf);
		quit.DoQuitGame();
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void RatePrompt() {
		UserPrefs prefs = Make<UserPrefs>();
		prefs.SetPlayedTime(590);
		WindowOpener window = Make<WindowOpener>();
		window.gameObject.SetActive(false);
		RateGameWatcher rate = Make<RateGameWatcher>(r => { r.rateGameWindow = window.gameObject; r.storeUrl = "https://store.test/game"; });
		// With 590 seconds already played, 590 more frames don't show the prompt, and neither do
		// 20 more while a window is open. It shows on the first frame after the flag clears and
		// marks the game as rated.
		Engine.Frames(590);
		Assert.False(window.gameObject.activeSelf);
		WindowOpener.windowOpened = true;
		Engine.Frames(20);
		Assert.False(window.gameObject.activeSelf);
		WindowOpener.windowOpened = false;
		Engine.Frame();
		Assert.True(window.gameObject.activeSelf);
		Assert.True(prefs.GetRated());
		window.CloseWindow();
		Engine.Frames(200);
		Assert.False(window.gameObject.activeSelf);

		Time.timeScale = 0;
		// With time paused, the redirect still fires between frame 235 and frame 245 and is logged
		// as an OpenURL entry.
		rate.StartRedirect();
		Engine.Frames(235);
		Assert.DoesNotContain("OpenURL https://store.test/game", Engine.Log);
		Engine.Frames(10);
		Assert.Contains("OpenURL https://store.test/game", Engine.Log);
	}
}
