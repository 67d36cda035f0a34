/*
 * Runs the main menu. A static flag makes Init create the analytics and Facebook objects once per
 * run, and a ten-frame countdown then asks for a missing name or country. Each enable moves the
 * panel to the origin and defers three things to the next Update: the page view, syncing the sound
 * toggle from the saved mute flag, and relabelling the remove-ads button. Buttons route through
 * GameManager panels. Play sets GoTo so the loading panel, once enabled, loads the gameplay scene.
 */
using UnityEngine;

public class MainScript : MonoBehaviour
{
	public GameObject _chartBoostAndroidManager;
	public GameObject _facebookManager;
	public GameObject _twitterAndroidManager;
	public GameObject _iABAndroidManager;
	public GameObject _googleAnalytics;
	public GameObject _storeKitManager;
	public GameObject _chartboostManager_iOS;
	public GameObject _twitterManager_iOS;
	public GameObject _adMobManager;
	public GameObject _adMobManager_iOS;
	
	/// <summary>
	/// Set by OnEnable and consumed by the next Update.
	/// </summary>
	bool _setSoundNextUpdate = false;
	
	/// <summary>
	/// Frames left before the name and country check and ad setup run, once.
	/// </summary>
	private int _update10 = 10;

	private static bool _doneInit = false;
	
	private UIStateToggleBtn SoundButton
	{
		get; set;
	}

	// Use this for initialization
	void Start ()
	{
		PackedSprite buttonPanelBottom = transform.parent.FindChild("ps_BottomPanel").GetComponent<PackedSprite>();
		// First right-aligns the panel, then left-aligns it if its left edge is inside the screen.
		// With width 10 and panel width 4: x = 5 - 2 + 0.3 = 3.3, the left edge 1.3 is greater
		// than -5, so x becomes -5 + 2 + 0.1 = -2.9.
		buttonPanelBottom.transform.position = new Vector3(GameManager.ScreenWidth/2 - (buttonPanelBottom.width/2) + 0.3f, buttonPanelBottom.transform.position.y, buttonPanelBottom.transform.position.z);
		if(buttonPanelBottom.transform.position.x - (buttonPanelBottom.width/2) > -GameManager.ScreenWidth/2)
		{
			buttonPanelBottom.transform.position = new Vector3(-GameManager.ScreenWidth/2 + (buttonPanelBottom.width/2) + 0.1f, buttonPanelBottom.transform.position.y, buttonPanelBottom.transform.position.z);
		}
	}
	
	void Awake()
	{
		// Static, so Init runs once per run even when the menu scene loads again.
		if(_doneInit == false)
		{
			_doneInit = true;
			Init();
		}
	}
	
	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape) == true) //Botão do android. Fecha a aplicação.
		{
			// Quits only while no popup is visible.
			if (GameManager.PopupScript.State == PopupScript.PopupState.Hide)
			{
				Application.Quit();
			}
		}
		
		if(_update10 > 0)
		{
			_update10--;
			
			if(_update10 == 0)
			{
				// A missing name is asked for first. A country of 0 is asked for only once a name
				// exists.
				if(string.IsNullOrEmpty(GameManager.Statistic.Name))
				{
					GameManager.PM_Menus.BringIn("PickName", UIPanelManager.MENU_DIRECTION.NONE);
				}
				else if(GameManager.Statistic.Country == 0)
				{
					GameManager.PM_Menus.BringIn("PickCountry", UIPanelManager.MENU_DIRECTION.NONE);
				}
				
				ConfigureAdMob();
			}
		}
		
		
		if(_setSoundNextUpdate)
		{
			GameManager.LogPageView("Main");
			_setSoundNextUpdate = false;
			SetSound();
			
			if(!Constants.CanShowAds)
			{
				GameObject.Find("btn_RemoveAds").transform.FindChild("lbl").GetComponent<SpriteText>().Text = Strings.Get(StringsKeys.VisitFBPage);
			}
		}
	}
	
	void SetSound()
	{
		// Looked up on first use under ps_TopPanel.
		if(SoundButton == null)
		{
			SoundButton = transform.parent.FindChild("ps_TopPanel").FindChild("tb_Sounds").GetComponent<UIStateToggleBtn>();
		}
		
		// A missing key reads as 0, so sound starts on.
		bool soundState = PlayerPrefs.GetInt(PlayerPrefsKeys.IsMute.ToString(), 0) == 1;
		if(!soundState)
		{
			SoundButton.SetToggleState("on");
			AudioListener.volume = 1f;
		}
		else
		{
			SoundButton.SetToggleState("off");
			AudioListener.volume = 0;
		}
	}
	
	public void SoundEvent()
	{
		GameManager.FX_Button.Play();
		
		// Saves the mute flag and sets the volume straight from the toggle's new state.
		if(SoundButton.StateName == "on")
		{
			PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), 0);
			PlayerPrefs.Save();
			AudioListener.volume = 1f;
		}
		else if(SoundButton.StateName == "off")
		{
			PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), 1);
			PlayerPrefs.Save();
			AudioListener.volume = 0;
		}
	}
	
	void PlayEvent()
	{
		GameManager.FX_Button.Play();
		
		GameManager.InGame = true;
		// GoTo must be set before the loading panel appears, because that panel calls it when
		// enabled.
		GameManager.GoTo = delegate{
			Application.LoadLevel("GamePlay");
		};
		GameManager.PM_Menus.BringIn("Loading", UIPanelManager.MENU_DIRECTION.NONE);
	}
	
	void RankingsEvent()
	{
		GameManager.FX_Button.Play();
		GameManager.PM_Menus.BringIn("Rankings", UIPanelManager.MENU_DIRECTION.NONE);
	}
	
	void CreditsEvent()
	{
		GameManager.FX_Button.Play();
		GameManager.PM_Menus.BringIn("Credits", UIPanelManager.MENU_DIRECTION.NONE);
	}
	
	void OnDisable()
	{
		transform.parent.position = new Vector3(100, 0, 0);
	}
	
	void OnEnable()
	{
		_setSoundNextUpdate = true;
		transform.parent.position = Vector3.zero;
	}
	
	private void Init()
	{
		// Keeps the screen on for the whole run.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		GameObject google = (GameObject)Instantiate(_googleAnalytics);
		google.name = google.name.Replace("(Clone)", string.Empty);

		GameObject fb = (GameObject)Instantiate(_facebookManager);
		fb.name = fb.name.Replace("(Clone)", string.Empty);
		
		ConfigureChartBoost();
		ConfigureIAP();
	}
	
	private void ConfigureAdMob()
	{
		if(Constants.CanShowAds)
		{
		}
	}
	
	private void ConfigureChartBoost()
	{
	}
	
	private void ConfigureIAP()
	{
		GameManager.CanDoIAP = true;
	}
	
	public void MoreGamesEvent()
	{
		GameManager.FX_Button.Play();
		Application.OpenURL("http://www.quaralorstudios.com");
		GameManager.LogEvent("Main", "MoreGames", "Show");
		GameManager.LogPageView("MoreGames");
	}
	
	public void RemoveAdsEvent()
	{
		GameManager.FX_Button.Play();
		// With ads active the button tries the remove-ads purchase. Otherwise it opens the
		// configured Facebook page, matching the relabel done in Update.
		if(Constants.CanShowAds)
		{
			GameManager.LogEvent("Main", "RemoveAds", "Try");
			GameManager.RemoveAds();
		}
		else
		{
			Application.OpenURL(Constants.FacebookURL);
		}
	}
}
