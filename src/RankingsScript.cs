/*
 * Runs the rankings panel. Start resolves the player-info labels and four radio buttons. Each
 * enable after the first moves the panel into view and fills the labels with the player's best
 * score, country, name and total. Rankings are requested only on the first such enable after
 * Start, with RankingsCallback as the callback. The callback empties the List scroll list and
 * refills it from whichever radio button is set: country high scores, country totals, player high
 * scores or player totals. It highlights that button's label in white and the others in black, and
 * logs a matching page view. Escape returns to the Main panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankingsScript : MonoBehaviour
{
    public GameObject _rankingItemPrefab;

    private SpriteText _best;
    private SpriteText _country;
    private SpriteText _name;
    private SpriteText _total;

    private UIRadioBtn _recordsCountry;
    private UIRadioBtn _recordsPlayer;
    private UIRadioBtn _totalCountry;
    private UIRadioBtn _totalPlayer;
    /// <summary>
    /// Set by Start and cleared on the first fetch, so rankings are fetched once per Start rather
    /// than on every enable.
    /// </summary>
    private bool _started = false;

    private bool _isFirstEnable = true;
    
    private void Start()
    {
        _best = transform.parent.FindChild("lbl_Best").GetComponent<SpriteText>();
        _country = transform.parent.FindChild("lbl_Country").GetComponent<SpriteText>();
        _name = transform.parent.FindChild("lbl_Name").GetComponent<SpriteText>();
        _total = transform.parent.FindChild("lbl_Total").GetComponent<SpriteText>();

        _recordsCountry = transform.parent.FindChild("ps_MenuPanel").FindChild("rb_RecordsCountry").GetComponent<UIRadioBtn>();
        _recordsPlayer = transform.parent.FindChild("ps_MenuPanel").FindChild("rb_RecordsPlayer").GetComponent<UIRadioBtn>();
        _totalCountry = transform.parent.FindChild("ps_MenuPanel").FindChild("rb_TotalCountry").GetComponent<UIRadioBtn>();
        _totalPlayer = transform.parent.FindChild("ps_MenuPanel").FindChild("rb_TotalPlayer").GetComponent<UIRadioBtn>();

        _started = true;
    }

    private void OnEnable()
    {
        // Unity calls OnEnable before Start, so the first call returns before the labels resolved
        // in Start would be used.
        if (_isFirstEnable)
        {
            _isFirstEnable = false;
            return;
        }

        transform.parent.position = Vector3.zero;

        // Each label shows its localized caption with the value on a second line.
        _best.Text = Strings.Get(StringsKeys.BestLabel) + "\n" + GameManager.Statistic.BestScore;
        _country.Text = Strings.Get(StringsKeys.CountryLabel) + "\n" + GameManager.Statistic.CountryName;
        _name.Text = Strings.Get(StringsKeys.NameLabel) + "\n" + GameManager.Statistic.Name;
        _total.Text = Strings.Get(StringsKeys.TotalLabel) + "\n" + GameManager.Statistic.TotalScore;

        if (_started)
        {
            _started = false;
            // GetRankings receives RankingsCallback, which rebuilds the list from the Ranking
            // data.
            GameManager.Ranking.GetRankings(RankingsCallback);
        }
    }

    private void OnDisable()
    {
        transform.parent.position = new Vector3(100, 0, 0);
    }

    private void Update()
    {
        // Escape is also the key Unity reports for the Android back button.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BackEvent();
        }
    }
    
    private void BackEvent()
    {
		GameManager.FX_Button.Play();

        GameManager.PM_Menus.BringIn("Main", UIPanelManager.MENU_DIRECTION.FROM_BELOW);
    }

    private void RankingsCallback()
    {
		GameManager.FX_Button.Play();

        UIScrollList list = transform.parent.FindChild("List").GetComponent<UIScrollList>();
        // Clears the earlier entries so a refresh does not append to the old list.
        while (list.Count > 0)
        {
            list.RemoveItem(0, true);
        }

        // The radio buttons are checked in a fixed order, and only the first one that is set fills
        // the list; if none is set, the list stays empty.
        if (_recordsCountry.Value)
        {
            GameManager.LogPageView("RankingHighScoreCountry");

            _recordsCountry.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.white;
            _totalCountry.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;
            _recordsPlayer.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;
            _totalPlayer.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;

            int position = 1;
            foreach (CountryItem country in GameManager.Ranking.RecordCountry)
            {
                // Only countries above 1000 points are listed, and skipped ones take no rank:
                // scores of 5000, 800 and 2000, in that order, give ranks 1 and 2.
                if (country.Score > 1000)
                {
                    UIListItem entry = ((GameObject)Instantiate(_rankingItemPrefab)).GetComponent<UIListItem>();
                    RankingItem script = entry.transform.FindChild("Script").GetComponent<RankingItem>();
                    // Country rows pass the country id where player rows pass the IsPlayer flag
                    // and the player's country.
                    script.ResetUser(position, country.Id, country.Name, country.Score);
                    list.AddItem(entry.gameObject);
                    position++;
                }
            }
        }
        else if (_totalCountry.Value)
        {
            GameManager.LogPageView("RankingTotalCountry");

            _recordsCountry.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;
            _totalCountry.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.white;
            _recordsPlayer.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;
            _totalPlayer.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;

            int position = 1;
            // Uses the same threshold and ranking as the records branch, but over TotalCountry.
            foreach (CountryItem country in GameManager.Ranking.TotalCountry)
            {
                if (country.Score > 1000)
                {
                    UIListItem entry = ((GameObject)Instantiate(_rankingItemPrefab)).GetComponent<UIListItem>();
                    RankingItem script = entry.transform.FindChild("Script").GetComponent<RankingItem>();
                    script.ResetUser(position, country.Id, country.Name, country.Score);
                    list.AddItem(entry.gameObject);
                    position++;
                }
            }
        }
        else if (_recordsPlayer.Value)
        {
            GameManager.LogPageView("RankingHighScorePlayer");

            _recordsCountry.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;
            _totalCountry.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;
            _recordsPlayer.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.white;
            _totalPlayer.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;

            int position = 1;
            // Player lists have no score threshold, so every entry is ranked in order.
            foreach (UserItem player in GameManager.Ranking.RecordUser)
            {
                UIListItem entry = ((GameObject)Instantiate(_rankingItemPrefab)).GetComponent<UIListItem>();
                RankingItem script = entry.transform.FindChild("Script").GetComponent<RankingItem>();
                script.ResetUser(position, player.IsPlayer, player.Name, player.Score, player.Country);
                list.AddItem(entry.gameObject);
                position++;
            }
        }
        else if(_totalPlayer.Value)
        {
            GameManager.LogPageView("RankingTotalPlayer");

            _recordsCountry.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;
            _totalCountry.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;
            _recordsPlayer.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.black;
            _totalPlayer.transform.FindChild("lbl").GetComponent<SpriteText>().Color = Color.white;

            int position = 1;
            // Same as the player-records branch, but over TotalUser.
            foreach (UserItem player in GameManager.Ranking.TotalUser)
            {
                UIListItem entry = ((GameObject)Instantiate(_rankingItemPrefab)).GetComponent<UIListItem>();
                RankingItem script = entry.transform.FindChild("Script").GetComponent<RankingItem>();
                script.ResetUser(position, player.IsPlayer, player.Name, player.Score, player.Country);
                list.AddItem(entry.gameObject);
                position++;
            }
        }
    }
}
