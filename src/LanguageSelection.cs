using UnityEngine;

/// <summary>
/// Use this script to select the current language on startup.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	/// <summary>
	/// Filled in Awake so the list already holds the languages before any Start runs.
	/// </summary>
	void Awake() { mList = GetComponent<UIPopupList>(); Refresh(); }

	void Start()
	{
		// UIPopupList.current is the list firing onChange, and its value becomes the active
		// language.
		EventDelegate.Add(mList.onChange, delegate() { Localization.language = UIPopupList.current.value; });
	}

	/// <summary>
	/// Refresh the drop-down list.
	/// </summary>

	public void Refresh()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			mList.value = Localization.language;
		}
	}
}
