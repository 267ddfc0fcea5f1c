/*
 * Chooses music when a scene loads. A level scene crossfades to its track unless that track is
 * already playing. A menu scene always crossfades back to the menu music.
 */
using UnityEngine;

public class LevelAudioWatcher : MonoBehaviour {

    public LevelSelect.Levels level;
    public bool isMenu;
    void Start()
    {
        if (!AudioManager.instance.IsCurrentLevelMusicAlreadyPlaying(level) || isMenu) {
            AudioManager.instance.TransitionMenuLevel(!isMenu, level);
        }
    }
}
