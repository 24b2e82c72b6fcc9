/*
 * Sets each child tweener's duration from UIProgressBar.current's value: 0 gives 2 seconds, 1
 * gives 0.5.
 */
using UnityEngine;

public class Tutorial5 : MonoBehaviour
{
    public void SetDurationToCurrentProgress()
    {
        UITweener[] tweens = transform.GetComponentsInChildren<UITweener>();
        foreach (UITweener t in tweens)
        {
            t.duration = Mathf.Lerp(2f, 0.5f, UIProgressBar.current.value);
        }
    }
}
