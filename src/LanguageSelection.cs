using UnityEngine;

/// <summary>
/// This script, when attached to a UIPopupList, will modify its contents to have all the known languages,
/// and report the selection when a new language gets picked. It's an example of how to use UIPopupList
/// that can be quickly and easily modified.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Awake ()
	{
		mList = GetComponent<UIPopupList>();
		Refresh();
	}

	void Start ()
	{
		// The handler is added in Start, so the value set by Refresh in Awake does not trigger it.
		EventDelegate.Add(mList.onChange, delegate() { Localization.language = UIPopupList.current.value; });
	}

	/// <summary>
	/// Manually refresh the list of languages.
	/// </summary>

	public void Refresh ()
	{
		// When the popup or the known languages are missing, the list is left unchanged.
		if (mList != null && Localization.knownLanguages != null)
		{
			// Clear out the popup items
			mList.items.Clear();

			// Populate the list of languages
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			// Set the default language
			mList.value = Localization.language;
		}
	}
}
