/*
 * Holds build-wide constants: the product variant, store and social identifiers, prize amounts,
 * and switches for ads, debug and low-performance mode.
 */
using UnityEngine;

/// <summary>
/// Lists the variants a build can be; Product below selects Deluxe.
/// </summary>
public enum ProductType
{
	KickUps,
	Deluxe,
	Pro,
	RegularPro,
	Basic,
	TestPro
}

/// <summary>
/// Class that has the constants for the app
/// </summary>
public static class Constants 
{
	#region IAP
	/// <summary>
	/// Declared as a const so it can be a case label in GameManager.IAPSucceeded.
	/// </summary>
	public const string NoAds = "noads";
	#endregion
	
	#region Web URLs
	public static readonly string Url = "http://www.gamestudio.example";
	public static readonly string AnalyticsTrackingCode = "UA-XXXXXXXX-X";
	public const string DeluxeUrl = "http://www.gamestudio.example/robotdir.html";
	
	public static readonly string DisplayName = "Soccer Kick Ups";
	public static readonly string ImageUrl = "http://www.gamestudio.example/images/icon_kickups.png";
	public static readonly string FacebookAppId = "YOUR_FACEBOOK_APP_ID";
	public static readonly string TwitterConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
	public static readonly string TwitterConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
	public static readonly string TwitterURL = "https://twitter.com/example_studio";
	public static readonly string FacebookURL = "https://www.facebook.com/ExampleStudio";
	
	public static readonly string ProjectName = "kickupsdeluxe";
	/// <summary>
	/// Built at static initialisation by adding a prefix to ProjectName, so changing ProjectName
	/// changes the bundle identifier too.
	/// </summary>
	public static readonly string BundleIdentifier = string.Concat("com.gamestudio.", ProjectName);
	#endregion
	
	#region Ads
	public static string ChartBoostAppID { get { return string.Empty; } }
	public static string ChartBoostAppSignature { get { return string.Empty; } }
	
	public static string TapjoyAppID { get { return string.Empty; } }
	public static string TapjoyAppSecret { get { return string.Empty; } }
	#endregion
	
	/// <summary>
	/// Builds an item id from the enum member name, e.g. ItemType.NoAds gives "item.NoAds".
	/// </summary>
	public static string VirtualItemId(ItemType itemType)
	{
		return "item." + itemType.ToString();
	}
	
	/// <summary>
	/// Always returns false.
	/// </summary>
	public static bool CanShowAds { get { return false; } }
	
	#region Performance
	/// <summary>
	/// Screen.width is in pixels, so any display 320 pixels wide or narrower counts as low
	/// performance.
	/// </summary>
	public static bool IsLowPerformance { get { return Screen.width <= 320; } }
	#endregion
	public const bool IsDebug = false;
	public const ProductType Product = ProductType.Deluxe;
	private const float DeluxeMultiplier = 2;
	public const int FollowPrize = 5000;
	public const int LikePrize = 5000;
	/// <summary>
	/// Added to Statistic.TotalScore after a Facebook post completes.
	/// </summary>
	public const int MessageSentPrize = 500;
}
