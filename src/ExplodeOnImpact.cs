/*
 * On the first trigger entry, plays this object's sound and spawns two explosion prefabs at its
 * pose; the flag set afterwards makes later entries do nothing.
 */
using UnityEngine;

[System.Serializable]
public class ExplodeOnImpact : MonoBehaviour {
public GameObject 	explodePrefab;
public GameObject 	explodePrefab2;
bool exploded;

	public void OnTriggerEnter (Collider collision) {
		if (!exploded)
			{
			audio.Play();
			GameObject mediumBoom	= Instantiate(explodePrefab, transform.position+( new Vector3(0,0,0)), transform.rotation) as GameObject;
			GameObject bigBoom		= Instantiate(explodePrefab2, transform.position+( new Vector3(0,0,0)), transform.rotation) as GameObject;
			}
		exploded = true;
	}
}
