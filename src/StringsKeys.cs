/*
 * Defines named integer keys for UI text, grouped by screen or dialog, with most numbers set
 * explicitly so each key keeps its value when members are added or reordered.
 */
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// C# accepts two members with the same number, so nothing here stops a new key from reusing an
/// existing value; check the numbers before adding one.
/// </summary>
public enum StringsKeys
{
	// Main Menu
    PlayButton = 0,
	StoreButton = 1,
	MoreGamesButton = 2,
	BackButton = 3,

	// Currency
	CurrencyDisplayName = 8,

	// Tapjoy Prize
	TapjoyPrizeTitle = 9,
	TapjoyPrizeContent = 10,

	// Common
	Ok = 11,
	Yes = 12,
	No = 13,
	Free = 14,

	// Menu and Credits
	MenuButton = 15,
	CreditsButton = 16,
	RemoveAdsButton = 17,

	// Deluxe Offer
	OfferDeluxeTitle = 18,
	OfferDeluxeContent = 19,

	// Rating
	AskRatingTitle = 20,
	AskRatingContent = 21,

	MessageSentTitle = 22,
    MessageSentContent = 23,

	// Promotion Items
	YouReceivedPointsTitle = 24,
    YouReceivedPointsContent = 25,

	YouAreAlredyFollowingTitle = 26,
    YouAreAlreadyFollowingContent = 27,

	FollowTitle = 28,
    FollowContent = 29,

    LikeTitle = 30,
    LikeContent = 31,

	// Hud and Game Over
    Loading = 36,
	NextButton = 39,
	RetryButton = 40,
	ResumeButton = 41,

	CreditsTitle = 42,
    CreditsContent = 43,
	
	// Hud
	CurrentWord = 50,
	RecordWord = 51,
	
	PurchaseFailedTitle = 52,
	PurchaseFailedContent = 53,
	
	VisitFBPage = 56,
    
    PurchaseSuccessTitle = 57,
    PurchaseSuccessContent = 58,
    
    ConfirmCountryTitle = 59,
    ConfirmCountryContent = 60,
    
	AlertHighScoreTitle = 61,
	AlertHighScoreContent = 62,
	
	Facebook = 63,
	Twitter = 64,
	
	NewHighScoreTitle = 65,
	NewHighScoreContent = 66,
	
	FacebookMessage = 67,
	TwitterMessage = 68,
	
	NameLabel = 69,
	CountryLabel = 70,
	BestLabel = 71,
	TotalLabel = 72,
	ScoreLabel = 73,
	
	/// <summary>
	/// Nice01 to Nice07 run consecutively from 74 to 80, so their order matches their numbers.
	/// </summary>
	Nice01 = 74,
	Nice02 = 75,
	Nice03 = 76,
	Nice04 = 77,
	Nice05 = 78,
	Nice06 = 79,
	Nice07 = 80,
	
	PickNameTitle = 90,
	
	InvalidNickNameTitle = 91,
	InvalidNickNameContent = 92,
	
	RankingButton = 93,
	HighScoreCountryButton = 94,
	TotalCountryButton = 95,
	HighScorePlayerButton = 96,
	TotalPlayerButton = 97,
	
	RemoveAdsTitle = 98,
	RemoveAdsContent = 99,
	
	AskRatingContent2 = 100,
	
	// Tutorial
	TutorialAlertTitle,
	TutorialAlertContent,
	Tutorial01,
	Tutorial02,
	Tutorial03,
	Tutorial04,
	Tutorial05,
	Tutorial06,
	Tutorial07,
	TutorialEndTitle,
	TutorialEndContent,
	Skip,

	/// <summary>
	/// Country keys run 1001 to 1057 in alphabetical order except China, which takes 1057. Starting
	/// at 1001 keeps them clear of the 112 where the tutorial run ends.
	/// </summary>
	Argentina = 1001,		Australia = 1002,		Austria = 1003,		Belgium = 1004,		Brazil = 1005,
	Bulgaria = 1006,		Cameroon = 1007,		Canada = 1008,		Cyprus = 1009,		CzechRepublic = 1010,
	Denmark = 1011,			Estonia = 1012,			Finland = 1013,		France = 1014,		Germany = 1015,
	Ghana = 1016,			Greece = 1017,			HongKong = 1018,	Hungary = 1019,		Iceland = 1020,
	India = 1021,			Ireland = 1022,			Israel = 1023,		Italy = 1024,		IvoryCoast = 1025,
	Japan = 1026,			Kenya = 1027,			Latvia = 1028,		Lithuania = 1029,	Luxembourg = 1030,
	Malta = 1031,			Mexico = 1032,			Netherlands = 1033,	NewZealand = 1034,	Nicaragua = 1035,
	Norway = 1036,			Philippines = 1037,		Poland = 1038,		Portugal = 1039,	Romania = 1040,
	Russia = 1041,			Senegal = 1042,			Singapore = 1043,	Slovakia = 1044,	Slovenia = 1045,
	SouthAfrica = 1046,		SouthKorea = 1047,		Spain = 1048,		Sweden = 1049,		Switzerland = 1050,
	Taiwan = 1051,			Thailand = 1052,		Turkey = 1053,		Ukraine = 1054,		UnitedKingdom = 1055,
	UnitedStates = 1056,	China = 1057
}
