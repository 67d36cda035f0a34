/*
 * Acts as the game's static hub: lazily created model objects, scene objects looked up by name,
 * screen size in world units, game-state flags, analytics helpers, purchase callbacks and game
 * over. Start sets up the pooled-object factory, the HUD and the tutorial, and Update finishes the
 * delayed switch into play. Many getters call GameObject.Find on each access, so they fail if the
 * named object is missing from the scene.
 */
using System;
using FrozenFramework.ReusableObject;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Passes itself to ReusableObjectsFactory, which calls Create whenever it needs a new pooled
/// object.
/// </summary>
public class GameManager : MonoBehaviour, ICreateReusableObject<ReusableObjectType>
{
	/// <summary>
	/// Prefab that Create instantiates for each new Point.
	/// </summary>
	public GameObject _pointPrefab;
	
	public static ReusableObjectsFactory<ReusableObjectType> ReusableObjectsFactory { get; private set; }
	public static FrozenTwitter FrozenTwitter = new FrozenTwitter();
	public static FrozenFacebook FrozenFacebook = new FrozenFacebook();
	
	#region Items
	/// <summary>
	/// The model objects below are built on first access and live as long as their static fields,
	/// independent of any scene object.
	/// </summary>
	private static ItemsManager _itemManager;
	
	public static ItemsManager ItemsManager 
	{
		get 
		{
			if (_itemManager == null)
			{
				_itemManager = new ItemsManager();
			}
			return _itemManager; 
		}
	}
	#endregion
	
	#region Score
	private static Score _score;
	
	public static Score Score
	{
		get
		{
			if (_score == null)
			{
				_score = new Score();
			}
			return _score;
		}
	}
	#endregion
	
	#region Can DO IAP
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="GameManager"/> can do I.A.P.
	/// </summary>
	/// <value>
	/// <c>true</c> if can do IAP; otherwise, <c>false</c>.
	/// </value>
	public static bool CanDoIAP
	{
		get;
		set;
	}
	#endregion
	
	#region HUD
	/// <summary>
	/// Gets the HUD.
	/// </summary>
	/// <value>
	/// The HUD.
	/// </value>
	public static UIPanelManager HUD
	{
		get;
		private set;
	}
	#endregion
	
	#region TapJoy Ad
	/// <summary>
	/// Gets or sets a value indicating whether featured banner is loaded.
	/// </summary>
	/// <value>
	/// <c>true</c> if tap joy featured ad loaded; otherwise, <c>false</c>.
	/// </value>
	public static bool TapJoyFeaturedAdLoaded
	{
		get;
		set;
	}
	
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="GameManager"/> featured banner error.
	/// </summary>
	/// <value>
	/// <c>true</c> if tap joy featured ad error; otherwise, <c>false</c>.
	/// </value>
	public static bool TapJoyFeaturedAdError
	{
		get;
		set;
	}
	#endregion 
	
	#region GoTo
	/// <summary>
	/// Gets or sets the go to.
	/// </summary>
	/// <value>
	/// The go to.
	/// </value>
	public static Action GoTo
	{
		get;
		set;
	}
	#endregion
	
	#region Popup Script
	/// <summary>
	/// Gets or sets the popup script.
	/// </summary>
	/// <value>
	/// The popup script.
	/// </value>
	public static PopupScript PopupScript
	{
		get;
		set;
	}
	#endregion
	
	private static UIManager _uiManager;

	public static UIManager UIManager
	{
		get
		{
			if (_uiManager == null)
			{
				// Found by name once and cached for later calls.
				_uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
			}
			return _uiManager;
		}
	}
	
	public static bool HaveInstance
	{
		get;
		private set;
	}

	private static float? _screenHeight;

	public static float ScreenHeight
	{
		get
		{
			if (!_screenHeight.HasValue)
			{
				GetScreenSize();
			}
			return _screenHeight.Value;
		}
	}

	private static float? _screenWidth;

	public static float ScreenWidth
	{
		get
		{
			if (!_screenWidth.HasValue)
			{
				GetScreenSize();
			}
			return _screenWidth.Value;
		}
	}
	
