/*
 * Each frame, tints the assigned sprite by blending along the colors array. The position comes
 * from the progress bar's value, or from its own sprite's fill amount when it has no bar. The
 * sprite keeps its alpha.
 */
using UnityEngine;

/// <summary>
/// Quick example of how slider can influence the color of the sprite.
/// </summary>

[AddComponentMenu("NGUI/Examples/Slider Colors")]
public class UISliderColors : MonoBehaviour
{
	public UISprite sprite;
	public Color[] colors = { Color.red, Color.yellow, Color.green };

	UIProgressBar mBar;
	UIBasicSprite mSprite;

	void Start()
	{
		mBar = GetComponent<UIProgressBar>();
		mSprite = GetComponent<UIBasicSprite>();
		Update();
	}

	void Update ()
	{
		if (sprite == null || colors.Length == 0) return;

		float val = (mBar != null) ? mBar.value : mSprite.fillAmount;
		// With three colors, a value of 0.75 becomes 1.5: i0 is 1, so the result is halfway
		// between colors[1] and colors[2].
		val *= (colors.Length - 1);

		int i0 = Mathf.FloorToInt(val);
		Color c = colors[0];

		if (i0 >= 0)
		{
			if (i0 + 1 < colors.Length)
			{
				float f = val - i0;
				c = Color.Lerp(colors[i0], colors[i0 + 1], f);
			}
			else if (i0 < colors.Length)
			{
				c = colors[i0];
			}
			else
			{
				c = colors[colors.Length - 1];
			}
		}
		
		c.a = sprite.color.a;
		sprite.color = c;
	}
}
