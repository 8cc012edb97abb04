using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While this renderer is visible, fades every fadeLayer collider between the camera and this
/// object, and first restores whatever was faded the frame before, also once it is out of view.
/// </summary>
[System.Serializable]
public class MCLOSFadeOthers : MonoBehaviour
{
    public float fadeOutAlpha = .2f; //Should be at least lower than .98 (according to http://forum.unity3d.com/threads/18236-How-to-make-transparent-materials-support-depth-buffer-sorting this max value is neccessary)
    public LayerMask fadeLayer;
    public string fadeShader = "Transparent/Diffuse";

    private MasterCamera camController;
    private RaycastHit[] fadeHits;
    /// <summary>
    /// These lists run in parallel: index i holds a collider, one of its renderers, that renderer's
    /// original shader and its original alpha.
    /// </summary>
    private List<Collider> fadeHitCollider;
    private List<Renderer> fadeHitRenderer;
    private List<Shader> fadeHitShader;
    private List<float> fadeHitShaderAlpha;

    public virtual void Awake()
    {
        // Needs a scene object named MasterCameraRig that carries a MasterCamera component.
        camController = GameObject.Find("MasterCameraRig").GetComponent("MasterCamera") as MasterCamera;
        fadeHitCollider = new List<Collider>();
        fadeHitRenderer = new List<Renderer>();
        fadeHitShader = new List<Shader>();
        fadeHitShaderAlpha = new List<float>();
    }

    public virtual void Update()
    {
        //Is this gameobject visible from the camera, or is anything still faded?
        if (renderer.isVisible || fadeHitCollider.Count > 0)
        {
            //Do linecast of all objects between camera and gameobject
            Vector3 camDir = transform.position - camController.cam.transform.position;
            Debug.DrawRay(camController.cam.transform.position, camDir, Color.blue);
            // Capping the cast at camDir.magnitude keeps hits to objects between the camera and
            // this one.
            fadeHits = renderer.isVisible ? Physics.RaycastAll(camController.cam.transform.position, camDir, camDir.magnitude, fadeLayer.value) : new RaycastHit[0];

            //Reset current objects, which are out of sight
            if (fadeHitCollider.Count > 0)
            {
                // Counting down makes entry i the last one, so the RemoveAt calls below drop
                // exactly the entry just restored.
                for (int j = fadeHitCollider.Count; j > 0; j--)
                {
                    int i = j - 1;
                    Collider currHitCollider = fadeHitCollider[i];
                    List<Renderer> currHitRenderer = new List<Renderer>();

                    //Fade an object with one renderer component (none left if the collider was destroyed)
                    if (currHitCollider && currHitCollider.renderer)
                        currHitRenderer.Add(currHitCollider.renderer);

                    //Fade object with multiple renderer components
                    if (currHitCollider && currHitRenderer.Count == 0)
                    {
                        // A collider with no renderer of its own is handled through every renderer
                        // beneath it.
                        Component[] childHitRenderers = currHitCollider.gameObject.GetComponentsInChildren(typeof(Renderer));
                        for (int k = 0; k < childHitRenderers.Length; k++)
                            currHitRenderer.Add(childHitRenderers[k] as Renderer);
                    }

                    for (int p = 0; p < currHitRenderer.Count; p++)
                    {
                        if (currHitRenderer[p] == fadeHitRenderer[i])
                        {
                            currHitRenderer[p].material.shader = fadeHitShader[i];
                            if (currHitRenderer[p].material.HasProperty("_Color"))
                            {
                                float alpha = fadeHitShaderAlpha[i];
                                Color col = currHitRenderer[p].material.color;
                                col.a = alpha;
                                currHitRenderer[p].material.color = col;
                            }
                        }
                    }

                    fadeHitShader.RemoveAt(fadeHitShader.Count - 1);
                    fadeHitRenderer.RemoveAt(fadeHitRenderer.Count - 1);
                    fadeHitShaderAlpha.RemoveAt(fadeHitShaderAlpha.Count - 1);
                    fadeHitCollider.RemoveAt(fadeHitCollider.Count - 1);
                }
            }

            //results in found hits (saving their initial shader)
            for (int i = 0; i < fadeHits.Length; i++)
            {
                //Object has to be fade?
                RaycastHit hit = fadeHits[i];

                //Fading process
                List<Renderer> hitRenderer = new List<Renderer>();

                //Fade an object with one renderer component 
                if (hit.collider.renderer)
                    hitRenderer.Add(hit.collider.renderer);

                //Fade object with multiple renderer components
                if (hitRenderer.Count == 0)
                {
                    Component[] childRenderers = hit.collider.gameObject.GetComponentsInChildren(typeof(Renderer));
                    for (int j = 0; j < childRenderers.Length; j++)
                        hitRenderer.Add(childRenderers[j] as Renderer);
                }

                // A renderer already on the fade shader at fadeOutAlpha is skipped, so its faded
                // state never gets saved as the original.
                for (int k = 0; k < hitRenderer.Count; k++)
                {
                    //Fade only if not currently fading
                    if (hitRenderer[k].material.shader.name == fadeShader)
                        if (hitRenderer[k].material.color.a == fadeOutAlpha)
                            continue;

                    fadeHitCollider.Add(hit.collider);
                    fadeHitRenderer.Add(hitRenderer[k]);

                    if (hitRenderer[k])
                    {
                        fadeHitShader.Add(hitRenderer[k].material.shader);
                        // Materials without _Color are recorded with alpha 1.
                        if (hitRenderer[k].material.HasProperty("_Color"))
                            fadeHitShaderAlpha.Add(hitRenderer[k].material.color.a);
                        else
                            fadeHitShaderAlpha.Add(1);

                        // The shader is swapped first, and the faded alpha is then written to the
                        // material.
                        hitRenderer[k].material.shader = Shader.Find(fadeShader);

                        //Fade
                        float alpha = fadeOutAlpha;
                        Color col = hitRenderer[k].material.color;
                        col.a = alpha;
                        hitRenderer[k].material.color = col;
                    }
                }
            }
        }
    }
}
