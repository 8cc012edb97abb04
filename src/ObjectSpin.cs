/*
 * Turns this object every frame by DegreesX, DegreesY and DegreesZ degrees per second about its
 * local axes, starting from the identity local rotation.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ObjectSpin : MonoBehaviour
{
    public float DegreesX;

    public float DegreesY;

    public float DegreesZ;

    public ObjectSpin()
    {
    }

    public virtual void Start()
    {
        transform.localRotation = Quaternion.identity;
    }

    public virtual void Update()
    {
        // Scaling by Time.deltaTime makes the rate per second rather than per frame.
        transform.Rotate(DegreesX * Time.deltaTime, DegreesY * Time.deltaTime, DegreesZ * Time.deltaTime);
    }
}
