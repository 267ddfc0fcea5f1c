/*
 * Persists player settings and progress on top of ZPlayerPrefs through a singleton that survives
 * scene loads, with one string key per value. Every typed accessor goes through a few generic
 * helpers: setters save at once, getters that take a default return it when the key is absent, and
 * booleans are stored as the text bool.ToString produces. Awake initializes ZPlayerPrefs and
 * starts a coroutine that writes the accumulated played time every three seconds. The setters for
 * coins, bullets, jetpack, powerups, sound, music, rewards and wheel spins raise their events
 * after the write, so handlers that read the value back see the new one.
 */
using UnityEngine;

public class UserPrefs : MonoBehaviour {
	/// <summary>
	/// These strings are the stored identifiers; changing one orphans any data already saved under
	/// the old name.
	/// </summary>
	private readonly string CHARACTER = "character"; 
	private readonly string CHARACTER_STARS = "character_stars"; 
	private readonly string LEVEL = "level";
	private readonly string CHARACTER_LEVEL_HIGHSCORE = "character_level_highscore";
	private readonly string AUTOMATIC_QUALITY = "automatic_quality";
	private readonly string QUALITY = "quality";
	private readonly string FPS_COUNTER = "fps_counter";
	private readonly string COINS = "coins";
	private readonly string COIN_REWARD = "coin_reward";
	private readonly string FREE_COINS = "free_coins";
	private readonly string BULLETS = "bullets";
	private readonly string BULLET_REWARD = "bullet_reward";
	private readonly string SOUND = "sound";
	private readonly string MUSIC = "music";
	private readonly string LAST_SCENE = "last_scene";
	private readonly string SCORE_CAVE_LEVEL = "score_cave_level";
	private readonly string SCORE_WATER_LEVEL = "score_water_level";
	private readonly string SCORE_SPACE_LEVEL = "score_space_level";
	private readonly string LEADERBOARD_USER_ID = "lb_user_id";
	private readonly string LEADERBOARD_SIGN_UP_WAY = "lb_sign_up_way";
	private readonly string JETPACK = "jetpack";
	private readonly string JETPACK_SOUND_EFFECT = "jetpack_sound_effect";
	private readonly string POWERUP = "powerup";
	private readonly string FORTUNE_WHEEL_SPINED_COUNT = "fortune_wheel_spined_count";
	private readonly string FORTUNE_WHEEL_SPINS = "fortune_wheel_spins";
	private readonly string FORTUNE_WHEEL_FREE_SPIN = "fortune_wheel_free_spin";
	private readonly string FORTUNE_WHEEL_AD = "fortune_wheel_ad";
	private readonly string FORTUNE_WHEEL_PREMIUM_SPIN = "fortune_wheel_premium_spin";
	private readonly string FORTUNE_WHEEL_AD_SPIN = "fortune_wheel_ad_spin";
	private readonly string COMIX = "comix";
	private readonly string TUTORIAL = "tutorial";
	private readonly string NOTIFICATIONS = "notifications";
	private readonly string PROMO_CODES = "promo_codes";
	private readonly string PLAYED_TIME = "played_time";
	private readonly string ALREADY_RATED = "already_rated";

	/// <summary>
	/// Set by the first Awake; any later copy destroys its own GameObject.
	/// </summary>
	public static UserPrefs instance;

	/// <summary>
	/// Played time loaded at startup; SaveTime adds the current session's seconds to it.
	/// </summary>
	private float playedTimeOnStart;

	/// <summary>
	/// Carries the new integer value to coin, bullet, jetpack and wheel-spin listeners.
	/// </summary>
	public class IntEventsArgs : System.EventArgs {
		public int value {
			get;
			set;
		}

		public IntEventsArgs (int value) {
			this.value = value;
		}
	}

	public event System.EventHandler<IntEventsArgs> CoinsChanged;
	public event System.EventHandler<IntEventsArgs> BulletsChanged;
	public event System.EventHandler<IntEventsArgs> JetpackChanged;
	public event System.EventHandler<System.EventArgs> PowerupChanged;
	public event System.EventHandler<IntEventsArgs> WOFSpinsChanged;
	public event System.EventHandler<System.EventArgs> MusicStateChanged;
	public event System.EventHandler<System.EventArgs> SoundStateChanged;
	public event System.EventHandler<System.EventArgs> RewardChanged;

