/*
 * Called from animation events. A positive argument means opening and zero or less means closing.
 * The matching sound plays only if the Animator's Open parameter agrees with that direction.
 */
using UnityEngine;

public class MetalDoorSound : MonoBehaviour
{
    [Header("Animations")]
    public string openSoundEffectName = "Door-opening";
    public string closeSoundEffectName = "Door-closing";
    Animator animator;
    protected readonly int openHash = Animator.StringToHash("Open");

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void DoorTransition(int isOpening) {
        if (isOpening > 0) {
            // Opening
            if (animator.GetBool(openHash)) {
                AudioManager.instance.PlaySoundEffect(openSoundEffectName);
            }
        } else {
            if (!animator.GetBool(openHash)) {
                AudioManager.instance.PlaySoundEffect(closeSoundEffectName);
            }
        }
    }
}
