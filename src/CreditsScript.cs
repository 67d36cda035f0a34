/*
 * Shows and hides the credits panel by moving its parent to the origin on every enable after the
 * first (logging a page view) and back out to x=100 on disable. Escape or the back button returns
 * to the Main menu, and the social buttons play a click, log an event and open a link.
 */
using UnityEngine;

public class CreditsScript : MonoBehaviour {
    private bool _isFirstEnable = true;
    

    private void Start () {
    }

    private void OnEnable () {
        // The first enable is skipped, so the parent stays where it is and no page view is logged.
        if (_isFirstEnable) {
            _isFirstEnable = false;
        } else {
            transform.parent.position = Vector3.zero;
            GameManager.LogPageView ("Credits");
        }
    }

    private void OnDisable () {
        transform.parent.position = new Vector3 (100, 0, 0);
    }

    private void Update () {
        if (Input.GetKeyUp (KeyCode.Escape)) {
            BackEvent ();
        }
    }

    public void BackEvent () {
        GameManager.FX_Button.Play ();
        GameManager.PM_Menus.BringIn ("Main", UIPanelManager.MENU_DIRECTION.Forwards);
    }

    public void FacebookEvent () {
        GameManager.FX_Button.Play ();

        GameManager.LogEvent ("Credits", "Facebook", "Click");

        GameManager.FrozenFacebook.Like ();
        Application.OpenURL (Constants.FacebookURL);
    }

    public void TwitterEvent () {
        GameManager.FX_Button.Play ();

        GameManager.LogEvent ("Credits", "Twitter", "Click");

        Application.OpenURL (Constants.TwitterURL);
    }
}