	/// <summary>
	/// Stored by integer position through SetJetpack, so reordering or inserting members changes
	/// which jetpack a saved value means.
	/// </summary>
	public enum Jetpack {
		DefaultBubble,
		Rocket,
		AlienMicrowave,
		Underwater,
		SpaceStars,
		ATMBanknotes,
		Emoji,
		Fireworks,
		ShipCanoon,
		HotDogStand,
	}

	/// <summary>
	/// Has ten members, the same count as Jetpack, and the names the two enums share (Rocket,
	/// Emoji, Fireworks, HotDogStand) sit at the same positions, 1, 6, 7 and 9.
	/// </summary>
	public enum JetpackNames {
		BubbleBlower,
		Rocket,
		BrainFryer,
		Submarine,
		Comet,
		Piggybank,
		Emoji,
		Fireworks,
		Cannon,
		HotDogStand,
	}

	/// <summary>
	/// Each member name becomes part of a key, powerup_ followed by the name, so renaming a member
	/// loses its saved unlock.
	/// </summary>
	public enum Powerup {
		FiveSlotBulletMeter,
		SevenSlotBulletMeter,
		PlusThreeSecondsOnGoodActions,
		MinusTwoSecondsOnBadActions,
		DoubleCoins,
	}

	public enum LeaderboardsSignUpWay {
		NO_SIGN_UP,
		FACEBOOK,
	}

	/// <summary>
	/// A higher number means lower quality. AdjustScreen steps through these values with ++ and --
	/// and casts them by position to its AdjustResolution, so their order and count must stay in
	/// step with that enum.
	/// </summary>
	public enum QualityLevel {
		Best, 
		High, 
		Medium, 
		Low
	}
	
    private void Awake() {
	    if(instance == null) {
		    instance = this;
	    } else if(instance != this) {
		    Destroy(gameObject);
		    return;
	    }

	    // DontDestroyOnLoad only keeps root objects, so the object is detached from any parent
	    // first.
	    transform.parent = null;

		ZPlayerPrefs.Initialize("YOUR_PREFS_PASSWORD", "YOUR_PREFS_SALT");

		DontDestroyOnLoad(gameObject);

		if(HasPlayedTime()) {
			playedTimeOnStart = GetPlayedTime();
		}

		// Clamps a missing or negative saved time to zero.
		if(playedTimeOnStart <= 0) {
			playedTimeOnStart = 0;
		}

		Debug.Log("Played time " + playedTimeOnStart);

		StopAllCoroutines();
		StartCoroutine(SaveTime());
    }

	/// <summary>
	/// Every three real seconds, writes the start value plus Time.time: with 120 saved and 30
	/// seconds into the session, it writes 150. Time that passes after the last write is not saved.
	/// </summary>
	private System.Collections.IEnumerator SaveTime() {
		WaitForSecondsRealtime wait = new WaitForSecondsRealtime(3f);

		while (true) {
			yield return wait;

			SetPlayedTime(playedTimeOnStart + Time.time);
		}
	}

	[ContextMenu("Delete all prefs")]
	public void DeletePrefs () {
		ZPlayerPrefs.DeleteAll();
	}

	public void DeletePref (string key) {
		ZPlayerPrefs.DeleteKey(key);
	}

	public bool HasPref (string prefName) {
		return ZPlayerPrefs.HasKey(prefName);
	}

	/// <summary>
	/// Writing and saving in one call means callers never need a separate Save step; all typed
	/// setters funnel through these helpers.
	/// </summary>
	public void SetPrefString (string prefName, string prefValue) {
		ZPlayerPrefs.SetString(prefName, prefValue);

		ZPlayerPrefs.Save();
	}

	public string GetPrefString (string prefName) {
		return ZPlayerPrefs.GetString(prefName);
	}

	/// <summary>
	/// The overloads that take a default check HasKey themselves and return defaultValue for an
	/// absent key, without relying on the store's own fallback.
	/// </summary>
	public string GetPrefString (string prefName, string defaultValue) {
		if (!ZPlayerPrefs.HasKey(prefName))
			return defaultValue;

		return ZPlayerPrefs.GetString(prefName, defaultValue);
	}

