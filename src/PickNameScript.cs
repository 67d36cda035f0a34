/*
 * Handles the nickname panel. It finds the tf_Name text field at Start, moves the parent panel
 * into view and logs a page view on every enable after the first, and moves the panel to x = 100
 * when disabled. OkEvent accepts only a trimmed, upper-cased name of at least three characters.
 */
using System;
using UnityEngine;

public class PickNameScript : MonoBehaviour
{
    private UITextField _name;
    private bool _firstOnEnable = true;

    private void Start()
    {
        _name = transform.parent.FindChild("ps_Panel").FindChild("tf_Name").GetComponent<UITextField>();
    }

    private void OnEnable()
    {
        if (_firstOnEnable)
        {
            _firstOnEnable = false;
        }
        else
        {
            transform.parent.position = Vector3.zero;

            GameManager.LogPageView("PickName");
        }
    }

    private void OnDisable()
    {
        transform.parent.position = new Vector3(100, 0, 0);
    }

    private void Update()
    {
    }

    public void OkEvent()
    {
		GameManager.FX_Button.Play();

        // For example, " ab " becomes "AB", two characters long, so it is rejected with an
        // invalid-nickname popup.
        string name = _name.Text.ToUpper().Trim();

        if (name.Length >= 3)
        {
            GameManager.Statistic.Name = name;
            // The PickCountry transition is stored in GameManager.GoTo, while this method itself
            // brings in the Loading panel.
            GameManager.GoTo = () => GameManager.PM_Menus.BringIn("PickCountry", UIPanelManager.MENU_DIRECTION.FROM_BELOW);

		    GameManager.PM_Menus.BringIn("Loading", UIPanelManager.MENU_DIRECTION.FROM_BELOW);
        }
        else
        {
            GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.InvalidNickNameTitle),
                                                              Strings.Get(StringsKeys.InvalidNickNameContent),
                                                              StringsKeys.Ok, () => {},
                                                              () => { }));
        }
    }
}
