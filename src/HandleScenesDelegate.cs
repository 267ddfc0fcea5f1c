/*
 * Animation-event target that tells a loader its closing animation has ended.
 * FinalAnimationFinished prefers the HandleScenesWithFinalAnim singleton and falls back to
 * HandleScenes.
 */
using UnityEngine;

public class HandleScenesDelegate : MonoBehaviour
{
    public void AnimationFinished ()
    {
        HandleScenes.instance.EnableLoading();
    }

    public void FinalAnimationFinished ()
    {
        if ( HandleScenesWithFinalAnim.instance != null )
            HandleScenesWithFinalAnim.instance.EnableLoading();
        else
            AnimationFinished();
    }
}
