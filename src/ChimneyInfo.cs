using UnityEngine;

/// <summary>
/// Tells RandomEnable who shows in this chimney; only the Kominik must be hidden by the button.
/// </summary>
public class ChimneyInfo : MonoBehaviour {
	public enum ChimneyPerson {
		Kominik,
		Resident
	}

	public ChimneyPerson person;
}
