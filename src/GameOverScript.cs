/*
 * Runs the game-over panel. When the panel is enabled again after a round, it adds the round's
 * points to the saved statistics and fills the score, best, total and title labels. It then either
 * offers a social post of a new best score or cycles through ad and promotion prompts. Each frame
 * after that, Update steps a displayed XP counter toward the new total, fills the level bar,
 * crosses level boundaries and finally saves the XP it reached. The menu and retry buttons act
 * only once that counter equals the total, and the panel sits at the origin while enabled and is
 * moved aside while disabled.
 */
using UnityEngine;
using System;//Action
using System.Linq;

public class GameOverScript : MonoBehaviour
{
	public GameObject _callJavaCode;
	public GameObject _tapjoyPlugin;
	
	//SpriteText
	private SpriteText _score;
	private SpriteText _record;
	private SpriteText _total;
	private SpriteText _title;
	
	//Level widget
	private SpriteText _level;
	private SpriteText _multiplier;
	private SpriteText _prevXP;
	private SpriteText _nextXP;
	private UIProgressBar _xp;
	
	/// <summary>
	/// XP value the bar animation currently shows. It is seeded from the saved last XP on each
	/// enable and stepped toward TotalScore in Update.
	/// </summary>
	private int _lastXP;

	/// <summary>
	/// Static, so the two plugin prefabs are instantiated only once per run, even when this
	/// script's scene is loaded again.
	/// </summary>
	private static bool _doneTapJoyInit = false;
	
	/// <summary>
	/// Lets the first OnEnable, sent when the object first becomes active, be skipped. Every later
	/// enable means a round has just ended.
	/// </summary>
	private bool _firstOnEnable = true;
	
	private UIStateToggleBtn SoundButton
	{
		get; set;
	}

