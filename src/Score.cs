/*
 * Keeps a round's points and the charge bar. Each hit adds points scaled by the player's level,
 * and stars move the charge bar. When a tutorial is running, each change is also passed on as a
 * tutorial step. BallHit and WallHit hold the size of the last award, not a count, and Reset
 * clears all of it.
 */
using System;

/// <summary>
/// The round's points and the charge bar. Stars fill the bar by 250 up to 1000, which starts
/// charge mode; each kick in charge mode drains 100, and an empty bar ends it.
/// </summary>
public class Score
{
    public int Points { get; private set; }
    public int BallHit { get; private set; }
    public int WallHit { get; private set; }
    public int ChargeValue { get; private set; }
    public bool IsChargeMode { get; private set; }

    public int LevelMultiplier
    {
        get { return GameManager.Statistic.Level.CurrentLevel; }
    }

    public void AddBallHit()
    {
        // At level 3, a kick scores 30 and a wall hit scores 150.
        BallHit = 10 * LevelMultiplier;
        Points += BallHit;
        if (IsChargeMode)
        {
            // Ten kicks drain a full bar of 1000 to zero, which leaves charge mode.
            ChargeValue -= 100;
            if (ChargeValue <= 0)
            {
                ResetCharge();
                InTutorial(tutorial => tutorial.EndBonus());
            }
        }
        InTutorial(tutorial => tutorial.TapBall());
    }

    public void AddWallHit()
    {
        WallHit = 50 * LevelMultiplier;
        Points += WallHit;
        InTutorial(tutorial => tutorial.HitWall());
    }

    public void AddStar()
    {
        GameManager.FX_Star.PlayFX();
        // Stars add nothing while charge mode is on, so the bar only drains then.
        if (!IsChargeMode)
        {
            ChargeValue += 250;
        }
        InTutorial(tutorial => tutorial.HitStar());
        // This is tested after adding, so the fourth star from zero reaches 1000 and starts charge
        // mode in the same call.
        if (!IsChargeMode && ChargeValue >= 1000)
        {
            IsChargeMode = true;
            GameManager.FX_Whistle.PlayFX();
            InTutorial(tutorial => tutorial.StartBonus());
        }
    }

    public void ResetCharge()
    {
        ChargeValue = 0;
        IsChargeMode = false;
    }

    public void Reset()
    {
        Points = 0;
        BallHit = 0;
        WallHit = 0;
        ResetCharge();
    }

    private static void InTutorial(Action<Tutorial> step)
    {
        // Steps run only when a tutorial is on and its manager exists, so outside the tutorial
        // every step is skipped.
        if (GameManager.InTutorial && GameManager.TutorialManager != null)
        {
            step(GameManager.TutorialManager);
        }
    }
}