	public void SetPrefInt (string prefName, int prefValue) {
		ZPlayerPrefs.SetInt(prefName, prefValue);

		ZPlayerPrefs.Save();
	}

	public int GetPrefInt (string prefName) {
		return ZPlayerPrefs.GetInt(prefName);
	}

	public int GetPrefInt (string prefName, int defaultValue) {
		if (!ZPlayerPrefs.HasKey(prefName))
			return defaultValue;

		return ZPlayerPrefs.GetInt(prefName, defaultValue);
	}

	public void SetPrefFloat (string prefName, float prefValue) {
		ZPlayerPrefs.SetFloat(prefName, prefValue);

		ZPlayerPrefs.Save();
	}

	public float GetPrefFloat (string prefName) {
		return ZPlayerPrefs.GetFloat(prefName);
	}

	public float GetPrefFloat (string prefName, float defaultValue) {
		if (!ZPlayerPrefs.HasKey(prefName))
			return defaultValue;

		return ZPlayerPrefs.GetFloat(prefName, defaultValue);
	}

	/// <summary>
	/// Stores the text True or False. GetPrefBool and the getters that use bool.Parse read it back,
	/// and bool.Parse throws a FormatException if that key holds any other text.
	/// </summary>
	public void SetPrefBool (string prefName, bool prefValue) {
		SetPrefString(prefName, prefValue.ToString());
	}

	public bool GetPrefBool (string prefName, bool defaultValue) {
		if (!ZPlayerPrefs.HasKey(prefName))
			return defaultValue;

		return bool.Parse(GetPrefString(prefName, defaultValue.ToString()));
	}

	public bool HasLevel () {
		return HasPref(LEVEL);
	}

	public void SetLevel (LevelSelect.Levels level) {
		SetPrefInt(LEVEL, (int) level);
	}

	public LevelSelect.Levels GetLevel () {
		return (LevelSelect.Levels) GetPrefInt(LEVEL);
	}

	public bool HasLastScene () {
		return HasPref(LAST_SCENE);
	}

	public void SetLastScene (string lastScene) {
		SetPrefString(LAST_SCENE, lastScene);
	}

	public string GetLastScene () {
		// Returns null when no scene has been stored.
		return GetPrefString(LAST_SCENE, null);
	}

	public bool HasAutomaticQuality() {
		return HasPref(AUTOMATIC_QUALITY);
	}

	public void SetAutomaticQuality(bool isOn) {
		// Uses the same True/False text as SetPrefBool, so either helper can read the value back.
		SetPrefString(AUTOMATIC_QUALITY, isOn.ToString());
	}

	public bool GetAutomaticQuality() {
		return bool.Parse(GetPrefString(AUTOMATIC_QUALITY, true.ToString()));
	}

	public bool HasQuality () {
		return HasPref(QUALITY);
	}

	public void SetQuality (QualityLevel quality) {
		SetPrefInt(QUALITY, (int) quality);
	}

	public QualityLevel GetQuality () {
		// A missing key reads as High, the same level AdjustScreen writes as its default.
		return (QualityLevel) GetPrefInt(QUALITY, (int) QualityLevel.High);
	}

	public bool HasFPSCounter() {
		return HasPref(FPS_COUNTER);
	}

	public void SetFPSCounter(bool isOn) {
		SetPrefString(FPS_COUNTER, isOn.ToString());
	}

	public bool GetFPSCounter() {
		return bool.Parse(GetPrefString(FPS_COUNTER, false.ToString()));
	}


	public bool HasSound() {
		return HasPref(SOUND);
	}

	public void SetSound(bool isOn) {
		SetPrefBool(SOUND, isOn);
		OnSoundStateChanged(new System.EventArgs());
	}

	public bool GetSound() {
		return GetPrefBool(SOUND, true);
	}

	public bool HasMusic() {
		return HasPref(MUSIC);
	}

	public void SetMusic(bool isOn) {
		SetPrefBool(MUSIC, isOn);
		OnMusicStateChanged(new System.EventArgs());
	}

	public bool GetMusic() {
		return GetPrefBool(MUSIC, true);
	}

	public bool HasCoins() {
		return HasPref(COINS);
	}

