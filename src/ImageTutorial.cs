/*
 * Shows a two-page tutorial overlay until it is finished once. Start pauses the game with
 * timeScale 0 when the stored flag is missing or false. Next moves from the first page to the
 * second, then hides the overlay, saves the flag and resumes time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ImageTutorial : MonoBehaviour
{
    public GameObject window;
    public GameObject firstPart;
    public GameObject secondPart;
    public Button nextButton;

    void Start() {
		if (!UserPrefs.instance.HasTutorialFinished() || !UserPrefs.instance.GetTutorialFinished()) {
			nextButton.onClick.AddListener(NextStep);
			window.SetActive(true);
			firstPart.SetActive(true);
			Time.timeScale = 0;
		} else {
			gameObject.SetActive(false);
		}
    }
    
	private void NextStep() {
		if (firstPart.activeSelf) {
			firstPart.SetActive(false);
			secondPart.SetActive(true);
		} else {
			if (secondPart.activeSelf) {
				secondPart.SetActive(false);
				gameObject.SetActive(false);
				UserPrefs.instance.SetTutorialFinished(true);
				Time.timeScale = 1;
			}
		}
	}

	private void OnDestroy() {
		nextButton.onClick.RemoveAllListeners();
	}
}
