/*
 * Progress bar whose slider starts at zero and is set directly by SetProgress.
 */
using UnityEngine;

public class LoadLuaPanel : MonoBehaviour 
{
    public UISlider _slider;

    void Awake()
    {
        _slider.value = 0.0f;
    }

    public void SetProgress(float r)
    {
        _slider.value = r;
    }
}
