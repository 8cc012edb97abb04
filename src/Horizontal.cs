/*
 * Serializable mouse sensitivity plus an angle range that defaults to -360 to 360 degrees.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Horizontal
{
    public float mouseSensitivity = 15;

    public float minimumAngle = -360;

    public float maximumAngle = 360;

    public Horizontal()
    {
    }
}
