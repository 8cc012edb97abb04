/*
 * Follows a target from behind at a smoothed yaw and looks at a point above it. A Camera button
 * switches between two offset presets and can switch from SecondaryCamera back to camMain. At
 * start it lowers detail, rendering path and fog settings for the lowest quality levels.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class ThirdPersonCamera : MonoBehaviour
{
    public Transform target;

    public float smooth;

    private float yVelocity = 0f;

    private float xVelocity = 0f;

    public int cameraMode;

    public int cameraDistance;

    public Vector3 cameraTargetOffset = new Vector3(0f, 2f, 0f);

    public Vector3 cameraOffset = new Vector3(0f, 3.5f, 0f);

    public float yAngle;

    public Camera camMain;

    public Camera SecondaryCamera;

    public ThirdPersonCamera()
    {
        // These starting values match preset 1 set in Update.
        smooth = 0.3f;
        cameraMode = 1;
        cameraDistance = 5;
    }

    public virtual void Start()
    {
        // Levels 0 and 1 need Terrain.activeTerrain to exist. Levels above 2 change nothing here.
        int qualityLevel = QualitySettings.GetQualityLevel();
        if (qualityLevel == 0)
        {
            Terrain.activeTerrain.detailObjectDensity = 0f;
            camMain.renderingPath = RenderingPath.VertexLit;
            // GlobalFog is looked up by name and switched off through the Boo runtime, so no
            // compile-time type for it is needed.
            if (GetComponent("GlobalFog"))
            {
                RuntimeServices.SetProperty(GetComponent("GlobalFog"), "enabled", false);
            }
        }
        if (qualityLevel == 1)
        {
            Terrain.activeTerrain.detailObjectDensity = 0f;
            camMain.renderingPath = RenderingPath.Forward;
            if (GetComponent("GlobalFog"))
            {
                RuntimeServices.SetProperty(GetComponent("GlobalFog"), "enabled", false);
            }
        }
        if (qualityLevel == 2)
        {
            if (GetComponent("GlobalFog"))
            {
                RuntimeServices.SetProperty(GetComponent("GlobalFog"), "enabled", false);
            }
        }
    }

    public virtual void Update()
    {
        if (Input.GetButtonUp("Camera"))
        {
            // When camMain is off, the press only swaps cameras back and keeps the current mode.
            // Otherwise it advances the mode.
            if (!camMain.enabled)
            {
                SecondaryCamera.enabled = false;
                camMain.enabled = true;
            }
            else
            {
                cameraMode++;
            }
            // The mode wraps around, so a press in mode 2 goes to 3 and then back to 1.
            if (cameraMode > 2)
            {
                cameraMode = 1;
            }
            if (cameraMode == 1)
            {
                cameraTargetOffset = new Vector3(0f, 2f, 0f);
                cameraOffset = new Vector3(0f, 3.5f, 0f);
                cameraDistance = 5;
            }
            if (cameraMode == 2)
            {
                // Preset 2 sits higher and closer and looks at a higher point than preset 1.
                cameraTargetOffset = new Vector3(0f, 3.5f, 0f);
                cameraOffset = new Vector3(0f, 8f, 0f);
                cameraDistance = 4;
            }
        }
        // The camera's yaw eases toward the target's yaw over about smooth seconds. yVelocity
        // carries the damping state from frame to frame, and angle wrap at 360 degrees is handled.
        yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
        Vector3 position = target.position;
        // The look point is taken before position is moved behind the target.
        Vector3 lookPoint = position + cameraTargetOffset;
        // Rotating (0, 0, -cameraDistance) by the yaw puts the camera behind the target. For
        // example, a yaw of 90 with distance 5 gives an offset of (-5, 0, 0).
        position = position + Quaternion.Euler(0f, yAngle, 0f) * new Vector3(0f, 0f, -cameraDistance);
        transform.position = position + cameraOffset;
        transform.LookAt(lookPoint);
    }
}
