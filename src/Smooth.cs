/*
 * A serializable pair of smoothing values: one for location and one for rotation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Smooth
{
    public float Location = 15;

    public float Rotation = 5;

    public Smooth()
    {
    }
}
