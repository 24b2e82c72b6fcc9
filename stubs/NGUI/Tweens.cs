// NGUI stand-in: tweens keep their duration and values (a tween's value is its transform's); play tweens are a type only.
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public float duration = 1f;
}

public class TweenPosition : UITweener
{
    public Vector3 from;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }
}

public class UIPlayTween : MonoBehaviour
{
}
