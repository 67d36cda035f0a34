/*
 * Runs the tutorial as a fixed chain of states, Start, Tap, Kick, Line, Wall, Star, Whistle, Bonus
 * and End. Each game-event method acts only in its matching state; it sets the next state and
 * calls NextState, which plays a star sound and updates the label, arrow or line for the new
 * state. Counters hold how many kicks, wall hits and star hits remain. The constructor sets
 * GameManager.InTutorial, and the skip or final popup clears it and records completion in
 * PlayerPrefs through DoneTutorial.
 */
using UnityEngine;

public class Tutorial {
    public enum TutorialState {
        Start,
        Tap,
        Kick,
        Line,
        Wall,
        Star,
        Whistle,
        Bonus,
        End
    }

    /// <summary>
    /// This is the distance between the arrow and the ball, passed to every Follow call.
    /// </summary>
    private const float _ballOffset = 0.8f;

    /// <summary>
    /// This stays null until first read, then caches the PlayerPrefs value for all instances.
    /// </summary>
    private static bool? _doneTutorial;

    private int _kicks;
    private int _walls;
    private int _stars;

    private SpriteText _tutorialLabel;
    /// <summary>
    /// The label is looked up by scene object name on first use and cached after that.
    /// </summary>
    private SpriteText TutorialLabel {
        get {
            if (_tutorialLabel == null) {
                _tutorialLabel = GameObject.Find ("lbl_Tutorial").GetComponent<SpriteText> ();
            }

            return _tutorialLabel;
        }
    }

    private Transform _tutorialLine;
    private Transform TutorialLine {
        get {
            if (_tutorialLine == null) {
                _tutorialLine = GameObject.Find ("TutorialLine").transform;
            }

            return _tutorialLine;
        }
    }

    public TutorialState State;

    /// <summary>
    /// A stored 1 means done. The setter writes only when given true, so assigning false changes
    /// neither the cache nor PlayerPrefs.
    /// </summary>
    public static bool DoneTutorial {
        get {
            if (!_doneTutorial.HasValue) {
                _doneTutorial = PlayerPrefs.GetInt (PlayerPrefsKeys.DoneTutorial.ToString (), 0) == 1;
            }

            return _doneTutorial.Value;
        }
        set {
            if (value) {
                PlayerPrefs.SetInt (PlayerPrefsKeys.DoneTutorial.ToString (), 1);
                PlayerPrefs.Save ();

                _doneTutorial = value;
            }
        }
    }

    public Tutorial () {
        GameManager.InTutorial = true;
        State = TutorialState.Start;
    }

