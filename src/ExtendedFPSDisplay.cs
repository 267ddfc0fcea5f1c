using UnityEngine;

/// <summary>
/// Samples the frame rate every averageCounterInterval real seconds and keeps in averageValue the
/// mean of the averageCounter samples taken since AdjustScreen last reset them.
/// </summary>
public class ExtendedFPSDisplay : MonoBehaviour {
	public float averageCounterInterval = 0.5f;
	[HideInInspector]
	public float counter;
	[HideInInspector]
	public int averageCounter;
	[HideInInspector]
	public float averageValue;

	private void Update() {
		// Real time, so a paused game still measures its frames.
		counter -= Time.unscaledDeltaTime;
		if(counter > 0) {
			return;
		}

		counter = averageCounterInterval;
		float fps = 1f / Time.unscaledDeltaTime;
		averageValue = (averageValue * averageCounter + fps) / (averageCounter + 1);
		averageCounter++;
	}
}
