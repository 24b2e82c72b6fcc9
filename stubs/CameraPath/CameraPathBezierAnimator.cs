// Library stand-in: the Camera Path asset's animator, with only the event delegate types the code names.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
    public delegate void AnimationStartedEventHandler();

    public delegate void AnimationPausedEventHandler();
}
