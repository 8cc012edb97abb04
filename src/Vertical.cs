/*
 * Serializable mouse sensitivity plus an angle range that defaults to -60 to 60 degrees.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Vertical
{
    public float mouseSensitivity = 15;

    public float minimumAngle = -60;

    public float maximumAngle = 60;

    public Vertical()
    {
    }
}
