using UnityEngine;

/// <summary>
/// Very simple class that shows the current language in a popup list and changes it when another entry is picked.
/// </summary>
[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
    private UIPopupList mList;

    // Use this for initialization
    private void Awake()
    {
        // Refresh sets the list from the current language before the change handler exists, so
        // that first assignment is not written back.
        mList = GetComponent<UIPopupList>();
        Refresh();
    }

    // Use this for initialization
    private void Start()
    {
        EventDelegate.Add(mList.onChange, delegate ()
        {
            Localization.language = UIPopupList.current.value;
        });
    }

    /// <summary>
    /// Refresh the popup list's selected value.
    /// </summary>
    public void Refresh()
    {
        if (mList != null && Localization.knownLanguages != null)
        {
            mList.value = Localization.language;
        }
    }

    /// <summary>
    /// Only two choices: "English" loads the English file and any other value loads the Russian
    /// one.
    /// </summary>
    public void OnSelection()
    {
        if (mList.value == "English")
        {
            Localization.Load(Resources.Load("Localizations/English") as TextAsset);
        }
        else
        {
            Localization.Load(Resources.Load("Localizations/Русский") as TextAsset);
        }
    }
}