	public void SetCoins(int coins) {
		SetPrefInt(COINS, coins);
		// Raised after the save, with the new total as the event value.
		OnCoinsChanged(new IntEventsArgs(coins));
	}

	public int GetCoins() {
		// Reads as 100 when no coin count has been saved.
		return GetPrefInt(COINS, 100);
	}

	public bool HasCoinReward() {
		return HasPref(COIN_REWARD);
	}
	public void SetCoinReward(string lastPayDate) {
		SetPrefString(COIN_REWARD, lastPayDate);
		OnRewardChanged(new System.EventArgs());
	}

	public string GetCoinReward() {
		// A missing key reads as a moment 1.1 days (26.4 hours) before now, formatted with the
		// current culture's full date and time pattern F. A stored value is returned as whatever
		// string the caller passed.
		return GetPrefString(COIN_REWARD, System.DateTime.Now.AddDays(-1.1).ToString("F"));
	}

	public bool HasFreeCoins() {
		return HasPref(FREE_COINS);
	}
	/// <summary>
	/// Unlike the coin and bullet reward setters, this setter raises no event.
	/// </summary>
	public void SetFreeCoins(string lastPayDate) {
		SetPrefString(FREE_COINS, lastPayDate);
	}

	public string GetFreeCoins() {
		return GetPrefString(FREE_COINS, System.DateTime.Now.AddDays(-1.1).ToString("F"));
	}

	// Bullets

	public bool HasBullets() {
		return HasPref(BULLETS);
	}

	public void SetBullets(int bullets) {
		SetPrefInt(BULLETS, bullets);
		OnBulletsChanged(new IntEventsArgs(bullets));
	}

	public int GetBullets() {
		// Reads as 20 when no bullet count has been saved.
		return GetPrefInt(BULLETS, 20);
	}

	public bool HasBulletReward() {
		return HasPref(BULLET_REWARD);
	}
	public void SetBulletReward(string lastPayDate) {
		SetPrefString(BULLET_REWARD, lastPayDate);
		OnRewardChanged(new System.EventArgs());
	}

	public string GetBulletReward() {
		return GetPrefString(BULLET_REWARD, System.DateTime.Now.AddDays(-1.1).ToString("F"));
	}

	// Highscore
	public bool HasCaveLevelScore() {
		return HasPref(SCORE_CAVE_LEVEL);
	}

	/// <summary>
	/// Overwrites the stored score unconditionally and raises no event; no comparison with the
	/// previous score happens here.
	/// </summary>
	public void SetCaveLevelScore(int caveLevelScore) {
		SetPrefInt(SCORE_CAVE_LEVEL, caveLevelScore);
	}

	public int GetCaveLevelScore() {
		return GetPrefInt(SCORE_CAVE_LEVEL, 0);
	}

	public bool HasWaterLevelScore() {
		return HasPref(SCORE_WATER_LEVEL);
	}

	public void SetWaterLevelScore(int waterLevelScore) {
		SetPrefInt(SCORE_WATER_LEVEL, waterLevelScore);
	}

	public int GetWaterLevelScore() {
		return GetPrefInt(SCORE_WATER_LEVEL, 0);
	}

    public bool HasSpaceLevelScore() {
        return HasPref(SCORE_SPACE_LEVEL);
    }

    public void SetSpaceLevelScore(int spaceLevelScore) {
        SetPrefInt(SCORE_SPACE_LEVEL, spaceLevelScore);
    }

    public int GetSpaceLevelScore() {
        return GetPrefInt(SCORE_SPACE_LEVEL, 0);
    }

	public bool HasLeaderboardsUserId() {
		return HasPref(LEADERBOARD_USER_ID);
	}

	public void SetLeaderboardsUserId(string userId) {
		SetPrefString(LEADERBOARD_USER_ID, userId);
	}

	public string GetLeaderboardsUserId() {
		return GetPrefString(LEADERBOARD_USER_ID, "");
	}

	public bool HasLeaderboardsSignUpWay() {
		return HasPref(LEADERBOARD_SIGN_UP_WAY);
	}

	public void SetLeaderboardsSignUpWay(LeaderboardsSignUpWay signUpWay) {
		SetPrefInt(LEADERBOARD_SIGN_UP_WAY, (int)signUpWay);
	}

