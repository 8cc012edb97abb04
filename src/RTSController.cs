/*
 * Moves this rig over the ground by screen-edge scrolling. Each frame it takes the main camera's
 * yaw, then moves along its own axes while the mouse is inside border strips. It does not move if
 * a movementBoundaryLayer collider lies within one unit in that direction. Narrow fast strips lie
 * inside wider slow strips, and the rig can optionally snap to terrain height. The strips are
 * built in Awake and drawn in OnGUI when viewBorder is on.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RTSController : MonoBehaviour
{
    public LayerMask movementBoundaryLayer;

    public bool followTerrain = true;

    public LayerMask terrainLayer;

    public float controllerHeight = 1f;

    public bool viewBorder = true;

    public int slowControllerBorder = 30;

    public int fastControllerBorder = 10;

    public float slowMoveSpeed = 5f;

    public float fastMoveSpeed = 15f;

    private Rect slowrectLeft;

    private Rect slowrectRight;

    private Rect slowrectTop;

    private Rect slowrectBottom;

    private Rect fastrectLeft;

    private Rect fastrectRight;

    private Rect fastrectTop;

    private Rect fastrectBottom;

    private Transform camObject;

    public virtual void Awake()
    {
        // The strips are sized once from the screen size at Awake. Each slow strip is
        // slowControllerBorder pixels wide along its edge, and each fast strip is
        // fastControllerBorder pixels wide.
        slowrectLeft = new Rect(0f, 0f, slowControllerBorder, Screen.height);
        slowrectRight = new Rect(Screen.width - slowControllerBorder, 0f, slowControllerBorder, Screen.height);
        slowrectTop = new Rect(0f, 0f, Screen.width, slowControllerBorder);
        slowrectBottom = new Rect(0f, Screen.height - slowControllerBorder, Screen.width, slowControllerBorder);
        fastrectLeft = new Rect(0f, 0f, fastControllerBorder, Screen.height);
        fastrectRight = new Rect(Screen.width - fastControllerBorder, 0f, fastControllerBorder, Screen.height);
        fastrectTop = new Rect(0f, 0f, Screen.width, fastControllerBorder);
        fastrectBottom = new Rect(0f, Screen.height - fastControllerBorder, Screen.width, fastControllerBorder);
        // Camera.main returns the camera tagged MainCamera; Update reads its yaw every frame.
        camObject = Camera.main.transform;
    }

    public virtual void OnGUI()
    {
        // The boxes show the scroll zones as labelled overlays on screen.
        if (viewBorder)
        {
            GUI.Box(slowrectLeft, "slow move left");
            GUI.Box(slowrectRight, "slow move right");
            GUI.Box(slowrectTop, "slow move forward");
            GUI.Box(slowrectBottom, "slow move backward");
            GUI.Box(fastrectLeft, "fast move left");
            GUI.Box(fastrectRight, "fast move right");
            GUI.Box(fastrectTop, "fast move forward");
            GUI.Box(fastrectBottom, "fast move backward");
        }
    }

    public virtual void Update()
    {
        RaycastHit raycastHit;
        // Only the yaw is copied from the camera, so the local left, right and forward used below
        // follow the camera's heading. Pitch and roll stay as they were.
        Vector3 angles = transform.eulerAngles;
        angles.y = camObject.transform.eulerAngles.y;
        transform.eulerAngles = angles;
        // The Raycast looks one unit along the direction of travel; a movementBoundaryLayer hit
        // cancels the move.
        if (slowrectLeft.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, -transform.right, 1f, movementBoundaryLayer))
        {
            transform.Translate(-Time.deltaTime * slowMoveSpeed, 0f, 0f);
        }
        else if (slowrectRight.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, transform.right, 1f, movementBoundaryLayer))
        {
            transform.Translate(Time.deltaTime * slowMoveSpeed, 0f, 0f);
        }
        // Contains tests Input.mousePosition, whose y runs up from the bottom of the screen, while
        // GUI.Box draws these rects from the top. So slowrectTop catches the bottom edge, and that
        // is why it moves along -forward. slowrectBottom catches the top edge and moves forward,
        // which matches the label drawn there.
        if (slowrectTop.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, -transform.forward, 1f, movementBoundaryLayer))
        {
            transform.Translate(0f, 0f, -Time.deltaTime * slowMoveSpeed);
        }
        else if (slowrectBottom.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, transform.forward, 1f, movementBoundaryLayer))
        {
            transform.Translate(0f, 0f, Time.deltaTime * slowMoveSpeed);
        }
        // The fast strips lie inside the slow ones, so both blocks can apply in one frame. With
        // the defaults, the outer 10 pixels move at 5 + 15 = 20 units per second.
        if (fastrectLeft.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, -transform.right, 1f, movementBoundaryLayer))
        {
            transform.Translate(-Time.deltaTime * fastMoveSpeed, 0f, 0f);
        }
        else if (fastrectRight.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, transform.right, 1f, movementBoundaryLayer))
        {
            transform.Translate(Time.deltaTime * fastMoveSpeed, 0f, 0f);
        }
        if (fastrectTop.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, -transform.forward, 1f, movementBoundaryLayer))
        {
            transform.Translate(0f, 0f, -Time.deltaTime * fastMoveSpeed);
        }
        else if (fastrectBottom.Contains(Input.mousePosition) && !Physics.Raycast(transform.position, transform.forward, 1f, movementBoundaryLayer))
        {
            transform.Translate(0f, 0f, Time.deltaTime * fastMoveSpeed);
        }
        if (followTerrain)
        {
            // With no terrain below (as when it is under the terrain), the rig rises 5 units per
            // frame until a hit is found. Otherwise it sits controllerHeight above the hit.
            if (!Physics.Raycast(transform.position, Vector3.down, out raycastHit, Mathf.Infinity, terrainLayer))
            {
                Vector3 position = transform.position;
                position.y += 5f;
                transform.position = position;
            }
            else
            {
                Vector3 position = transform.position;
                position.y = raycastHit.point.y + controllerHeight;
                transform.position = position;
            }
        }
    }
}