    /// <summary>
    /// NextState does not advance State itself; each caller sets the new State first and then calls
    /// this to set up that step.
    /// </summary>
    public void NextState () {
        GameManager.FX_Star.PlayFX ();

        switch (State) {
        case TutorialState.Start:
            // Skip ends the tutorial at once: it clears the label, resets the score and marks the
            // tutorial done.
            System.Action skip = () => {
                TutorialLabel.Text = string.Empty;

                GameManager.Score.Reset ();
                GameManager.InTutorial = false;
                DoneTutorial = true;
            };
            System.Action ok = () => {
                // Ok moves to Tap and calls NextState again to set up that step.
                State = TutorialState.Tap;
                NextState ();
            };
            GameManager.PopupScript.EnqueueShow (new PopupItem (Strings.Get (StringsKeys.TutorialAlertTitle), Strings.Get (StringsKeys.TutorialAlertContent), StringsKeys.Skip, skip, StringsKeys.Ok, ok, () => {
            }));

            break;
        case TutorialState.Tap:
            GameManager.TutorialArrowWrapper.Follow (GameObject.Find ("Ball").transform, _ballOffset, -45f);
            TutorialLabel.Text = Strings.Get (StringsKeys.Tutorial01);

            break;
        case TutorialState.Kick:
            GameManager.TutorialArrowWrapper.Follow (GameObject.Find ("Ball").transform, _ballOffset, 90f);
            // Each TapBall call in Kick lowers this count, and at 0 the tutorial moves to Line.
            _kicks = 3;
            TutorialLabel.Text = string.Format (Strings.Get (StringsKeys.Tutorial02), _kicks);

            break;
        case TutorialState.Line:
            TutorialLabel.Text = Strings.Get (StringsKeys.Tutorial03);
            // The line is placed at one sixth of the screen height; HitLine moves it to x=200 to
            // hide it again.
            TutorialLine.transform.position = new Vector3 (0, GameManager.ScreenHeight / 6, 0);

            break;
        case TutorialState.Wall:
            GameManager.TutorialArrowWrapper.Follow (GameObject.Find ("Ball").transform, _ballOffset, 135f);
            // HitWall counts down from 6, turning the arrow to 45 degrees at 3 and moving to Star
            // at 0, so it goes 6, 5, 4, 3 (arrow turns), 2, 1, 0 (Star).
            _walls = 6;
            TutorialLabel.Text = string.Format (Strings.Get (StringsKeys.Tutorial04), _walls);

            break;
        case TutorialState.Star:
            // The arrow object is destroyed here, so the later steps show only the label.
            GameManager.TutorialArrowWrapper.Disable ();
            _stars = 3;
            TutorialLabel.Text = string.Format (Strings.Get (StringsKeys.Tutorial05), _stars);

            break;
        case TutorialState.Whistle:
            TutorialLabel.Text = Strings.Get (StringsKeys.Tutorial06);

            break;
        case TutorialState.Bonus:
            TutorialLabel.Text = Strings.Get (StringsKeys.Tutorial07);

            break;
        case TutorialState.End:
            TutorialLabel.Text = string.Empty;
            // The score earned during the tutorial is reset before the closing popup; pressing Ok
            // then ends tutorial mode and saves completion.
            GameManager.Score.Reset ();

            System.Action ok2 = () => {
                GameManager.InTutorial = false;
                DoneTutorial = true;
            };
            GameManager.PopupScript.EnqueueShow (new PopupItem (Strings.Get (StringsKeys.TutorialEndTitle), Strings.Get (StringsKeys.TutorialEndContent), StringsKeys.Ok, ok2, () => {
            }));

            break;
        }
    }

    /// <summary>
    /// In Tap, the first tap moves to Kick. In Kick, each tap lowers the count and updates the
    /// label. In any other state the call does nothing.
    /// </summary>
    public void TapBall () {
        switch (State) {
        case TutorialState.Tap:
            State = TutorialState.Kick;
            NextState ();

            break;
        case TutorialState.Kick:
            _kicks--;
            TutorialLabel.Text = string.Format (Strings.Get (StringsKeys.Tutorial02), _kicks);

            if (_kicks == 0) {
                State = TutorialState.Line;
                NextState ();
            }

            break;
        }
    }

    public void HitLine () {
        switch (State) {
        case TutorialState.Line:
            TutorialLine.transform.position = new Vector3 (200f, 0, 0);
            State = TutorialState.Wall;
            NextState ();

            break;
        }
    }

    public void HitWall () {
        switch (State) {
        case TutorialState.Wall:
            _walls--;
            TutorialLabel.Text = string.Format (Strings.Get (StringsKeys.Tutorial04), _walls);

            if (_walls == 3) {
                GameManager.TutorialArrowWrapper.Follow (GameObject.Find ("Ball").transform, _ballOffset, 45f);
            } else if (_walls == 0) {
                State = TutorialState.Star;
                NextState ();
            }

            break;
        }
    }

    public void HitStar () {
        switch (State) {
        case TutorialState.Star:
            _stars--;
            TutorialLabel.Text = string.Format (Strings.Get (StringsKeys.Tutorial05), _stars);

            if (_stars == 0) {
                State = TutorialState.Whistle;
                NextState ();
            }

            break;
        }
    }

    public void StartBonus () {
        switch (State) {
        case TutorialState.Whistle:
            State = TutorialState.Bonus;
            NextState ();

            break;
        }
    }

    public void EndBonus () {
        switch (State) {
        case TutorialState.Bonus:
            State = TutorialState.End;
            NextState ();

            break;
        }
    }
}
