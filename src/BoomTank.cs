/*
 * When this object starts, it plays its audio at a random pitch between 0.5 and 1.5. It then
 * pushes every rigidbody whose collider lies within radius of this object's position outward with
 * an explosion force of power.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BoomTank : MonoBehaviour
{
    public float radius = 15f;

    public float power = 100f;

    public BoomTank()
    {
    }

    public virtual void Start()
    {
        audio.pitch = UnityEngine.Random.Range(0.5f, 1.5f);
        audio.Play();
        Vector3 explosionPosition = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionPosition, radius);
        for (int i = 0; i < colliders.Length; i++)
        {
            Collider collider = colliders[i];
            if (!collider)
            {
                continue;
            }
            // Colliders without a rigidbody cannot take a force, so they are skipped.
            if (!collider.rigidbody)
            {
                continue;
            }
            collider.rigidbody.AddExplosionForce(power, explosionPosition, radius, 3f);
        }
    }
}
