/*
 * Drives the country picker panel. On each enable after the first, it moves the parent panel into
 * view, fills its Countries scroll list with one prefab entry per sorted country and logs a page
 * view. Selecting a country asks for confirmation in a popup; confirming stores the country id in
 * the statistics and brings in the Main panel. Disabling moves the panel aside to x = 100.
 */
using System;
using UnityEngine;

public class PickCountryScript : MonoBehaviour 
{
    public GameObject _countryPrefab;
    private bool _firstOnEnable = true;
	
	void OnEnable()
	{
        // The first enable is skipped, so the list is filled and the view logged only from the
        // second enable on.
        if (_firstOnEnable)
        {
            _firstOnEnable = false;
        }
        else
        {
            transform.parent.position = Vector3.zero;

            FillCountries();

            GameManager.LogPageView("PickCountry");
        }
	}

    void Start()
    {
    }

    void Update()
    {
    }

    public void FillCountries()
    {
        foreach (var country in GameManager.CountryManager.SortedCountries)
        {
            UIScrollList countries = transform.parent.FindChild("Countries").GetComponent<UIScrollList>();
            UIListItem entry = ((GameObject)Instantiate(_countryPrefab)).GetComponent<UIListItem>();
            Country script = entry.transform.FindChild("Script").GetComponent<Country>();
            // The list entry forwards its invoke to the Country script, which is then reset with
            // the pair's value and key.
            entry.scriptWithMethodToInvoke = script;
            script.Reset(country.Value, country.Key);
            countries.AddItem(entry.gameObject);
        }
    }

    public void Select(int id)
    {
		GameManager.FX_Button.Play();
        Action confirmedAction = () =>
        {
            GameManager.Statistic.Country = id;
            GameManager.PM_Menus.BringIn("Main", UIPanelManager.MENU_DIRECTION.FROM_BELOW);
        };

		// The country id is cast to StringsKeys, so its localized name is looked up under that
		// numeric key.
		string content = string.Format(Strings.Get(StringsKeys.ConfirmCountryContent), Strings.Get((StringsKeys)id).ToUpper());

        GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.ConfirmCountryTitle),
                                                          content,
                                                          StringsKeys.No, () => { },
                                                          StringsKeys.Yes, confirmedAction,
                                                          () => { }));
    }

    void OnDisable()
    {
        transform.parent.position = new Vector3(100, 0, 0);
    }
}
