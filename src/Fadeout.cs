/*
 * While play is RUNNING and the game state is FADEOUT, darkens the "fadeout" tint from clear
 * toward opaque black; once alpha reaches 0.8 it activates _gameover and its children, and repeats
 * that on every later frame.
 */
using UnityEngine;

public class Fadeout : MonoBehaviour
{
    private Color fadeout_color;
    private Color black_color;

    private void Start()
    {
        this.fadeout_color = new Color(0f, 0f, 0f, 0f);
        GameObject.Find("fadeout").renderer.material.SetColor("_TintColor", this.fadeout_color);
        this.black_color = new Color(0f, 0f, 0f, 1f);
        Vector3 local = base.transform.localPosition;
        // Shifts this object 2 units along z in its parent's space.
        local.z += 2f;
        base.transform.localPosition = local;
    }

    private void update()
    {
        if (IGameManager.igameManager._gameState == IGameManager.GAMESTATES.FADEOUT)
        {
            // t is deltaTime, so at 60 frames per second about 1/60 of the remaining gap closes
            // each frame.
            this.fadeout_color = Color.Lerp(this.fadeout_color, this.black_color, Time.deltaTime);
            GameObject.Find("fadeout").renderer.material.SetColor("_TintColor", this.fadeout_color);
            if (this.fadeout_color.a >= 0.8f)
            {
                IGameManager.igameManager._gameover.SetActiveRecursively(true);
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
