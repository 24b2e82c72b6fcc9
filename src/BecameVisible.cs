/*
 * Forwards Unity's visibility callbacks to OnVisible, true when the object becomes visible and
 * false when it becomes invisible, only while playing.
 */
using UnityEngine;
public class BecameVisible : MonoBehaviour
{

    public System.Action<bool> OnVisible;
    void OnBecameInvisible()
    {

        if (OnVisible != null && Application.isPlaying)
        {
            OnVisible(false);
        }
    }

    void OnBecameVisible()
    {

        if (OnVisible != null && Application.isPlaying)
        {
            OnVisible(true);
        }
    }

    void OnDestroy()
    {
        OnVisible = null;
    }
}