	// Use this for initialization
	void Start ()
	{
		// Found by a global name rather than under this panel's parent, so the scene must contain
		// an object named tb_Sound.
		SoundButton = GameObject.Find("tb_Sound").GetComponent<UIStateToggleBtn>();
		
		//Get components
		_score = transform.parent.FindChild("ps_Panel").FindChild("lbl_Score").GetComponent<SpriteText>();
		_record = transform.parent.FindChild("ps_Panel").FindChild("lbl_Record").GetComponent<SpriteText>();
		_total = transform.parent.FindChild("ps_Panel").FindChild("lbl_Total").GetComponent<SpriteText>();
		_title = transform.parent.FindChild("ps_Panel").FindChild("lbl_Title").GetComponent<SpriteText>();
		
		_xp = transform.parent.FindChild("ps_Panel").FindChild("pg_Xp").GetComponent<UIProgressBar>();
		_prevXP = transform.parent.FindChild("ps_Panel").FindChild("pg_Xp").FindChild("lbl_PrevXP").GetComponent<SpriteText>();
		_level = transform.parent.FindChild("ps_Panel").FindChild("pg_Xp").FindChild("lbl_Level").GetComponent<SpriteText>();
		_multiplier = transform.parent.FindChild("ps_Panel").FindChild("pg_Xp").FindChild("lbl_Multiplier").GetComponent<SpriteText>();
		_nextXP = transform.parent.FindChild("ps_Panel").FindChild("pg_Xp").FindChild("lbl_NexXP").GetComponent<SpriteText>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(_firstOnEnable == true)
		{
			return;
		}
		
		// Each label is compared before it is set, so its text is only rewritten when the value
		// changed.
		if(_prevXP.Text != GameManager.Statistic.Level.CurrentLevelXP.ToString())
		{
			_prevXP.Text = GameManager.Statistic.Level.CurrentLevelXP.ToString();
		}
		
		if(_nextXP.Text != GameManager.Statistic.Level.NextLevelXP.ToString())
		{
			_nextXP.Text = GameManager.Statistic.Level.NextLevelXP.ToString();
		}
		
		if(_level.Text != GameManager.Statistic.Level.CurrentLevel.ToString())
		{
			_level.Text = GameManager.Statistic.Level.CurrentLevel.ToString();
		}
		
		string multiplier = "x" + GameManager.Score.LevelMultiplier.ToString();
		if(_multiplier.Text != multiplier)
		{
			_multiplier.Text = multiplier;
		}
		
		string total = Strings.Get(StringsKeys.TotalLabel) + ": " + GameManager.Statistic.TotalScore.ToString();
		if(_total.Text != total)
		{
			_total.Text = total;
		}
		
		// Step is the remaining distance divided by 100, at least 21 but never past the total.
		// With total 5000 and counter 1000 the step is 40. With 10 left, max(21, 0) is 21 and
		// min(21, 10) is 10, so the counter lands exactly on the total.
		_lastXP += Mathf.Min(Mathf.Max(21, (GameManager.Statistic.TotalScore - _lastXP) / 100), GameManager.Statistic.TotalScore - _lastXP);
		// While the counter is below both the next level and the total, the bar shows the fraction
		// of the current level. With level XP 1000, next 2000 and counter 1500, that is 0.5.
		if (_lastXP < GameManager.Statistic.Level.NextLevelXP &&_lastXP < GameManager.Statistic.TotalScore)
		{
			_xp.Value = (float)(_lastXP - GameManager.Statistic.Level.CurrentLevelXP) / (GameManager.Statistic.Level.NextLevelXP - GameManager.Statistic.Level.CurrentLevelXP);
		}
		else if (_lastXP >= GameManager.Statistic.Level.NextLevelXP)
		{
			// A level threshold was crossed. The level's last XP is saved as NextLevelXP and the
			// counter reloads from it, the bar shows full and the star effect plays.
			GameManager.Statistic.Level.RefreshLastXP(GameManager.Statistic.Level.NextLevelXP);
			_lastXP = GameManager.Statistic.Level.LastXP;
			_xp.Value = 1.0f;
			GameManager.FX_Star.PlayFX();
		}
		else if (_lastXP == GameManager.Statistic.TotalScore)
		{
			// The counter reached the total. The final fraction is shown, the total is saved as
			// the reached XP so the next enable starts from it, and the counting effect stops.
			_xp.Value = (float)(_lastXP - GameManager.Statistic.Level.CurrentLevelXP) / (GameManager.Statistic.Level.NextLevelXP - GameManager.Statistic.Level.CurrentLevelXP);
			GameManager.Statistic.Level.RefreshLastXP(GameManager.Statistic.TotalScore);
			GameManager.FX_Count.StopFX();
		}
		
		if(Input.GetKeyUp(KeyCode.Escape) == true)
		{
			// Escape goes to the menu only while no popup is showing. MenuEvent itself still waits
			// for the XP animation to finish.
			if (GameManager.PopupScript.State == PopupScript.PopupState.Hide)
			{
				MenuEvent();
			}
		}
	}
	
	//Player can continue after finish animating the XP bar
	private bool CanContinue
	{
		// True once Update has walked the counter onto TotalScore. The last step in Update is
		// clamped to the remaining distance, so exact equality is reached.
		get { return _lastXP == GameManager.Statistic.TotalScore; }
	}
	
