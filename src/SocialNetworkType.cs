/// <summary>
/// Enumerates social network choices; NotSet, -1, is distinct from None, 0.
/// </summary>
public enum SocialNetworkType
{
    NotSet = -1,
    None = 0,
    Twitter = 1,
    Facebook = 2,
}