	/// <summary>
	/// Measures the camera's visible area in world units by mapping the screen's bottom-left and
	/// top-right corners into the world.
	/// </summary>
	private static void GetScreenSize()
	{
		Vector3 bottomLeftdCoordinate = Camera.mainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 topRightCoordinate = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		Vector3 size = topRightCoordinate - bottomLeftdCoordinate;
		
		// The larger extent is always taken as height and the smaller as width, so a 16 by 10 area
		// gives height 16 and width 10 in either orientation.
		_screenHeight = Math.Max(size.x, size.y);
		_screenWidth = Math.Min(size.x, size.y);
	}

	/// <summary>
	/// Each FX getter runs GameObject.Find on every call; a missing object makes the GetComponent
	/// call throw a NullReferenceException.
	/// </summary>
	public static AudioSource FX_Button
	{
		get
		{
			return GameObject.Find("FX_Button").GetComponent<AudioSource>();
		}
	}

	public static DefaultFX FX_BallHit
	{
		get
		{
			return GameObject.Find("FX_BallHit").GetComponent<DefaultFX>();
		}
	}

	public static DefaultFX FX_BallBounceGrass
	{
		get
		{
			return GameObject.Find("FX_BallBounceGrass").GetComponent<DefaultFX>();
		}
	}

	public static DefaultFX FX_GoalpostHit
	{
		get
		{
			return GameObject.Find("FX_GoalpostHit").GetComponent<DefaultFX>();
		}
	}

	public static DefaultFX FX_Star
	{
		get
		{
			return GameObject.Find("FX_Star").GetComponent<DefaultFX>();
		}
	}

	public static DefaultFX FX_Whistle
	{
		get
		{
			return GameObject.Find("FX_Whistle").GetComponent<DefaultFX>();
		}
	}

	public static DefaultFX FX_Goal
	{
		get
		{
			return GameObject.Find("FX_Goal").GetComponent<DefaultFX>();
		}
	}

	public static DefaultFX FX_Torcida
	{
		get
		{
			return GameObject.Find("FX_Torcida").GetComponent<DefaultFX>();
		}
	}

	public static DefaultFX FX_Count
	{
		get
		{
			return GameObject.Find("FX_Count").GetComponent<DefaultFX>();
		}
	}

	public static TutorialArrowWrapper TutorialArrowWrapper
	{
		get
		{
			if (GameObject.Find("TutorialArrowWrapper") != null)
			{
				return GameObject.Find("TutorialArrowWrapper").GetComponent<TutorialArrowWrapper>();
			}
			return null;
		}
	}

	/// <summary>
	/// Unlike the wrapper getter, this has no null check, so call it only when TutorialArrowWrapper
	/// exists.
	/// </summary>
	public static Animation TutorialArrow
	{
		get
		{
			return TutorialArrowWrapper.transform.FindChild("TutorialArrow").GetComponent<Animation>();
		}
	}
	
	private static Statistic _statistic;
	
	public static Statistic Statistic
	{
		get
		{
			if (_statistic == null)
			{
				_statistic = new Statistic();
			}
			return _statistic;
		}
	}
	
	public static UIPanelManager PM_Menus
	{
		get
		{
			return GameObject.Find("PM_Menus").GetComponent<UIPanelManager>();
		}
	}
	
	public static UIPanelManager PM_HUD
	{
		get
		{
			return GameObject.Find("PM_HUD").GetComponent<UIPanelManager>();
		}
	}
	
	public static Ranking Ranking
	{
		get
		{
			return GameObject.Find("Ranking").GetComponent<Ranking>();
		}
	}
	
	private static CountryManager _countryManager;
	
	public static CountryManager CountryManager
	{
		get
		{
			if (_countryManager == null)
			{
				_countryManager = new CountryManager();
			}
			return _countryManager;
		}
	}
	public static bool InTutorial
	{
		get;
		set;
	}
	/// <summary>
	/// Created only in Start when the tutorial isn't done yet; otherwise it stays null.
	/// </summary>
	public static Tutorial TutorialManager
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Countdown in seconds until _inGame turns true; Start sets it to 0.5 through InGame.
	/// </summary>
	private static float _waitToPlay = 10f;
	private static bool _inGame;
	public static bool InGame
	{
		get
		{
			return _inGame;
		}
		// Setting true never sets _inGame directly: if the game is not running, it arms a 0.5 s
		// countdown that Update completes. Setting false clears _inGame at once, and when already
		// out of game it also cancels a pending countdown by setting it to 0.
		set
		{
			if (!_inGame)
			{
				_waitToPlay = value ? .5f : 0;
			}
			if (!value)
			{
				_inGame = value;
			}
		}
	}
	public static bool IsPlaying
	{
		get;
		set;
	}
	
