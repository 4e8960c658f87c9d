/*
 * Runs the results screen. Start clones the player's and AI's bike models under two anchor
 * objects; each frame while play is RUNNING, update spins them, shows both racers' times and
 * speeds, and handles the continue and replay touches. The first frame whose race result is not
 * EVALUATION computes the prize once, shows it and stores it under "winPrize". Continue and replay
 * both save REPLAY and goTo to PlayerPrefs and then load the "loading" scene.
 */
using System;
using UnityEngine;

public class GameOverStat : MonoBehaviour
{
    public TextMesh win_loss;
    public TextMesh player_timer;
    public TextMesh player_top_speed;
    public TextMesh player_top_speed_100;
    public TextMesh AI_timer;
    public TextMesh AI_top_speed;
    public TextMesh AI_top_speed_100;
    public TextMesh win_prize;
    public TextMesh Bonus_prize;
    public TextMesh total;
    public GameObject continue_plane;
    public GameObject Replay_plane;
    public GameObject playerbike;
    public GameObject aibike;
    private GameObject bike1;
    private GameObject bike2;
    /// <summary>
    /// Index 0 is shown while nothing is touched and index 1 on a hit.
    /// </summary>
    public Texture2D[] continue_button = new Texture2D[2];
    public Texture2D[] Replay_button = new Texture2D[2];
    private bool _istouchdown;
    private bool prize_calculate;

    private void prize_calculations()
    {
        // Quick race uses a random prize by bike level, and other modes use the AI's
        // _winprize. A loss pays a fifth by integer division, so 750 becomes 150.
        int prize = IGameInfo.igameInfo._gamemode == IGameInfo.GAMEMODE.QUICK ? this.Quick_race_winprize() : (int) AiPlayer.aiPlayer._winprize;
        prize = (IGameManager.igameManager._raceResult == IGameManager.RACERESULT.WIN) ? prize : (prize / 5);
        // The bonus is 20 per second between the two times, paid on a loss too: 10.4 s against
        // 12.1 s gives 1.7 × 20 = 34, so a won 750 race totals 784.
        float bonus = Mathf.Abs(JohnPlayer.johnPlayer._timer - AiPlayer.aiPlayer._timer);
        bonus *= 20f;
        // bonus stays a float holding a whole number, so it prints with no decimals.
        bonus = Mathf.RoundToInt(bonus);
        int totalPrize = Mathf.RoundToInt(prize + bonus);
        this.win_loss.text = (IGameManager.igameManager._raceResult == IGameManager.RACERESULT.WIN) ? "YOU WIN" : "YOU LOSE";
        this.win_prize.text = "$ " + prize;
        this.Bonus_prize.text = "$ " + bonus;
        this.total.text = "$ " + totalPrize;
        PlayerPrefs.SetString("winPrize", string.Empty + totalPrize);
        PlayerPrefs.Save();
    }