	void OnEnable()
	{
		if(_firstOnEnable)
		{
			_firstOnEnable = false;
			return;
		}
		
		GameManager.LogPageView("LevelClear");
		
		// Runs on the first real game-over of the run only. The static flag survives scene
		// reloads.
		if(_doneTapJoyInit == false)
		{
			_doneTapJoyInit = true;
			GameObject callJavaCode = (GameObject)Instantiate(_callJavaCode);
			// Removes Unity's clone suffix so the instance carries the prefab's own name.
			callJavaCode.name = callJavaCode.name.Replace("(Clone)", string.Empty);
			
			GameObject tapjoyPlugin = (GameObject)Instantiate(_tapjoyPlugin);
			tapjoyPlugin.name = tapjoyPlugin.name.Replace("(Clone)", string.Empty);
		}
		
		// Read before TotalScore grows below, so the bar animates from the previous total to the
		// new one.
		_lastXP = GameManager.Statistic.Level.LastXP;
		
		//Refreshing statistics
		float prevBestScore = GameManager.Statistic.BestScore;
		// The best score is captured just above so the social branch can tell whether this
		// assignment changed BestScore.
		GameManager.Statistic.BestScore = GameManager.Score.Points;
		GameManager.Statistic.TotalScore += GameManager.Score.Points;
		GameManager.Statistic.PlayedTimes++;
		
		// These labels read Score.Points, which Score.Reset clears at the end of this method, so
		// every such read must stay before that call.
		_score.Text = Strings.Get(StringsKeys.ScoreLabel) + ": " + GameManager.Score.Points.ToString();
		_record.Text = Strings.Get(StringsKeys.BestLabel) + ": " + GameManager.Statistic.BestScore.ToString();
		_total.Text = Strings.Get(StringsKeys.TotalLabel) + ": " + GameManager.Statistic.TotalScore.ToString();
		
		float points = GameManager.Score.Points;
		// The first threshold the points fall under picks the title. For example, 750 points skips
		// 200 and 500 and stops at 1000, giving Nice03. From 70000 up, the title is Nice07.
		if(points < 200)
		{
			_title.Text = Strings.Get(StringsKeys.Nice01);
		}
		else if(points < 500)
		{
			_title.Text = Strings.Get(StringsKeys.Nice02);
		}
		else if(points < 1000)
		{
			_title.Text = Strings.Get(StringsKeys.Nice03);
		}
		else if(points < 5000)
		{
			_title.Text = Strings.Get(StringsKeys.Nice04);
		}
		else if(points < 10000)
		{
			_title.Text = Strings.Get(StringsKeys.Nice05);
		}
		else if(points < 70000)
		{
			_title.Text = Strings.Get(StringsKeys.Nice06);
		}
		else
		{
			_title.Text = Strings.Get(StringsKeys.Nice07);
		}
		
		// Starts the counting effect that Update stops once the counter reaches the total.
		if(GameManager.FX_Count.IsPlaying == false)
		{
			GameManager.FX_Count.PlayFX();
		}

		// Prompts run only on Android and iOS players. A changed best above 200 with a network
		// type other than None leads to a post or a network choice. Every other case goes to the
		// ad rotation.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			//Ask posting on social networks
			if(prevBestScore != GameManager.Statistic.BestScore && GameManager.Statistic.BestScore > 200 && GameManager.Statistic.SocialNetworkType != SocialNetworkType.None)
			{
				//Automatic post
				SocialNetworking(true);
			}
			else
			{
				//Ads
				ShowAds();
			}
		}
		
