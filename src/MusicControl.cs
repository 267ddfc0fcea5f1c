/*
 * Music toggle that reads and writes the music setting in UserPrefs and shows the matching sprite.
 * The parameterless ChangeState flips the stored value.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicControl : BoolControl
{
    protected override bool GetCurrentState()
    {
        return UserPrefs.instance.GetMusic();
    }

    public override void ChangeState()
    {
        // Reads the stored value rather than the sprite, so the flip follows UserPrefs.
        bool state = ! GetCurrentState();

        UserPrefs.instance.SetMusic( state );
        image.sprite = state ? onState : offState;
    }

    public override void ChangeState( bool state )
    {
        UserPrefs.instance.SetMusic( state );
        image.sprite = state ? onState : offState;
    }
}
