using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The start, run as a player runs it, with a prefs file of its own.</summary>
public sealed class Game : IDisposable
{
    public const string Player = "Name=ZICO\nCountry=1005\nDoneTutorial=1\n";

    private readonly Process _process;
    private readonly string _prefs = Path.GetTempFileName();

    public Game(string prefs)
    {
        File.WriteAllText(_prefs, prefs);
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        foreach (string arg in new[] { typeof(Program).Assembly.Location, "--prefs", _prefs })
        {
            start.ArgumentList.Add(arg);
        }
        _process = Process.Start(start);
        RankingServer = _process.StandardOutput.ReadLine().Split(' ').Last();
    }

    public string RankingServer { get; private set; }

    /// <summary>The saved settings, once the commands sent so far have run.</summary>
    public string Prefs
    {
        get
        {
            Show();
            return File.ReadAllText(_prefs);
        }
    }

    public void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            _process.StandardInput.WriteLine(command);
        }
    }

    /// <summary>All printed since the last Show, then what `show` prints; a script's exception fails the test.</summary>
    public string Show()
    {
        Do("show");
        StringBuilder text = new StringBuilder();
        string line;
        while (!string.IsNullOrEmpty(line = _process.StandardOutput.ReadLine()))
        {
            text.AppendLine(line);
        }
        Assert.DoesNotContain("Exception", text.ToString());
        return text.ToString();
    }

    /// <summary>Ends the input and returns what the game printed until it closed.</summary>
    public string End()
    {
        _process.StandardInput.Close();
        string rest = _process.StandardOutput.ReadToEnd();
        _process.WaitForExit();
        return rest;
    }

    public int[] Ball()
    {
        return Show().Split('\n').Single(l => l.StartsWith("ball ")).Split(' ').Skip(1).Select(int.Parse).ToArray();
    }

    /// <summary>A tap just under the ball, or beside it by dx pixels.</summary>
    public void Kick(int dx = 0)
    {
        int[] ball = Ball();
        Do("tap " + (ball[0] + dx) + " " + (ball[1] - 20));
    }

    /// <summary>Plays a round from its start button, kicks a little apart keeping the ball up, until the floor ends it; returns all shown.</summary>
    public string Round(int kicks, string start = "press btn_Play")
    {
        Do(start, "wait 1.5");
        for (int i = 0; i < kicks; i++)
        {
            Kick();
            Do("wait 0.6");
        }
        string shown = string.Empty;
        while (!shown.Contains("panel PM_HUD: GameOver"))
        {
            Do("wait 0.25");
            shown += Show();
        }
        return shown;
    }

    public void Dispose()
    {
        if (!_process.HasExited)
        {
            _process.Kill();
        }
        File.Delete(_prefs);
    }
}