    private bool Raycasting(int layer)
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // layer is a layer index, turned here into a one-bit mask. Hits beyond 5 units are
        // ignored.
        int layerMask = 1 << layer;
        // True when the ray hits any collider on that layer within range.
        return Physics.Raycast(ray, out hit, 5f, layerMask);
    }

    /// <summary>
    /// Rounds to two places with midpoints away from zero, so 123.456 becomes 123.46.
    /// </summary>
    private float roundto2(float v)
    {
        return (float) Math.Round(v, 2, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so level 1 gives 400 to 799; a level outside
    /// 1 to 5 leaves the prize at 1.
    /// </summary>
    private int Quick_race_winprize()
    {
        int prize = 1;
        switch (JohnPlayer.johnPlayer.jp._bikeLevel)
        {
            case 1:
                prize = UnityEngine.Random.Range(400, 800);
                break;

            case 2:
                prize = UnityEngine.Random.Range(600, 1000);
                break;

            case 3:
                prize = UnityEngine.Random.Range(700, 1200);
                break;

            case 4:
                prize = UnityEngine.Random.Range(800, 1200);
                break;

            case 5:
                prize = UnityEngine.Random.Range(900, 1200);
                break;
        }
        return prize;
    }

    private void Start()
    {
        // Each clone takes its anchor's position and scale, zero rotation, and the anchor as
        // parent.
        this.bike1 = UnityEngine.Object.Instantiate(JohnPlayer.johnPlayer._bike, this.playerbike.transform.position, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
        this.bike1.transform.localScale = this.playerbike.transform.localScale;
        this.bike1.transform.parent = this.playerbike.transform;
        this.bike2 = UnityEngine.Object.Instantiate(AiPlayer.aiPlayer._bike, this.aibike.transform.position, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
        this.bike2.transform.localScale = this.aibike.transform.localScale;
        this.bike2.transform.parent = this.aibike.transform;
    }

    private void update()
    {
        // Both clones spin about the up axis by an angle scaled by frame time, the AI's at 0.9 of
        // the player's rate.
        this.bike1.transform.RotateAround(Vector3.up, Time.deltaTime);
        this.bike2.transform.RotateAround(Vector3.up, Time.deltaTime * 0.9f);
        this.player_timer.text = string.Empty + JohnPlayer.johnPlayer._timer + " s";
        this.player_top_speed.text = string.Empty + this.roundto2(JohnPlayer.johnPlayer._maxSpeed) + " KMPH";
        this.player_top_speed_100.text = string.Empty + JohnPlayer.johnPlayer._timeToSpeed100 + " s";
        this.AI_timer.text = string.Empty + AiPlayer.aiPlayer._timer + " s";
        this.AI_top_speed.text = string.Empty + this.roundto2(AiPlayer.aiPlayer._maxSpeed) + " KMPH";
        this.AI_top_speed_100.text = string.Empty + AiPlayer.aiPlayer._timeToSpeed100 + " s";
        // A zero float concatenates as "0", so a racer with no recorded time or speed shows "---".
        this.player_timer.text = (this.player_timer.text == "0 s") ? "---" : this.player_timer.text;
        this.player_top_speed.text = (this.player_top_speed.text == "0 KMPH") ? "---" : this.player_top_speed.text;
        // Time to 100 is shown only when the top speed reached at least 100.
        this.player_top_speed_100.text = (JohnPlayer.johnPlayer._maxSpeed < 100f) ? "---" : this.player_top_speed_100.text;
        this.AI_timer.text = (this.AI_timer.text == "0 s") ? "---" : this.AI_timer.text;
        this.AI_top_speed.text = (this.AI_top_speed.text == "0 KMPH") ? "---" : this.AI_top_speed.text;
        this.AI_top_speed_100.text = (AiPlayer.aiPlayer._maxSpeed < 100f) ? "---" : this.AI_top_speed_100.text;
        if (IInputManager._Iinput.touch)
        {
            // A touch whose ray hits layer 11 acts as continue: REPLAY 0 and goTo "interface" are
            // saved before the scene load.
            if (this.Raycasting(11))
            {
                SFXManager._sfxManager.soundHandler(SFXManager.SOUNDSTATES.BUTTON);
                this.continue_plane.renderer.material.mainTexture = this.continue_button[1];
                PlayerPrefs.SetInt("REPLAY", 0);
                PlayerPrefs.SetString("goTo", "interface");
                PlayerPrefs.Save();
                Application.LoadLevel("loading");
            }
        }
        else
        {
            this.continue_plane.renderer.material.mainTexture = this.continue_button[0];
        }
        if (IInputManager._Iinput.touch)
        {
            // A hit on layer 12 acts as replay, saving REPLAY 1 and goTo "GAMEPLAY".
            if (this.Raycasting(12))
            {
                SFXManager._sfxManager.soundHandler(SFXManager.SOUNDSTATES.BUTTON);
                this.Replay_plane.renderer.material.mainTexture = this.Replay_button[1];
                PlayerPrefs.SetInt("REPLAY", 1);
                PlayerPrefs.SetString("goTo", "GAMEPLAY");
                PlayerPrefs.Save();
                Application.LoadLevel("loading");
            }
        }
        else
        {
            this.Replay_plane.renderer.material.mainTexture = this.Replay_button[0];
        }
        if (!IInputManager._Iinput.touch)
        {
            this.continue_plane.renderer.material.mainTexture = this.continue_button[0];
            this.Replay_plane.renderer.material.mainTexture = this.Replay_button[0];
        }
        if (IGameManager.igameManager._raceResult != IGameManager.RACERESULT.EVALUATION)
        {
            // This flag makes the prize, including its random quick-race draw, be computed and
            // saved only once.
            if (!this.prize_calculate)
            {
                this.prize_calculations();
                this.prize_calculate = true;
            }
        }
    }

    private void Update()
    {
        switch (IGameManager.igameManager._gamePlayState)
        {
            case IGameManager.GAMEPLAYSTATE.RUNNING:
                this.update();
                break;

            case IGameManager.GAMEPLAYSTATE.PAUSE:
                break;
        }
    }
}
