/*
 * Fades a full-screen tint on the object named "fadeout" between opaque black and clear, driven
 * from LateUpdate while fading is true. The first instance becomes the static _fadein. Start
 * begins fully black; the FADEIN state lowers alpha and, while the fadeout flag is still set,
 * switches to FADEOUT. FADEOUT raises alpha back to black and returns to FADEIN with the flag
 * cleared, so that second fade-in is not reversed.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour
{
    public static FadeIn _fadein;
    private Color fadein_color;
    private Color clear_color;
    private Color black_color;
    public bool fading;
    public bool fadeout = true;
    private GameObject fadeout_obj;
    public FADESTATE _fadestate;
    public float fadeinspeed = 1f;
    public float fadeoutspeed = 1f;

    public enum FADESTATE
    {
        FADEIN,
        FADEOUT
    }

    private void Awake()
    {
        if (_fadein == null)
        {
            _fadein = this;
        }
    }

    private void fade(float fadeInSpeed, float fadeOutSpeed)
    {
        switch (this._fadestate)
        {
            case FADESTATE.FADEIN:
                this.fadeout_obj.renderer.material.SetColor("_TintColor", this.fadein_color);
                // Lerp with t = deltaTime × speed removes that share of the remaining alpha each
                // frame: at speed 4 and 60 frames per second about 6.7% per frame, reaching 0.001
                // after roughly 100 frames.
                this.fadein_color = Color.Lerp(this.fadein_color, this.clear_color, Time.deltaTime * fadeInSpeed);
                if (this.fadeout && (this.fadein_color.a <= 0.001f))
                {
                    this._fadestate = FADESTATE.FADEOUT;
                    this.fadeout = false;
                }
                break;

            case FADESTATE.FADEOUT:
                this.fadeout_obj.renderer.material.SetColor("_TintColor", this.fadein_color);
                this.fadein_color = Color.Lerp(this.fadein_color, this.black_color, Time.deltaTime * fadeOutSpeed);
                if (this.fadein_color.a >= 0.98f)
                {
                    this.fadeout = false;
                    this._fadestate = FADESTATE.FADEIN;
                }
                break;
        }
    }

    private void LateUpdate()
    {
        if (this.fading)
        {
            this.fade(this.fadeinspeed, this.fadeoutspeed);
        }
    }

    private void Start()
    {
        this.fadein_color = new Color(0f, 0f, 0f, 1f);
        this.black_color = new Color(0f, 0f, 0f, 1f);
        // GameObject.Find returns null when no active object has that name, and the next line then
        // throws.
        this.fadeout_obj = GameObject.Find("fadeout");
        this.fadeout_obj.renderer.material.SetColor("_TintColor", this.fadein_color);
        // clear_color is transparent black, so only alpha changes during the fade.
        this.clear_color = new Color(0f, 0f, 0f, 0f);
        this.fadeout = true;
        // These override any speeds set in the inspector.
        this.fadeinspeed = 4f;
        this.fadeoutspeed = 1.5f;
    }

    private void Update()
    {
    }
}
