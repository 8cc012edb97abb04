using UnityEngine;
using System.Collections.Generic;

// USE THIS FOR SIDESCROLLER, TOPDOWN, ISO, AND RTS MODES.
// The intended use of this script is to prevent the player from losing sight of itself
// by fading any uneccessary objects that may be blocking sight between the player
// and camera.

[System.Serializable]
public class MCLOSFade : MonoBehaviour {

	public float fadeOutAlpha = 0.2f;
	public LayerMask fadeLayer;
	public string fadeShader = "Transparent/Diffuse";
	
	private MasterCamera camController;
	
	private RaycastHit[] fadeHits = new RaycastHit[0];
	private List<Collider> fadeHitCollider = new List<Collider>();
	private List<Renderer> fadeHitRenderer = new List<Renderer>();
	private List<Shader> fadeHitShader = new List<Shader>();
	private List<float> fadeHitShaderAlpha = new List<float>();
	
	public void Awake() {
		camController = GetComponent("MasterCamera") as MasterCamera;
		fadeHitCollider = new List<Collider>();
		fadeHitRenderer = new List<Renderer>();
		fadeHitShader = new List<Shader>();
		fadeHitShaderAlpha = new List<float>();
	}
	
	public void Update() {
		Vector3 rayDirectional = camController.rotationObject.transform.position - camController.cam.transform.position;
		Debug.DrawRay(camController.cam.transform.position, rayDirectional, Color.green);
		
		
		fadeHits = Physics.RaycastAll(camController.cam.transform.position,
		                              rayDirectional, rayDirectional.magnitude, fadeLayer);
		
		// Every renderer faded last frame is first restored to its saved shader and alpha, walking
		// backward. The four lists run in parallel by index, so they must stay the same length
		// and be trimmed together from the end.
		if(fadeHitCollider.Count > 0){
			for(int i = fadeHitCollider.Count; i > 0; i--){
				int j = i-1;
				
				Collider hit = fadeHitCollider[j];
				
				List <Renderer> rendList = new List<Renderer>();
				
				// A collider without its own renderer falls back to the renderers on its children.
				// The same fallback is used when fading, which keeps the restore order matching
				// the fade order. A collider destroyed since then has nothing left to restore.
				if(hit && hit.renderer)
					rendList.Add(hit.renderer);
				
				if(hit && rendList.Count == 0) {
					Component[] rends = hit.gameObject.GetComponentsInChildren(typeof(Renderer));
					for(int c=0; c < rends.Length; c++){
						rendList.Add((Renderer)rends[c]);
					}
				}

				for(int k = 0; k < rendList.Count; k++){
					if(rendList[k] == fadeHitRenderer[j]){
						rendList[k].material.shader = fadeHitShader[j];
						if(rendList[k].material.HasProperty("_Color")){
							rendList[k].material.color = new Color(rendList[k].material.color.r, rendList[k].material.color.g, rendList[k].material.color.b, fadeHitShaderAlpha[j]);
						}
					}
				}
				
				fadeHitShader.RemoveAt(fadeHitShader.Count-1);
				fadeHitRenderer.RemoveAt(fadeHitRenderer.Count-1);
				fadeHitShaderAlpha.RemoveAt(fadeHitShaderAlpha.Count-1);
				fadeHitCollider.RemoveAt(fadeHitCollider.Count-1);
			}
		}
		
		
		for(int h=0; h < fadeHits.Length; h++){
			RaycastHit hit = fadeHits[h];
			
			List <Renderer> rendList = new List<Renderer>();
			
			if(hit.collider.renderer)
				rendList.Add(hit.collider.renderer);
			
			if(rendList.Count == 0) {
				Component[] rends = hit.collider.gameObject.GetComponentsInChildren(typeof(Renderer));
				for(int c=0; c < rends.Length; c++){
					rendList.Add((Renderer)rends[c]);
				}
			}
			
			for(int k = 0; k < rendList.Count; k++){
				// A renderer already on the fade shader at exactly the fade alpha is skipped, so
				// its faded state is not saved as if it were the original.
				if(rendList[k].material.shader.name == fadeShader)
					if(rendList[k].material.color.a == fadeOutAlpha){
						continue;
					}

				// The collider is added once per faded renderer, not once per hit, beside that renderer.
				// This keeps both index-aligned with the saved shader and alpha entries.
				fadeHitCollider.Add(hit.collider);
				fadeHitRenderer.Add(rendList[k]);
		
				if(rendList[k]){
					fadeHitShader.Add(rendList[k].material.shader);
					if(rendList[k].material.HasProperty("_Color"))
							fadeHitShaderAlpha.Add(rendList[k].material.color.a);
						else
							fadeHitShaderAlpha.Add(1);
	
					rendList[k].material.shader = Shader.Find(fadeShader);
					rendList[k].material.color = new Color(rendList[k].material.color.r, rendList[k].material.color.g, rendList[k].material.color.b, fadeOutAlpha);
				}
			}
		}
	}
}
