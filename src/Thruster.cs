/*
 * While the Thrust button is held, pushes this object's rigidbody along its own up axis with a
 * force of thrustPower scaled by frame time.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Thruster : MonoBehaviour
{
    public float thrustPower = 400f;

    public float thrust;

    public Thruster()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetButton("Thrust"))
        {
            // For example, 400 times a 0.02-second frame gives 8.
            thrust = thrustPower * Time.deltaTime;
            rigidbody.AddForce(thrust * transform.up);
        }
    }
}