	/// <summary>
	/// InGame = true comes first so the half-second delay starts with the scene; the factory and
	/// HUD must exist before any Point is raised or GoToMenu is called.
	/// </summary>
	void Start() 
	{
		InGame = true;
		
		HaveInstance = true;
		ReusableObjectsFactory = new ReusableObjectsFactory<ReusableObjectType>(this);
		HUD = GameObject.Find("PM_HUD").GetComponent<UIPanelManager>();
		
		if (!Tutorial.DoneTutorial)
		{
			TutorialManager = new Tutorial();
			TutorialManager.NextState();
		}
	}

	void Update()
	{
		// For example, at 60 fps the 0.5 s countdown takes about 30 frames to reach 0, and then
		// play begins.
		if (_waitToPlay > 0)
		{
			_waitToPlay -= Time.deltaTime;
			if (_waitToPlay <= 0)
			{
				_inGame = true;
			}
		}
	}

	/// <summary>
	/// Only the Point type is built; any other type returns null.
	/// </summary>
	public IReusableObject<ReusableObjectType> Create(ReusableObjectType type)
	{
		switch (type)
		{
		case ReusableObjectType.Point:
			return ((GameObject)Instantiate(_pointPrefab)).GetComponent<Point>();
		}
		return null;
	}
	
	#region Analytics
	/// <summary>
	/// Analytics calls do nothing when Google.analytics is null.
	/// </summary>
	public static void LogPageView(string page)
	{
		if (Google.analytics != null)
		{
			Google.analytics.logPageView(page);
		}
	}
	
	public static void LogEvent(string page, string category, string action)
	{
		if (Google.analytics != null)
		{
			Google.analytics.logEvent(page, category, action);
		}
	}
	
	public static void LogEvent(string page, string category, string action, string label, Int32 value)
	{
		if (Google.analytics != null)
		{
			Google.analytics.logEvent(page, category, action, label, value);
		}
	}
	#endregion
	
	public static void GoToMenu()
	{
		HUD.BringIn("Loading", UIPanelManager.MENU_DIRECTION.Forwards);
	}
	
	public static void BuyNoAds()
	{
	}
	
	/// <summary>
	/// Only the NoAds product is handled: it logs success, adds one NoAds item and queues a
	/// confirmation popup; other ids are ignored.
	/// </summary>
	public static void IAPSucceeded(string productId, string developerPayload)
	{
		switch (productId)
		{
		case Constants.NoAds:
				LogEvent("Main", "RemoveAds", "Success" );
				try
				{
				} catch(Exception ex)
				{
					Debug.Log(ex);
				}
				ItemsManager[ItemType.NoAds].Add(1);
				PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.PurchaseSuccessTitle), Strings.Get(StringsKeys.PurchaseSuccessContent), StringsKeys.Ok, () => { }, () => { }));
			break;
		}
	}
	
	/// <summary>
	/// Logs under RemoveAds whatever productId was passed, then queues a failure popup.
	/// </summary>
	public static void IAPFailed(string productId, string developerPayload)
	{
			LogEvent("Main", "RemoveAds", "Fail" );
			PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.PurchaseFailedTitle), Strings.Get(StringsKeys.PurchaseFailedContent), StringsKeys.Ok, () => { }, () => { }));
	}
	
	public static void RemoveAds()
	{
		BuyNoAds();
	}

	/// <summary>
	/// Marks the tutorial done so the next Start skips it, leaves play and brings in the GameOver
	/// panel. It needs lbl_Tutorial in the scene, since that label is set without a null check.
	/// </summary>
	public static void GameOver()
	{
		if(TutorialArrowWrapper != null) TutorialArrowWrapper.Disable();
		
		GameObject.Find("lbl_Tutorial").GetComponent<SpriteText>().Text = string.Empty;
		GameManager.InTutorial = false;
		Tutorial.DoneTutorial = true;
		InGame = false;
		IsPlaying = false;
			PM_HUD.BringIn("GameOver", UIPanelManager.MENU_DIRECTION.Forwards);
	}

	public static void GiveBonus()
	{
	}
}
