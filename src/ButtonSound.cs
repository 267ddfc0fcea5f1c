/*
 * Plays the AudioManager "Button-click" effect on each click of a Button on the same GameObject,
 * and removes that listener on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSound : MonoBehaviour
{
    private void Start() {
		Button button;
		if (TryGetComponent<Button>(out button)) {
			button.onClick.AddListener(PlaySound);
		}
    }

    public void PlaySound() {
		AudioManager.instance.PlaySoundEffect("Button-click");
    }
	
    private void OnDestroy() {
		Button button;
		if (TryGetComponent<Button>(out button)) {
			button.onClick.RemoveListener(PlaySound);
		}
    }
}