		// Cleared only after every read of Points above.
		GameManager.Score.Reset();
		// Brings the panel back from its parked position.
		transform.parent.position = Vector3.zero;
	}
	
	void OnDisable()
	{
		// Parks the panel 100 units to the side while disabled.
		transform.parent.position = new Vector3(100, 0, 0);
	}
	
	/// <summary>
	/// ask decides whether a logged-out player is asked before posting. The network picks in the
	/// NotSet popup recurse with false, so they post right away. A type of None matches no case and
	/// does nothing.
	/// </summary>
	void SocialNetworking(bool ask)
	{
		switch(GameManager.Statistic.SocialNetworkType)
		{
			// No preference stored yet: a three-button popup saves Twitter, None or Facebook.
			// Saving None keeps later high scores out of this method, since OnEnable requires a
			// type other than None.
			case SocialNetworkType.NotSet: //Ask the player
				System.Action twitter = delegate{
					GameManager.Statistic.SocialNetworkType = SocialNetworkType.Twitter;
					SocialNetworking(false);
				};
				
				System.Action disable = delegate{
					GameManager.Statistic.SocialNetworkType = SocialNetworkType.None;
				};
				
				System.Action facebook = delegate{
					GameManager.Statistic.SocialNetworkType = SocialNetworkType.Facebook;
					SocialNetworking(false);
				};
				
				GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.AlertHighScoreTitle), Strings.Get(StringsKeys.AlertHighScoreContent), StringsKeys.Twitter, twitter, StringsKeys.No, disable, StringsKeys.Facebook, facebook, delegate{}));
				break;
			
			case SocialNetworkType.Facebook:
				// The format receives the display name, country, best score and site URL as
				// arguments 0 to 3.
				string fbMessage = string.Format(Strings.Get(StringsKeys.FacebookMessage), Constants.DisplayName, GameManager.Statistic.CountryName, GameManager.Statistic.BestScore.ToString(), Constants.Url);
				
				// When the player is logged out and asking is allowed, the post waits for Yes in a
				// popup. Otherwise it is posted at once.
				if(GameManager.FrozenFacebook.IsLogged == false && ask)
				{
					string message = string.Format(Strings.Get(StringsKeys.NewHighScoreContent), Strings.Get(StringsKeys.Facebook));
					
					System.Action yes = delegate
					{
						GameManager.FrozenFacebook.PostMessage(fbMessage);
					};
					
					GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.AlertHighScoreTitle), message, StringsKeys.No, delegate{}, StringsKeys.Yes, yes, delegate{}));
				}
				else
				{
					GameManager.FrozenFacebook.PostMessage(fbMessage);
				}
				break;
			
			case SocialNetworkType.Twitter:
				string twMessage = string.Format(Strings.Get(StringsKeys.TwitterMessage), Constants.DisplayName, GameManager.Statistic.CountryName, GameManager.Statistic.BestScore.ToString(), Constants.Url);
				
				// Same rule as the Facebook branch: a logged-out player with ask set must confirm
				// first.
				if(GameManager.FrozenTwitter.IsLogged == false && ask)
				{
					string message = string.Format(Strings.Get(StringsKeys.NewHighScoreContent), Strings.Get(StringsKeys.Twitter));
					
					System.Action yes = delegate
					{
						GameManager.FrozenTwitter.PostMessage(twMessage);
					};
					
					GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.AlertHighScoreTitle), message, StringsKeys.No, delegate{}, StringsKeys.Yes, yes, delegate{}));
				}
				else
				{
					GameManager.FrozenTwitter.PostMessage(twMessage);
				}
				break;
		}
	}
	
	void ShowAds()
	{
		// Prompts appear only on every third game, e.g. after plays 3, 6 and 9.
		if(GameManager.Statistic.PlayedTimes % 3 == 0)
		{
			// Selects a slot in an eight-step cycle. Play 6 gives 2 % 8 - 1 = 1, play 21 gives 6,
			// and play 24 gives -1, which matches no case, so nothing is shown.
			switch((GameManager.Statistic.PlayedTimes / 3) % 8 - 1)
			{
				// Slot 0, reached at play 3, 27 and so on, shows nothing.
				case 0:
					break;
					
				case 1:
					Debug.Log("veltanix_cb");
					CallChartBoost();
					break;
				
				case 2:
					Debug.Log("veltanix_tj");
					CallTapJoy();
					break;
				
				case 3:
					Debug.Log("veltanix_rating");
					if(Constants.CanShowAds)
					{
						System.Action yes = delegate{
							GameManager.LogEvent("LevelClear", "Rate", "Try");
							// Stored only on Yes. This slot does not read the key, so the prompt
							// returns on later cycles.
							PlayerPrefs.SetInt(PlayerPrefsKeys.DoneRating.ToString(), 1);
							PlayerPrefs.Save();
						};
						
						GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.AskRatingTitle), string.Empty, StringsKeys.No, delegate{}, StringsKeys.Yes, yes, delegate{}));
						GameManager.LogEvent("LevelClear", "Rate", "Show");
					}
					break;
				
				case 4:
					Debug.Log("veltanix_twitter");
					if(Constants.CanShowAds)
					{
						bool IsFollowingOnTwitter = PlayerPrefs.GetInt(PlayerPrefsKeys.IsFollowingOnTwitter.ToString(), 0) == 1;
						IsFollowingOnTwitter = true;
						
						if(IsFollowingOnTwitter == false)
						{
							System.Action yes = delegate{
								GameManager.LogEvent("LevelClear", "Twitter", "Try");
								GameManager.FrozenTwitter.Follow();
							};
							
							string content = string.Format(Strings.Get(StringsKeys.FollowContent), Constants.FollowPrize);

							GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.FollowTitle), content, StringsKeys.No, delegate{}, StringsKeys.Yes, yes, delegate{}));
							GameManager.LogEvent("LevelClear", "Twitter", "Show");
						}
					}
					break;
				
				case 5:
					Debug.Log("veltanix_fb");
						if(Constants.CanShowAds)
						{
							// The prompt stops appearing after the player accepts once, because
							// Yes stores the flag read here.
							bool IsLikingQuaraLorStudios = PlayerPrefs.GetInt(PlayerPrefsKeys.IsLikingQuaraLorStudios.ToString(), 0) == 1;
							if(IsLikingQuaraLorStudios == false)
							{
								System.Action yes = delegate{
									GameManager.LogEvent("LevelClear", "Facebook", "Try");
									PlayerPrefs.SetInt(PlayerPrefsKeys.IsLikingQuaraLorStudios.ToString(), 1);
									PlayerPrefs.Save();
									// The like prize goes into TotalScore, so the XP bar animates
									// it on the next game-over.
									GameManager.Statistic.TotalScore += Constants.LikePrize;
									GameManager.FrozenFacebook.Like();
								};
								
								string content = string.Format(Strings.Get(StringsKeys.LikeContent), Constants.LikePrize);

								GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.LikeTitle), content, StringsKeys.No, delegate{}, StringsKeys.Yes, yes, delegate{}));
								GameManager.LogEvent("LevelClear", "Facebook", "Show");
							}
						}
						break;
						
				case 6:
					Debug.Log("veltanix_noads");
					if(Constants.CanShowAds)
					{
						System.Action yes = delegate{
							GameManager.LogEvent("LevelClear", "NoAds", "Try");
							GameManager.BuyNoAds();
						};
						// Purchase starts only on Yes. Showing the prompt is logged separately
						// from the attempt.
						GameManager.PopupScript.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.RemoveAdsTitle), Strings.Get(StringsKeys.RemoveAdsContent), StringsKeys.No, delegate{}, StringsKeys.Yes, yes, delegate{}));
						GameManager.LogEvent("LevelClear", "NoAds", "Show");
					}
					break;
			}
		}
	}
	
	private void CallChartBoost()
	{
		if(Constants.CanShowAds)
		{
		}
	}
	
	private void CallTapJoy()
	{
		if(Constants.CanShowAds)
		{
		}
	}
	
	void MenuEvent()
	{
		// Ignored until the XP animation completes. The loading panel runs GoTo when it is
		// enabled, which loads the Menu scene.
		if(CanContinue)
		{
			GameManager.FX_Button.Play();
			GameManager.InGame = false;
			GameManager.IsPlaying = false;
			GameManager.GoTo = delegate{ Application.LoadLevel("Menu"); };
			GameManager.PM_HUD.BringIn("Loading", UIPanelManager.MENU_DIRECTION.NONE);
		}
	}
	
	void RetryEvent()
	{
		// Returns to the gameplay panel in the same scene without loading a scene.
		if(CanContinue)
		{
			GameManager.FX_Button.Play();
			GameManager.InGame = true;
			GameManager.PM_HUD.BringIn("GamePlay", UIPanelManager.MENU_DIRECTION.NONE);
		}
	}
	
	void SoundEvent()
	{
		GameManager.FX_Button.Play();
		// Saves the mute flag from the toggle's new state, then reads it back to set the volume. A
		// state other than on or off leaves the previously saved setting in effect.
		if(SoundButton.StateName == "on")
		{
			PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), 0);
			PlayerPrefs.Save();
		}
		else if(SoundButton.StateName == "off")
		{
			PlayerPrefs.SetInt(PlayerPrefsKeys.IsMute.ToString(), 1);
			PlayerPrefs.Save();
		}
		
		bool IsMute = PlayerPrefs.GetInt(PlayerPrefsKeys.IsMute.ToString(), 0) == 1;
		AudioListener.volume = (IsMute == true) ? 0 : 1;
	}
}
