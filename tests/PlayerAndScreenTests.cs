/*
 * Checks stored player data and the screen quality adjuster. This covers default preference
 * values, the coins change event, played-time tracking, strict parsing of stored bools, and how
 * AdjustScreen picks a resolution and a quality level from the frame rate.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerAndScreenTests : GameTest {
	[Fact]
	public void PlayerData() {
		// This is stored before UserPrefs is made, so the tracked time starts from 120.
		PlayerPrefs.SetFloat("played_time", 120);
		UserPrefs prefs = Make<UserPrefs>();
		Assert.Equal(100, prefs.GetCoins());
		Assert.Equal(20, prefs.GetBullets());
		Assert.Equal(UserPrefs.QualityLevel.High, prefs.GetQuality());
		Assert.True(prefs.GetMusic());

		int raised = 0;
		prefs.CoinsChanged += (sender, e) => raised = e.value;
		prefs.SetCoins(250);
		Assert.Equal(250, raised);
		Assert.Equal(250, prefs.GetCoins());

		// The played time is unchanged after 170 frames and reads 123 after 185, so it advances in
		// steps rather than every frame.
		Engine.Frames(170);
		Assert.Equal(120, prefs.GetPlayedTime());
		Engine.Frames(15);
		Assert.Equal(123, prefs.GetPlayedTime(), 1);
	}

	[Fact]
	public void StoredBoolsMustParseAndMissingKeysGiveTheirDefaults() {
		UserPrefs prefs = Make<UserPrefs>();
		Assert.Null(prefs.GetLastScene());
		Assert.True(prefs.GetPrefBool("flag", true));
		prefs.SetPrefBool("flag", false);
		Assert.False(prefs.GetPrefBool("flag", true));
		prefs.SetPrefString("flag", "yes");
		// A stored "yes" isn't a valid bool string, and the error propagates instead of falling
		// back to the default.
		Assert.Throws<FormatException>(() => prefs.GetPrefBool("flag", true));
	}

	static AdjustScreen Screen(AdjustScreen.AdjustResolution cut) {
		return Make<AdjustScreen>(s => s.howMuchCutResolution = cut, typeof(ExtendedFPSDisplay));
	}

	[Fact]
	public void ScreenQuality() {
		Engine.SetDisplay(2000, 1000);
		UserPrefs prefs = Make<UserPrefs>();
		AdjustScreen screen = Screen(AdjustScreen.AdjustResolution.CutHalf);
		Assert.Equal(1000, UnityEngine.Screen.width);
		Engine.Frame();
		// On a display 2000 wide, CutHalf gives 1000 (half) at once and 1500 (three quarters)
		// after the first frame at High quality.
		Assert.Equal(1500, UnityEngine.Screen.width);

		// Fifty frames at 20 fps drop quality to Medium and the width back to 1000. Then 150
		// frames at the default step restore High and 1500.
		Engine.Frames(50, 1 / 20f);
		Assert.Equal(UserPrefs.QualityLevel.Medium, prefs.GetQuality());
		Assert.Equal(1000, UnityEngine.Screen.width);
		Engine.Frames(150);
		Assert.Equal(UserPrefs.QualityLevel.High, prefs.GetQuality());
		Assert.Equal(1500, UnityEngine.Screen.width);

		prefs.SetQuality(UserPrefs.QualityLevel.Low);
		screen.ResetQuality();
		Assert.Equal(UserPrefs.QualityLevel.High, prefs.GetQuality());
	}

	[Theory]
	[InlineData(UserPrefs.QualityLevel.Medium, 5)]
	[InlineData(UserPrefs.QualityLevel.Medium, 100)]
	[InlineData(UserPrefs.QualityLevel.Low, 20)]
	public void QualityHoldsOnReadingsOutsideTheErrorBoundsAndAtLow(UserPrefs.QualityLevel stored, int fps) {
		UserPrefs prefs = Make<UserPrefs>();
		prefs.SetQuality(stored);
		Screen(AdjustScreen.AdjustResolution.Native);
		// Runs five seconds at the given rate. At 5 and 100 fps Medium is left alone, and 20 fps,
		// which lowered High in the test above, does not move Low.
		Engine.Frames(fps * 5, 1f / fps);
		Assert.Equal(stored, prefs.GetQuality());
	}
}
