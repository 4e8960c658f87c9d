/*
 * Drives the camera after a won race: each frame it moves the camera's transform toward five scene
 * nodes in turn and keeps it aimed at johnface. The first instance to wake becomes the static
 * endCamera. Movement runs only while the race result read from IGameManager.igameManager is WIN.
 * Once the fifth node is reached it sets the game state to RACEEND and stops moving.
 */
using UnityEngine;

public class EndCameraAnimation : MonoBehaviour
{
    public static EndCameraAnimation endCamera;
    public Transform leftside;
    public Transform node1;
    public Transform node2;
    public Transform node3;
    public Transform node4;
    public Transform node5;
    public Transform johnface;
    private Transform mytransform;
    private float radius;
    public float rotation;
    public bool rollingcamera;
    private bool endingrace;
    private bool startposition;
    private Vector3 center;
    public ENDCAMERASTATES endcam;

    /// <summary>
    /// Only the first instance is stored in endCamera; later instances still run their own Update.
    /// </summary>
    private void Awake()
    {
        if (endCamera == null)
        {
            endCamera = this;
        }
    }

    /// <summary>
    /// Returns the point at angle rotation, in radians, on a circle of the given radius in the XZ
    /// plane at center's height; with radius 2 and rotation 0 it is center plus (2, 0, 0).
    /// </summary>
    private Vector3 circle(Vector3 center, float rotation, float radius)
    {
        return new Vector3(center.x + (radius * Mathf.Cos(rotation)), center.y, center.z + (radius * Mathf.Sin(rotation)));
    }

    private void Start()
    {
        this.mytransform = base.transform;
        // Only the x gap counts: johnface at x 3 and leftside at x -1 give a radius of 4.
        this.radius = Mathf.Abs(this.johnface.position.x - this.leftside.position.x);
        this.rollingcamera = false;
    }

    private void Update()
    {
        // Results other than WIN leave the camera where it is.
        switch (IGameManager.igameManager._raceResult)
        {
            case IGameManager.RACERESULT.WIN:
                this.Wincamera();
                break;

            case IGameManager.RACERESULT.LOSE:
                break;
        }
    }

    private void Wincamera()
    {
        switch (this.endcam)
        {
            case ENDCAMERASTATES.NODE1:
                // MoveTowards advances at most 3 units per second and lands exactly on the target,
                // so the distance check below is always met in time.
                this.mytransform.position = Vector3.MoveTowards(this.mytransform.position, this.node1.position, Time.deltaTime * 3f);
                if (Vector3.Distance(this.mytransform.position, this.node1.position) < 0.5f)
                {
                    // Set once, when node1 is reached; this class never clears it.
                    this.rollingcamera = true;
                    this.endcam = ENDCAMERASTATES.NODE2;
                }
                break;

            case ENDCAMERASTATES.NODE2:
                this.mytransform.position = Vector3.MoveTowards(this.mytransform.position, this.node2.position, Time.deltaTime * 3f);
                if (Vector3.Distance(this.mytransform.position, this.node2.position) < 0.5f)
                {
                    this.endcam = ENDCAMERASTATES.NODE3;
                }
                break;

            case ENDCAMERASTATES.NODE3:
                this.mytransform.position = Vector3.MoveTowards(this.mytransform.position, this.node3.position, Time.deltaTime * 3f);
                if (Vector3.Distance(this.mytransform.position, this.node3.position) < 0.5f)
                {
                    this.endcam = ENDCAMERASTATES.NODE4;
                }
                break;

            case ENDCAMERASTATES.NODE4:
                this.mytransform.position = Vector3.MoveTowards(this.mytransform.position, this.node4.position, Time.deltaTime * 3f);
                if (Vector3.Distance(this.mytransform.position, this.node4.position) < 0.5f)
                {
                    this.endcam = ENDCAMERASTATES.NODE5;
                }
                break;

            case ENDCAMERASTATES.NODE5:
                this.mytransform.position = Vector3.MoveTowards(this.mytransform.position, this.node5.position, Time.deltaTime * 3f);
                // The last node uses a 1 unit threshold instead of 0.5.
                if (Vector3.Distance(this.mytransform.position, this.node5.position) < 1f)
                {
                    // RACEEND is written only once, because the END state does nothing further.
                    IGameManager.igameManager._gameState = IGameManager.GAMESTATES.RACEEND;
                    this.endcam = ENDCAMERASTATES.END;
                }
                break;

            case ENDCAMERASTATES.END:
                break;
        }
        // Runs in every state, END included, so the camera keeps facing johnface after it stops.
        this.mytransform.LookAt(this.johnface.position);
    }

    /// <summary>
    /// States advance in declaration order; a new endcam defaults to NODE1, the first value.
    /// </summary>
    public enum ENDCAMERASTATES
    {
        NODE1,
        NODE2,
        NODE3,
        NODE4,
        NODE5,
        END
    }
}
