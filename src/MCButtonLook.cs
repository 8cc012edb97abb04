using UnityEngine;

// USE THIS FOR POINTER MODE. 
// This script has methods to adjust the camera by using the mouse to control
// whether the camera follows a mouse cursor, and for how long it will follow.
// Additionally, you can have the camera return to the previous rotation it was
// at before mouse control, or just stay at the rotation it was in immediately
// after mouse control.

[System.Serializable]
public class MCButtonLook : MonoBehaviour
{
    public string inputButton = "Fire1";
    public bool returnToOnClick = true;
    public bool clickToToggle = false;

    public ButtonHorizontal buttonHorizontal = new ButtonHorizontal();
    public ButtonVertical buttonVertical = new ButtonVertical();

    private float vRotation;
    private float hRotation;

    private float vReturn;
    private float hReturn;

    private bool toggled = false;

    private MasterCamera mc;

    public float cameraReturnSpeed = 10;
    private float camTime;

    public void Awake()
    {
        mc = GetComponent("MasterCamera") as MasterCamera;
    }

    public void Update()
    {
        // Start method for return to camera.
        if (Time.time < camTime)
        {

            float hSlerp = 0;
            // LerpAngle takes the short way round the 0/360 wrap, so a return from 350 to 10
            // degrees turns through 20 degrees rather than 340.
            hSlerp = Mathf.LerpAngle(mc.rotationObject.transform.localEulerAngles.y, hReturn, Time.deltaTime * cameraReturnSpeed);
            mc.rotationObject.transform.localEulerAngles = new Vector3(mc.rotationObject.transform.localEulerAngles.x, hSlerp, mc.rotationObject.transform.localEulerAngles.z);

            float vSlerp = 0;
            vSlerp = Mathf.LerpAngle(mc.rotationObject.transform.localEulerAngles.x, vReturn, Time.deltaTime * cameraReturnSpeed);
            mc.rotationObject.transform.localEulerAngles = new Vector3(vSlerp, mc.rotationObject.transform.localEulerAngles.y, mc.rotationObject.transform.localEulerAngles.z);


        }


        // This code state upon input button down determines this scripts behavior
        // for returning to a previous to preferred camera rotation.
        // returnToOnClick indicates the camera will return to a preset target rotation.
        // if false, nothing happend on button input.
        if (returnToOnClick)
        {
            // Determines camera timer for 'clickToToggle'
            // If clicking, scripted camera movement is forced to shut off as previous 
            // camera timer would be seen as running.
            if (clickToToggle && toggled && Input.GetButtonDown(inputButton))
            {
                // Each toggle-off click or button release opens a short return window rather than
                // snapping back. At 60 fps with cameraReturnSpeed 10, the window is 0.1 / (0.0167
                // * 10), about 0.6 seconds.
                camTime = Time.time + .1f / (Time.deltaTime * cameraReturnSpeed);
            }

            if (!clickToToggle && Input.GetButtonUp(inputButton))
            {
                camTime = Time.time + .1f / (Time.deltaTime * cameraReturnSpeed);
            }
        }

        if (Input.GetButtonDown(inputButton))
        {
            if (!toggled)
            {
                // The working angles and the return angles are both seeded from the current
                // rotation. Mouse deltas then build on where the camera already is, and a later
                // return (with returnToOnClick) comes back to this point.
                hRotation = mc.rotationObject.transform.localEulerAngles.y;
                vRotation = mc.rotationObject.transform.localEulerAngles.x;
                hReturn = mc.rotationObject.transform.localEulerAngles.y;
                vReturn = mc.rotationObject.transform.localEulerAngles.x;
            }

            if (clickToToggle)
            {
                toggled = !toggled;
            }

        }

        if (Input.GetButton(inputButton) || toggled)
        {

            // Horizontal Scripting //
            hRotation += (Input.GetAxisRaw("Mouse X") * buttonHorizontal.mouseSensitivity);
            // Each axis is clamped before it is written back, so the stored angle never runs past
            // the configured limits.
            hRotation = mc.AngleClamp(hRotation, buttonHorizontal.minimumAngle, buttonHorizontal.maximumAngle);
            mc.rotationObject.transform.localEulerAngles = new Vector3(mc.rotationObject.transform.localEulerAngles.x, hRotation, mc.rotationObject.transform.localEulerAngles.z);

            // Vertical Scripting //
            vRotation -= (Input.GetAxisRaw("Mouse Y") * buttonVertical.mouseSensitivity);
            vRotation = mc.AngleClamp(vRotation, buttonVertical.minimumAngle, buttonVertical.maximumAngle);
            mc.rotationObject.transform.localEulerAngles = new Vector3(vRotation, mc.rotationObject.transform.localEulerAngles.y, mc.rotationObject.transform.localEulerAngles.z);
        }

    }
}
