using UnityEngine;

[System.Serializable]
public class test : MonoBehaviour
{
	public Component[] meshes;

	// Use this for initialization
	public void Start ()
	{
		//Hide every mesh renderer in the children
		meshes = GetComponentsInChildren(typeof(MeshRenderer));

		// The loop casts each Component to MeshRenderer, which works because only MeshRenderers
		// were requested.
		foreach (MeshRenderer mr in meshes) {
			mr.enabled = false;
		}
	}

}
