/*
 * On hitting the player, calls Hit on any BoyPoopManager the player has. On hitting anything else,
 * leaves a ground mark at the first contact and fails the level. It destroys itself in both cases.
 */
using UnityEngine;

public class Poop : MonoBehaviour {
	
	public GameObject poopGround;

    private void OnCollisionEnter2D(Collision2D collision) {
		if (collision.transform.CompareTag("Player")) {
			BoyPoopManager boyPoopManager;
			if (collision.collider.gameObject.TryGetComponent<BoyPoopManager>(out boyPoopManager)) {
				boyPoopManager.Hit();
			}
			Destroy(gameObject);
		} else {
			Instantiate(poopGround, collision.contacts[0].point, Quaternion.identity);
			LevelManager.instance.Fail();
			Destroy(gameObject);
		}
    }
}
