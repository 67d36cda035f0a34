/// <summary>
/// Enumerates keys for stored settings, player statistics and progress flags.
/// </summary>
public enum PlayerPrefsKeys
{
    IsMute,
    DoneRating,
    IsFollowingOnTwitter,
    IsLikingQuaraLorStudios,
    PlayerId,
    BestScore,
    TotalScore,
    Name,
    Country,
    PlayedTimes,
    LastXP,
    SocialNetworkType,
    DoneTutorial
}
