/*
 * A serializable holder for four GameObject references, named for up, down, left and right cast
 * locations.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CameraColliders
{
    public GameObject castUpLocation;

    public GameObject castDownLocation;

    public GameObject castLeftLocation;

    public GameObject castRightLocation;

    public CameraColliders()
    {
    }
}