	public LeaderboardsSignUpWay GetLeaderboardsSignUpWay() {
		// A missing key reads as NO_SIGN_UP; the value is stored as the enum's integer position.
		return (LeaderboardsSignUpWay)GetPrefInt(LEADERBOARD_SIGN_UP_WAY, (int)LeaderboardsSignUpWay.NO_SIGN_UP);
	}

	// Jetpack
	public bool HasJetpack() {
		return HasPref(JETPACK);
	}

	public void SetJetpack(Jetpack jetpacks) {
		SetPrefInt(JETPACK, (int)jetpacks);
		OnJetpackChanged(new IntEventsArgs((int)jetpacks));
	}

	public Jetpack GetJetpack() {
		return (Jetpack)GetPrefInt(JETPACK, (int) Jetpack.DefaultBubble);
	}

	// Jetpack
	public bool HasJetpackSoundEffect() {
		return HasPref(JETPACK_SOUND_EFFECT);
	}

	public void SetJetpackSoundEffect(bool isOn) {
		SetPrefString(JETPACK_SOUND_EFFECT, isOn.ToString());
	}

	public bool GetJetpackSoundEffect() {
		return bool.Parse(GetPrefString(JETPACK_SOUND_EFFECT, true.ToString()));
	}
	
    // Powerups
    public bool HasPowerup(Powerup powerup) {
        return HasPref(POWERUP + "_" + powerup);
    }

    /// <summary>
    /// unlocked defaults to true. Passing false stores False, which HasPowerup still reports as
    /// present because it checks only that the key exists.
    /// </summary>
    public void SetPowerup(Powerup powerup, bool unlocked = true) {
        SetPrefBool(POWERUP + "_" + powerup, unlocked);
		OnPowerupChanged(new System.EventArgs());
    }

    public bool GetPowerup(Powerup powerup) {
        return GetPrefBool(POWERUP + "_" + powerup, false);
    }

	// Fortune wheel
	public bool HasFortuneWheelSpinedCount () {
		return HasPref(FORTUNE_WHEEL_SPINED_COUNT);
	}

	/// <summary>
	/// Overwrites the count and raises no event; any incrementing is done by the caller.
	/// </summary>
	public void SetFortuneWheelSpinedCount (int noOfSpins) {
		SetPrefInt(FORTUNE_WHEEL_SPINED_COUNT, noOfSpins);
	}

	public int GetFortuneWheelSpinedCount () {
		return GetPrefInt(FORTUNE_WHEEL_SPINED_COUNT, 0);
	}

	public bool HasFortuneWheelSpins () {
		return HasPref(FORTUNE_WHEEL_SPINS);
	}

	public void SetFortuneWheelSpins(int noOfSpins) {
		SetPrefInt(FORTUNE_WHEEL_SPINS, noOfSpins);
		// Among the wheel setters, only this one, for available spins, notifies listeners.
		OnWOFSpinsChanged(new IntEventsArgs(noOfSpins));
	}

	public int GetFortuneWheelSpins () {
		return GetPrefInt(FORTUNE_WHEEL_SPINS, 0);
	}

	public bool HasFreeWOFSpin () {
		return HasPref(FORTUNE_WHEEL_FREE_SPIN);
	}

	public void SetFreeWOFSpin (string lastPayDate) {
		SetPrefString(FORTUNE_WHEEL_FREE_SPIN, lastPayDate);
	}

	public string GetFreeWOFSpin () {
		// Uses the same 1.1-day-old fallback as the coin reward.
		return GetPrefString(FORTUNE_WHEEL_FREE_SPIN, System.DateTime.Now.AddDays(-1.1).ToString("F"));
	}

	public bool HasWOFAdReward () {
		return HasPref(FORTUNE_WHEEL_AD);
	}

	public void SetWOFAdReward (string lastPayDate) {
		SetPrefString(FORTUNE_WHEEL_AD, lastPayDate);
	}

	public string GetWOFAdReward () {
		return GetPrefString(FORTUNE_WHEEL_AD, System.DateTime.Now.AddDays(-1.1).ToString("F"));
	}

	public bool HasWOFPremiumSpin () {
		return HasPref(FORTUNE_WHEEL_PREMIUM_SPIN);
	}

