/*
 * Sound toggle that reads and writes the sound setting in UserPrefs and shows the matching sprite.
 * The parameterless ChangeState flips the stored value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundControl : BoolControl
{
    protected override bool GetCurrentState ()
    {
        return UserPrefs.instance.GetSound();
    }

    public override void ChangeState ()
    {
        // Reads the stored value rather than the sprite, so the flip follows UserPrefs.
        bool state = ! GetCurrentState();

        UserPrefs.instance.SetSound( state );
        image.sprite = state ? onState : offState;
    }

    public override void ChangeState ( bool state )
    {
        UserPrefs.instance.SetSound( state );
        image.sprite = state ? onState : offState;
    }
}
