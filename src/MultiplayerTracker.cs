/*
 * Keeps several targets in view through the shared MasterCamera rig. Each frame it moves itself to
 * a point built from the targets' positions and faces the first target. It then gives the rig that
 * yaw, a preferred distance and a local turn that depends on the target count.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MultiplayerTracker : MonoBehaviour
{
    public GameObject[] targets;

    public float camBufferDistance = 3f;

    public float camAngleAdjustment;

    private Vector3 targetPosBuffer = new Vector3(0f, 0f, 0f);

    private float camDistance;

    private float camDistanceBuffer;

    private float rotX;

    private MasterCamera mc;

    public virtual void Awake()
    {
        mc = GameObject.Find("MasterCameraRig").GetComponent("MasterCamera") as MasterCamera;
        // This is the midpoint of the rig's vertical range; for example, -60 and 60 give 0.
        rotX = (mc.vertical.minimumAngle + mc.vertical.maximumAngle) / 2f;
    }

    public virtual void Update()
    {
        camDistance = 0f;
        for (int i = 0; i < targets.Length; i++)
        {
            targetPosBuffer += targets[i].transform.position;
            // The last target has no later partner to pair with.
            if (i >= targets.Length - 1)
            {
                continue;
            }
            for (int j = i + 1; j < targets.Length; j++)
            {
                camDistanceBuffer = (targets[i].transform.position - targets[j].transform.position).magnitude;
                if (camDistanceBuffer <= camDistance)
                {
                    continue;
                }
                camDistance = camDistanceBuffer;
            }
        }
        camDistance += camBufferDistance;
        targetPosBuffer /= targets.Length + 1;
        gameObject.transform.position = targetPosBuffer;
        transform.LookAt(targets[0].transform);
        mc.preferredDistance = camDistance;
        Vector3 rigAngles = mc.transform.eulerAngles;
        rigAngles.y = transform.eulerAngles.y;
        mc.transform.eulerAngles = rigAngles;
        Vector3 rotationAngles = mc.rotationObject.transform.localEulerAngles;
        // The turn is 45 degrees per target; for example, two targets with camAngleAdjustment 0
        // give 90.
        rotationAngles.y = 45 * targets.Length + camAngleAdjustment;
        mc.rotationObject.transform.localEulerAngles = rotationAngles;
    }
}
