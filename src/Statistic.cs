/*
 * Each property reads PlayerPrefs afresh on every get, using a default when the key is absent.
 * Each set writes and saves at once. Level is made once in the constructor and keeps the last XP
 * in the same store, so all the player's progress lives in one prefs file.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's saved stats, read from and written to PlayerPrefs under the PlayerPrefsKeys names.
/// </summary>
public class Statistic
{
    public Statistic()
    {
        Level = new Level();
    }

    public Level Level { get; private set; }

    public string Name
    {
        get { return PlayerPrefs.GetString(PlayerPrefsKeys.Name.ToString(), string.Empty); }
        set { SetString(PlayerPrefsKeys.Name, value); }
    }

    /// <summary>A country's StringsKeys value; 0 means none was chosen.</summary>
    public int Country
    {
        get { return GetInt(PlayerPrefsKeys.Country, 0); }
        set { SetInt(PlayerPrefsKeys.Country, value); }
    }

    public string CountryName
    {
        get { return Strings.Get((StringsKeys)Country); }
    }

    /// <summary>Setting a lower value keeps the higher one.</summary>
    public int BestScore
    {
        get { return GetInt(PlayerPrefsKeys.BestScore, 0); }
        // The stored best is read before writing, so a best of 500 set to 300 stays 500.
        set { SetInt(PlayerPrefsKeys.BestScore, Math.Max(value, BestScore)); }
    }

    public int TotalScore
    {
        get { return GetInt(PlayerPrefsKeys.TotalScore, 0); }
        set { SetInt(PlayerPrefsKeys.TotalScore, value); }
    }

    public int PlayedTimes
    {
        get { return GetInt(PlayerPrefsKeys.PlayedTimes, 0); }
        set { SetInt(PlayerPrefsKeys.PlayedTimes, value); }
    }

    public SocialNetworkType SocialNetworkType
    {
        // Returns NotSet until a type has been saved.
        get { return (SocialNetworkType)GetInt(PlayerPrefsKeys.SocialNetworkType, (int)SocialNetworkType.NotSet); }
        set { SetInt(PlayerPrefsKeys.SocialNetworkType, (int)value); }
    }

    /// <summary>Names the player to the ranking server; made on first use and kept.</summary>
    public string PlayerId
    {
        get
        {
            // An empty stored value counts as missing. The "N" format gives 32 hex digits with no
            // dashes, and the value is read back from the store so both branches return what was
            // saved.
            if (PlayerPrefs.GetString(PlayerPrefsKeys.PlayerId.ToString(), string.Empty) == string.Empty)
            {
                SetString(PlayerPrefsKeys.PlayerId, Guid.NewGuid().ToString("N"));
            }
            return PlayerPrefs.GetString(PlayerPrefsKeys.PlayerId.ToString(), string.Empty);
        }
    }

    /// <summary>
    /// The prefs key is the enum member's name, so renaming a PlayerPrefsKeys member loses its
    /// saved value.
    /// </summary>
    private static int GetInt(PlayerPrefsKeys key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key.ToString(), defaultValue);
    }

    private static void SetInt(PlayerPrefsKeys key, int value)
    {
        PlayerPrefs.SetInt(key.ToString(), value);
        // Saving on every write keeps a value even if the program ends before any later save.
        PlayerPrefs.Save();
    }

    private static void SetString(PlayerPrefsKeys key, string value)
    {
        PlayerPrefs.SetString(key.ToString(), value);
        PlayerPrefs.Save();
    }
}
