/*
 * Fetches the four leaderboards for the rankings screen. GetRankings starts a coroutine that sends
 * the player's saved statistics as a query string and waits for the download; on success Read
 * empties the four lists and refills them from the answer. The callback runs after every request,
 * whether it succeeded or failed. CountryItem and UserItem hold one parsed row each.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CountryItem
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int Score { get; set; }
}

public class UserItem
{
    public bool IsPlayer { get; set; }
    public string Name { get; set; }
    public int Score { get; set; }
    public int Country { get; set; }
}

/// <summary>
/// The leaderboards. Each request sends the player to the ranking server at _url, which answers
/// the four lists, best first, a tab-separated line each: the list's name, then a country and its
/// score, or a player's id, name, score and country.
/// </summary>
public class Ranking : MonoBehaviour
{
    /// <summary>
    /// Base address; the query is appended after a '?'.
    /// </summary>
    public string _url;

    public Ranking()
    {
        RecordCountry = new List<CountryItem>();
        TotalCountry = new List<CountryItem>();
        RecordUser = new List<UserItem>();
        TotalUser = new List<UserItem>();
    }

    public List<CountryItem> RecordCountry { get; private set; }
    public List<CountryItem> TotalCountry { get; private set; }
    public List<UserItem> RecordUser { get; private set; }
    public List<UserItem> TotalUser { get; private set; }

    public void GetRankings(Action callback)
    {
        StartCoroutine(Request(callback));
    }

    /// <summary>On an error the lists stay as they were.</summary>
    private IEnumerator Request(Action callback)
    {
        Statistic statistic = GameManager.Statistic;
        // Only the name is escaped, so that spaces or '&' in it cannot split the query.
        WWW www = new WWW(string.Format("{0}?id={1}&name={2}&country={3}&best={4}&total={5}", _url, statistic.PlayerId,
                                        Uri.EscapeDataString(statistic.Name), statistic.Country, statistic.BestScore, statistic.TotalScore));
        yield return www;

        if (www.error != null)
        {
            Debug.Log("Ranking: " + www.error);
        }
        else
        {
            Read(www.text, statistic.PlayerId);
        }
        // Runs on both success and failure, so the caller always learns that the request has
        // ended.
        callback();
    }

    private void Read(string answer, string playerId)
    {
        RecordCountry.Clear();
        TotalCountry.Clear();
        RecordUser.Clear();
        TotalUser.Clear();
        // RemoveEmptyEntries drops the empty piece after a trailing newline.
        foreach (string line in answer.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] fields = line.Split('\t');
            // A line with exactly three fields is a country row. For example,
            // "RecordCountry\t1001\t500" adds Id 1001, the localized name for key 1001, and Score
            // 500 to RecordCountry. Any other list name goes to TotalCountry.
            if (fields.Length == 3)
            {
                int id = int.Parse(fields[1]);
                CountryItem country = new CountryItem { Id = id, Name = Strings.Get((StringsKeys)id), Score = int.Parse(fields[2]) };
                (fields[0] == "RecordCountry" ? RecordCountry : TotalCountry).Add(country);
            }
            else
            {
                // Marks the player's own row by matching the id sent in the request.
                UserItem user = new UserItem { IsPlayer = fields[1] == playerId, Name = fields[2], Score = int.Parse(fields[3]), Country = int.Parse(fields[4]) };
                (fields[0] == "RecordUser" ? RecordUser : TotalUser).Add(user);
            }
        }
    }
}
