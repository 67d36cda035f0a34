using UnityEngine;

/// <summary>
/// Levels from the XP last shown on the game-over bar: level n starts at 1000·n·(n−1)/2 XP, so
/// levels 1, 2, 3 and 4 start at 0, 1000, 3000 and 6000.
/// </summary>
public class Level
{
    public int LastXP
    {
        get { return PlayerPrefs.GetInt(PlayerPrefsKeys.LastXP.ToString(), 0); }
    }

    public int CurrentLevel
    {
        get
        {
            int level = 1;
            while (Start(level + 1) <= LastXP)
            {
                level++;
            }
            return level;
        }
    }

    public int CurrentLevelXP
    {
        get { return Start(CurrentLevel); }
    }

    public int NextLevelXP
    {
        get { return Start(CurrentLevel + 1); }
    }

    public void RefreshLastXP(int xp)
    {
        PlayerPrefs.SetInt(PlayerPrefsKeys.LastXP.ToString(), xp);
        PlayerPrefs.Save();
    }

    private static int Start(int level)
    {
        return 1000 * level * (level - 1) / 2;
    }
}
