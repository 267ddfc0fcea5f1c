/*
 * Lowers the render resolution to a fraction of the display's native size. When automatic mode is
 * on, it also polls an ExtendedFPSDisplay every two real seconds and steps the saved quality level
 * down or up. Native width and height are captured once in Awake, and Start then applies the
 * quality saved through UserPrefs, so UserPrefs.instance must exist by then. Each QualityLevel is
 * cast by position to an AdjustResolution: Best to Native, High to CutQuater, Medium to CutHalf
 * and Low to CutThreeQuaters.
 */
using UnityEngine;

public class AdjustScreen : MonoBehaviour {
	public static AdjustScreen instance;

	[Header("Adjust resolution")]
	[Tooltip("Can drastically decrease number of pixels to draw -> better performance")]
	[SerializeField]
	public AdjustResolution howMuchCutResolution;
	[SerializeField]
	private bool setFullScreen = true;
	private bool screenAdjusted = false;
	private Vector2 originalResolution;

	[Header("Automatic adjust")]
	public bool adjustAutomatically = false;
	[Tooltip("Minimum value of FPS to switch to lower graphics quality")]
	public int tresholdFPSValueLow = 35;
	[Tooltip("Value of FPS to switch to higher graphics quality (High is max value)")]
	public int tresholdFPSValueHigh = 58;
	[Tooltip("FPS value under this will be ignored as false average reading")]
	public int errorFPSValueLow = 10;
	[Tooltip("FPS value over this will be ignored as false average reading")]
	public int errorFPSValueHigh = 61;

	[HideInInspector]
	public ExtendedFPSDisplay fPSDisplay;

    private void Awake() {
		if(instance == null) {
			instance = this;
		} else if(this != instance) {
			Destroy(gameObject);
			return;
		}

		if(screenAdjusted) {
			return;
		}

		// Captured before any SetResolution call; every later size, including the reset to native,
		// is a fraction of this value.
		originalResolution = new Vector2(Display.main.systemWidth, Display.main.systemHeight);
		
		SetResolution(howMuchCutResolution, false);
		screenAdjusted = true;

		fPSDisplay = GetComponent<ExtendedFPSDisplay>();
    }

	private void Start() {
		// Stopping first keeps InitAdjust from leaving a second CheckForAdjust loop running when
		// it reapplies the settings.
		StopAllCoroutines();

		if(!UserPrefs.instance.HasQuality()) {
			UserPrefs.instance.SetQuality(UserPrefs.QualityLevel.High);
		}

		if(!UserPrefs.instance.HasAutomaticQuality()) {
			UserPrefs.instance.SetAutomaticQuality(true);
		}

		UserPrefs.QualityLevel quality = UserPrefs.instance.GetQuality();
		SetResolution((AdjustResolution)quality, true);
		howMuchCutResolution = (AdjustResolution)quality;

		adjustAutomatically = UserPrefs.instance.GetAutomaticQuality();
		if(adjustAutomatically) {
			StartCoroutine(CheckForAdjust());
		}
	}

	public void InitAdjust() {
		Start();
	}

	private System.Collections.IEnumerator CheckForAdjust() {
		WaitForSecondsRealtime wait = new WaitForSecondsRealtime(2f);

		while (true) {
			UserPrefs.QualityLevel quality = UserPrefs.instance.GetQuality();

			int average = (int)fPSDisplay.averageValue;

			// With the defaults, an average of 30 drops one quality step and an average of 5 is
			// ignored as a bad reading. Zeroing averageValue here means the next pass reads 0,
			// which fails both branches until the display writes a new average.
			if(average < tresholdFPSValueLow && average > errorFPSValueLow) {
				fPSDisplay.counter = fPSDisplay.averageCounterInterval;
				fPSDisplay.averageCounter = 0;
				fPSDisplay.averageValue = 0;

				if(quality == UserPrefs.QualityLevel.Low) {
					yield return wait;
					continue;
				}

				if(quality != UserPrefs.QualityLevel.Low) {
					// A higher enum value means lower quality, so High (1) becomes Medium (2).
					quality++;

					howMuchCutResolution = (AdjustResolution) quality;
					SetResolution((AdjustResolution) quality, true);
					UserPrefs.instance.SetQuality(quality);
				}
			} else if(average > tresholdFPSValueHigh && average < errorFPSValueHigh && quality > UserPrefs.QualityLevel.High) {
				fPSDisplay.counter = fPSDisplay.averageCounterInterval;
				fPSDisplay.averageCounter = 0;
				fPSDisplay.averageValue = 0;

				if(quality == UserPrefs.QualityLevel.High || quality == UserPrefs.QualityLevel.Best) {
					yield return wait;
					continue;
				}

				quality--;

				howMuchCutResolution = (AdjustResolution) quality;
				SetResolution((AdjustResolution) quality, true);
				UserPrefs.instance.SetQuality(quality);
			}

			yield return wait;
		}
	}

	public void SetResolution (AdjustResolution adjustResolution, bool resetToOriginalBeforeSet) {
		if(resetToOriginalBeforeSet) {
			Screen.SetResolution((int)(originalResolution.x), (int)(originalResolution.y), setFullScreen);
		}

		// Each factor is the share of each side that is kept: 1920x1080 becomes 1440x810 for
		// CutQuater, 960x540 for CutHalf and 480x270 for CutThreeQuaters.
		switch (adjustResolution) {
			case AdjustResolution.Native:
				Screen.SetResolution((int)(originalResolution.x), (int)(originalResolution.y), setFullScreen);
				break;
			case AdjustResolution.CutQuater:
				Screen.SetResolution((int)(originalResolution.x * 0.75f), (int)(originalResolution.y * 0.75f), setFullScreen);
				break;
			case AdjustResolution.CutHalf:
				Screen.SetResolution((int)(originalResolution.x * 0.5f), (int)(originalResolution.y * 0.5f), setFullScreen);
				break;
			case AdjustResolution.CutThreeQuaters:
				Screen.SetResolution((int)(originalResolution.x * 0.25f), (int)(originalResolution.y * 0.25f), setFullScreen);
				break;
		}
	}

	[ContextMenu("Reset Quality")]
	public void ResetQuality() {
		// CutQuater is the resolution that matches High by position; the howMuchCutResolution
		// field is left unchanged.
		SetResolution(AdjustResolution.CutQuater, true);
		UserPrefs.instance.SetQuality(UserPrefs.QualityLevel.High);
	}

	public enum AdjustResolution {
		Native,
		CutQuater,
		CutHalf,
		CutThreeQuaters
	}
}
