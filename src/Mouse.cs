/*
 * Spins a target around its vertical axis, turning it steadily on each physics step and adding
 * horizontal mouse drags to the angle.
 */
using UnityEngine;

public class Mouse : MonoBehaviour {
   
    public Transform target;
    public float distance = 5.0f;
    public float xSpeed = 120.0f;
    public float ySpeed = 100.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    public float distanceMin = .5f;
    public float distanceMax = 15f;

    private float startPosX;
    private float prevPosX;
    private float endPosX;
    private float diffX;

    private bool _onTouchDown;
    float x = 0.0f;
    public float y = 0.0f;
    // Use this for initialization
    void Start () {
    
    }
    void setTarget(Transform t) { target = t; }
    
    void FixedUpdate(){

        // The angle drops 0.2 degrees per fixed step, which is 10 degrees per second at a 0.02 s
        // step.
        y -= 0.2f;
        target.transform.rotation = Quaternion.Euler(0,-y,0);
    }

    void OnGUI()
    {


        if (Event.current.type == EventType.mouseDrag)
        {
            if (!_onTouchDown)
            {
                startPosX = Input.mousePosition.x;
                prevPosX = Input.mousePosition.x;
                _onTouchDown = true;
            }

            endPosX = Input.mousePosition.x;

            diffX = endPosX - prevPosX;

            // Drags are scaled by a constant rather than by frame time: a 10-pixel move with
            // ySpeed 100 adds 20 degrees.
            y += (diffX * ySpeed * 0.02f);

            prevPosX = endPosX;
        }
        if (Event.current.type == EventType.mouseUp)
        {
            _onTouchDown = false;
            prevPosX = 0.0f;
            diffX = 0.0f;
            startPosX = 0.0f;
            endPosX = 0.0f;
        }
    }
}