	public void SetWOFPremiumSpin (bool isOn) {
		SetPrefString(FORTUNE_WHEEL_PREMIUM_SPIN, isOn.ToString());
	}

	public bool GetWOFPremiumSpin () {
		return bool.Parse(GetPrefString(FORTUNE_WHEEL_PREMIUM_SPIN, false.ToString()));
	}

	public bool HasWOFAdSpin () {
		return HasPref(FORTUNE_WHEEL_AD_SPIN);
	}

	public void SetWOFAdSpin (bool isOn) {
		SetPrefString(FORTUNE_WHEEL_AD_SPIN, isOn.ToString());
	}

	public bool GetWOFAdSpin () {
		return bool.Parse(GetPrefString(FORTUNE_WHEEL_AD_SPIN, false.ToString()));
	}

	public bool HasComix () {
		return HasPref(COMIX);
	}

	public void SetComix (bool isOn) {
		SetPrefString(COMIX, isOn.ToString());
	}

	public bool GetComix () {
		return bool.Parse(GetPrefString(COMIX, true.ToString()));
	}

	public bool HasTutorialFinished () {
		return HasPref(TUTORIAL);
	}

	public void SetTutorialFinished (bool isOn) {
		SetPrefString(TUTORIAL, isOn.ToString());
	}

	public bool GetTutorialFinished () {
		return bool.Parse(GetPrefString(TUTORIAL, false.ToString()));
	}

	public bool HasNotifications () {
		return HasPref(NOTIFICATIONS);
	}

	public void SetNotifications (bool isOn) {
		SetPrefString(NOTIFICATIONS, isOn.ToString());
	}

	public bool GetNotifications () {
		return bool.Parse(GetPrefString(NOTIFICATIONS, true.ToString()));
	}

	// Promo codes
    public bool HasPromoCode(string code) {
        // Each code gets its own key, promo_codes_ followed by the code text, so any string can be
        // recorded; this method reports only whether the key is present.
        return HasPref(PROMO_CODES + "_" + code);
    }

    public void SetPromoCode(string code) {
        // Always stores True; removing the full key with DeletePref is the only way here to clear
        // it.
        SetPrefBool(PROMO_CODES + "_" + code, true);
    }

    public bool GetPromoCode(string code) {
        return GetPrefBool(PROMO_CODES + "_" + code, false);
    }

	// Rate 
	public bool HasPlayedTime() {
		return HasPref(PLAYED_TIME);
	}

	public void SetPlayedTime(float time) {
		SetPrefFloat(PLAYED_TIME, time);
	}

	public float GetPlayedTime() {
		// Also read once in Awake to seed playedTimeOnStart.
		return GetPrefFloat(PLAYED_TIME, 0f);
	}

	public bool HasRated() {
		return HasPref(ALREADY_RATED);
	}

	public void SetRated(bool isOn) {
		SetPrefBool(ALREADY_RATED, isOn);
	}

	public bool GetRated() {
		return GetPrefBool(ALREADY_RATED, false);
	}


	public void OnCoinsChanged(IntEventsArgs e) {
		// The null-conditional call does nothing when no listener is subscribed; the other On
		// methods below work the same way.
		CoinsChanged?.Invoke(this, e);
	}

	public void OnBulletsChanged(IntEventsArgs e) {
		BulletsChanged?.Invoke(this, e);
	}

	public void OnJetpackChanged(IntEventsArgs e) {
		JetpackChanged?.Invoke(this, e);
	}

	public void OnPowerupChanged(System.EventArgs e) {
		PowerupChanged?.Invoke(this, e);
	}

	public void OnMusicStateChanged(System.EventArgs e) {
		MusicStateChanged?.Invoke(this, e);
	}

	public void OnSoundStateChanged(System.EventArgs e) {
		SoundStateChanged?.Invoke(this, e);
	}

	/// <summary>
	/// Shared by the coin and bullet reward setters, so the event alone does not tell a handler
	/// which of the two changed.
	/// </summary>
	public void OnRewardChanged(System.EventArgs e) {
		RewardChanged?.Invoke(this, e);
	}

	public void OnWOFSpinsChanged(IntEventsArgs e) {
		WOFSpinsChanged?.Invoke(this, e);
	}
}
