using UnityEngine;

// MASTER CAMERA: THE RIG THAT EVERY MC SCRIPT WORKS ON.
// This script builds the rig's parts under its object, or takes over the ones
// already there: location adjustment > strafer point > rotation object >
// scroller > camera, with four cast points around the camera. It follows the
// player and turns the rotation object by the rotation mode, within the
// horizontal and vertical limits. Without an MCScroll on the rig, the camera
// is kept at the preferred distance.

public enum CameraRotation { Follow, MouseHorizontalAndVertical, None }

[System.Serializable]
public class MasterCamera : MonoBehaviour
{
	public GameObject player;
	public CameraRotation cameraRotationMode = CameraRotation.Follow;
	public Smooth smooth = new Smooth();
	public Horizontal horizontal = new Horizontal();
	public Vertical vertical = new Vertical();
	public float preferredDistance = 5;
	public LayerMask collisionLayerMask = -1;
	public CameraColliders castLocations = new CameraColliders();

	[HideInInspector]
	public GameObject locationAdjustment;
	[HideInInspector]
	public GameObject straferObject;
	[HideInInspector]
	public GameObject rotationObject;
	[HideInInspector]
	public GameObject scroller;
	[HideInInspector]
	public GameObject cam;
	[HideInInspector]
	public GameObject[] cameraColliders;

	public void Awake()
	{
		locationAdjustment = Part(gameObject, "MC.LocationAdjustment", Vector3.zero);
		straferObject = Part(locationAdjustment, "MC.StraferPoint", Vector3.zero);
		rotationObject = Part(straferObject, "MC.RotationObject", Vector3.zero);
		scroller = Part(rotationObject, "MC.Scroller", Vector3.zero);
		cam = Part(scroller, "MC.Camera", Vector3.zero);
		if (!cam.GetComponent("Camera"))
			cam.AddComponent(typeof (Camera));

		castLocations.castUpLocation = Part(cam, "MC.CastUp", Vector3.up * .5f);
		castLocations.castDownLocation = Part(cam, "MC.CastDown", Vector3.down * .5f);
		castLocations.castLeftLocation = Part(cam, "MC.CastLeft", Vector3.right * -.5f);
		castLocations.castRightLocation = Part(cam, "MC.CastRight", Vector3.right * .5f);
		cameraColliders = new GameObject[] { castLocations.castUpLocation, castLocations.castDownLocation,
		                                     castLocations.castLeftLocation, castLocations.castRightLocation };
	}

	// The limits hold from the first frame, so equal limits fix the view even in None mode.
	public void Start()
	{
		Vector3 angles = rotationObject.transform.localEulerAngles;
		SetHorizontalRotation(AngleClamp(angles.y, horizontal.minimumAngle, horizontal.maximumAngle));
		SetVerticalRotation(AngleClamp(angles.x, vertical.minimumAngle, vertical.maximumAngle));
	}

	public void LateUpdate()
	{
		Vector3 angles = rotationObject.transform.localEulerAngles;

		if (player)
		{
			transform.position = Vector3.Lerp(transform.position, player.transform.position, Time.deltaTime * smooth.Location);
			if (cameraRotationMode == CameraRotation.Follow)
				angles.y = Mathf.LerpAngle(angles.y, player.transform.eulerAngles.y, Time.deltaTime * smooth.Rotation);
		}

		if (cameraRotationMode == CameraRotation.MouseHorizontalAndVertical)
		{
			angles.y += Input.GetAxis("Mouse X") * horizontal.mouseSensitivity;
			angles.x -= Input.GetAxis("Mouse Y") * vertical.mouseSensitivity;
		}

		// None leaves the rotation to other scripts.
		if (cameraRotationMode != CameraRotation.None)
		{
			SetHorizontalRotation(AngleClamp(angles.y, horizontal.minimumAngle, horizontal.maximumAngle));
			SetVerticalRotation(AngleClamp(angles.x, vertical.minimumAngle, vertical.maximumAngle));
		}

		if (!GetComponent("MCScroll"))
			scroller.transform.localPosition = new Vector3(0, 0, -preferredDistance);
	}

	// Angles come from the transform as 0 to 360; they are compared as -180 to 180, so that
	// limits such as -60 to 60 hold on both sides of zero.
	public float AngleClamp(float angle, float min, float max)
	{
		angle = Mathf.Repeat(angle + 180, 360) - 180;
		return Mathf.Clamp(angle, min, max);
	}

	public void SetHorizontalRotation(float angle)
	{
		Vector3 angles = rotationObject.transform.localEulerAngles;
		rotationObject.transform.localEulerAngles = new Vector3(angles.x, angle, angles.z);
	}

	public void SetVerticalRotation(float angle)
	{
		Vector3 angles = rotationObject.transform.localEulerAngles;
		rotationObject.transform.localEulerAngles = new Vector3(angle, angles.y, angles.z);
	}

	// Takes over the named child if the rig has it, else makes it at the given offset.
	private GameObject Part(GameObject parent, string partName, Vector3 offset)
	{
		Transform part = parent.transform.Find(partName);
		if (part)
			return part.gameObject;

		GameObject made = new GameObject(partName);
		made.transform.parent = parent.transform;
		made.transform.localPosition = offset;
		made.transform.localRotation = Quaternion.identity;
		return made;
	}
}
