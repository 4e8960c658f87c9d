/*
 * Keeps lifetime and per-bike records in PlayerPrefs as comma-separated key#value strings, such as
 * "tSpeed#182.5,tDist#400". Start parses the "overview" string and the current bike's record into
 * two dictionaries. On the first frame where the race result is not EVALUATION and the player's
 * state is WINLINE, each dictionary is updated from the finished race and then written back. Every
 * key an update or writer reads must already be in the stored string, or the dictionary lookup
 * throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class GameStats : MonoBehaviour
{
    private bool register;
    private string bikeStat;

    /// <summary>
    /// Holds tSpeed, tBikes, tDist, tCash, fHalf, fQuad, fOct, tRaces and tVict; tBikes and tCash
    /// are written back unchanged here.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, float> overviewstat = new System.Collections.Generic.Dictionary<string, float>();
    /// <summary>
    /// Holds tLevel, tSpeed, fHalf, fQuad, fOct, tDist and tVict for the bike named by the currBike
    /// preference.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, float> bikestat = new System.Collections.Generic.Dictionary<string, float>();

    private void bikestatupdate()
    {
        // The int level is stored as a float and replaces the saved one.
        this.bikestat["tLevel"] = JohnPlayer.johnPlayer.jp._bikeLevel;
        if (this.bikestat["tSpeed"] < JohnPlayer.johnPlayer._maxSpeed)
        {
            this.bikestat["tSpeed"] = JohnPlayer.johnPlayer._maxSpeed;
        }
        // Only the field for the track just raced changes, and only when the new _timer is larger
        // than the stored value.
        switch (IGameManager.igameManager._tracks)
        {
            case IGameManager.TRACKS.HALFMILE:
                if (this.bikestat["fHalf"] < JohnPlayer.johnPlayer._timer)
                {
                    this.bikestat["fHalf"] = JohnPlayer.johnPlayer._timer;
                }
                break;

            case IGameManager.TRACKS.QUADMILE:
                if (this.bikestat["fQuad"] < JohnPlayer.johnPlayer._timer)
                {
                    this.bikestat["fQuad"] = JohnPlayer.johnPlayer._timer;
                }
                break;

            case IGameManager.TRACKS.MILE:
                if (this.bikestat["fOct"] < JohnPlayer.johnPlayer._timer)
                {
                    this.bikestat["fOct"] = JohnPlayer.johnPlayer._timer;
                }
                break;
        }
        // Adds this race's length, so 400 stored plus an 800 track gives 1200.
        this.bikestat["tDist"] += IGameManager.igameManager._trackLength;
        if (IGameManager.igameManager._raceResult == IGameManager.RACERESULT.WIN)
        {
            this.bikestat["tVict"]++;
        }
    }

    private void bikestatswriter()
    {
        // Floats are written with a decimal point, as the readers parse them, whatever the
        // device's culture.
        string str = string.Format(CultureInfo.InvariantCulture, "tLevel#{0},tSpeed#{1},fHalf#{2},fQuad#{3},fOct#{4},tDist#{5},tVict#{6}", this.bikestat["tLevel"], this.bikestat["tSpeed"], this.bikestat["fHalf"], this.bikestat["fQuad"], this.bikestat["fOct"], this.bikestat["tDist"], this.bikestat["tVict"]);
        // Same key that bikestatsreader read, so the record goes back to the bike whose stats were
        // loaded only if currBike has not changed since Start.
        string key = PlayerPrefs.GetString("currBike") + "Stats";
        PlayerPrefs.SetString(key, str);
        PlayerPrefs.Save();
        Debug.Log(str);
    }

    /// <summary>
    /// The per-bike record is keyed by the currBike preference plus "Stats" and must already exist,
    /// because an absent entry has no '#' part and pair[1] throws. Add throws on a repeated
    /// key, so this runs once per instance.
    /// </summary>
    private void bikestatsreader()
    {
        this.bikeStat = PlayerPrefs.GetString(PlayerPrefs.GetString("currBike") + "Stats");
        foreach (string entry in this.bikeStat.Split(new char[] { ',' }))
        {
            string[] pair = entry.Split(new char[] { '#' });
            this.bikestat.Add(pair[0], float.Parse(pair[1], CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// Same format as the bike record: every comma-separated entry needs a '#', so an empty or
    /// missing "overview" throws at pair[1], and a repeated key throws at Add.
    /// </summary>
    private void overviewreader()
    {
        string overview = PlayerPrefs.GetString("overview");
        foreach (string entry in overview.Split(new char[] { ',' }))
        {
            string[] pair = entry.Split(new char[] { '#' });
            this.overviewstat.Add(pair[0], float.Parse(pair[1], CultureInfo.InvariantCulture));
        }
    }

    private void overviewupdate()
    {
        if (this.overviewstat["tSpeed"] < JohnPlayer.johnPlayer._maxSpeed)
        {
            this.overviewstat["tSpeed"] = JohnPlayer.johnPlayer._maxSpeed;
        }
        this.overviewstat["tDist"] += IGameManager.igameManager._trackLength;
        switch (IGameManager.igameManager._tracks)
        {
            case IGameManager.TRACKS.HALFMILE:
                if (this.overviewstat["fHalf"] < JohnPlayer.johnPlayer._timer)
                {
                    this.overviewstat["fHalf"] = JohnPlayer.johnPlayer._timer;
                }
                break;

            case IGameManager.TRACKS.QUADMILE:
                if (this.overviewstat["fQuad"] < JohnPlayer.johnPlayer._timer)
                {
                    this.overviewstat["fQuad"] = JohnPlayer.johnPlayer._timer;
                }
                break;

            case IGameManager.TRACKS.MILE:
                if (this.overviewstat["fOct"] < JohnPlayer.johnPlayer._timer)
                {
                    this.overviewstat["fOct"] = JohnPlayer.johnPlayer._timer;
                }
                break;
        }
        if (IGameManager.igameManager._raceResult != IGameManager.RACERESULT.EVALUATION)
        {
            // tRaces counts every finished race, tVict only wins.
            this.overviewstat["tRaces"]++;
        }
        if (IGameManager.igameManager._raceResult == IGameManager.RACERESULT.WIN)
        {
            this.overviewstat["tVict"]++;
        }
    }

    private void overviewwriter()
    {
        string str = string.Format(CultureInfo.InvariantCulture, "tSpeed#{0},tBikes#{1},tDist#{2},tCash#{3},fHalf#{4},fQuad#{5},fOct#{6},tRaces#{7},tVict#{8}", this.overviewstat["tSpeed"], this.overviewstat["tBikes"], this.overviewstat["tDist"], this.overviewstat["tCash"], this.overviewstat["fHalf"], this.overviewstat["fQuad"], this.overviewstat["fOct"], this.overviewstat["tRaces"], this.overviewstat["tVict"]);
        PlayerPrefs.SetString("overview", str);
        PlayerPrefs.Save();
        Debug.Log(str);
    }

    /// <summary>
    /// Both readers use Add, so they must run once per instance and before any update.
    /// </summary>
    private void Start()
    {
        this.overviewreader();
        this.bikestatsreader();
        this.register = false;
    }

    private void Update()
    {
        // register is never reset here, so an instance records a single race.
        if ((IGameManager.igameManager._raceResult != IGameManager.RACERESULT.EVALUATION) && ((JohnPlayer.johnPlayer._gameState == JohnPlayer.GAMESTATES.WINLINE) && !this.register))
        {
            this.overviewupdate();
            this.overviewwriter();
            this.bikestatupdate();
            this.bikestatswriter();
            this.register = true;
        }
    }
}
