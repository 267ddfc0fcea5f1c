/*
 * Loops forever. After a random wait it shows one random chimney object, then waits frame by frame
 * until hiding is allowed. If the person is Kominik and hiding did not come from the button, the
 * level fails. The object is then hidden and both flags reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomEnable : MonoBehaviour
{
	public ChimneyInfo[] objects;
	public float minWait;
	public float maxWait;
	public bool canHide;
	public bool buttonOrigin;

	void Start() {
		StartCoroutine(ShowAndWait());
	}

	IEnumerator ShowAndWait() {
		while (true) {
			// The float overload of Random.Range includes both ends.
			yield return new WaitForSeconds(Random.Range(minWait, maxWait));
			int random = Random.Range(0, objects.Length);
			objects[random].gameObject.SetActive(true);

			while (!canHide) {
				yield return null; // Waits for 1 frame
			}
			
			if (objects[random].person.Equals(ChimneyInfo.ChimneyPerson.Kominik) && !buttonOrigin) {
				LevelManager.instance.Fail();
				Debug.Log("Fail from animation");
			}
			objects[random].gameObject.SetActive(false);
			buttonOrigin = false;
			canHide = false;
		}
	}

	public void SetCanHideFromButton(bool state) {
		canHide = state;
		buttonOrigin = true;
	}

	public void SetCanHide(bool state) {
		canHide = state;
	}
}
