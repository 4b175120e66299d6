/*
 * Holds a scene unit's root transform and animator. On first need, once, it gathers the renderers,
 * their per-renderer material copies and the Effect-layer child objects beneath it. The materials,
 * renderers and bodyEffects getters and each shader method call Refresh first, so these lists
 * exist before use. Shader swaps, the X-ray variant toggle and the ON_UI keyword act on that
 * gathered material list. The first ReplaceShader call records each material's shader so that
 * RecoverShaders can put it back. Named child lookups are cached, dynamic bones are found on the
 * first toggle, and the gathered materials are destroyed with the unit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class SceneUnitInfo : MonoBehaviour
{
    public uint id;
    public uint type;
    public bool debug = false;

    protected List<Material> mMaterials;
    protected List<Renderer> mRenderers;
    protected List<GameObject> mBodyEffects;
    protected Dictionary<string,Transform> mNodeMaps;
    protected Dictionary<Material, Shader> mOriginalShaders;
    

    /// <summary>
    /// In this class the flag is only ever set, never reset, so the lists show the hierarchy as it
    /// was at the first Refresh, and renderers added later are not picked up.
    /// </summary>
    protected bool initRenderers;

    protected Transform mainTS;
    protected Animator mAnimator;
    protected DynamicBone[] dynamicBones;

    protected bool uiRenderMode;
    protected bool useXRay;


    protected bool mEnabledDynmicBone = true;


    void Awake()
    {
        this.mainTS = this.transform;
        this.mAnimator = this.GetComponentInChildren<UnityEngine.Animator>();
    }

    void OnDestroy()
    {
        this.mBodyEffects = null;
        if (this.mMaterials != null)
        {
            // The per-renderer copies made by Renderer.materials are this unit's to free.
            foreach (Material mat in this.mMaterials)
            {
                Destroy(mat);
            }
        }
        this.mMaterials = null;
        this.mRenderers = null;
        this.mNodeMaps = null;
    }

    /// <summary>
    /// The setter acts only when the value changes, so setting the default true does nothing.
    /// </summary>
    public bool enabledDynmicBone
    {
        get
        {
            return this.mEnabledDynmicBone;
        }
        set
        {
            if (this.mEnabledDynmicBone != value)
            {
                this.mEnabledDynmicBone = value;
                if (dynamicBones == null)
                {
                    // Looked up only on the first change and then cached, so bones added later
                    // keep their own enabled state.
                    dynamicBones = mainTS.GetComponentsInChildren<DynamicBone>();
                }
                if (dynamicBones != null)
                {
                    for (int i = 0; i < dynamicBones.Length; ++i)
                    {
                        dynamicBones[i].enabled = mEnabledDynmicBone;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A null or empty name returns the root. The result of the first search for a name is stored
    /// whatever it is, so later calls with that name skip the search.
    /// </summary>
    public virtual Transform GetTransformNode(string nodeName)
    {
        if (!string.IsNullOrEmpty(nodeName))
        {
            if(mNodeMaps == null)
            {
                mNodeMaps = new Dictionary<string, Transform>();
            }
            if (mNodeMaps.ContainsKey(nodeName))
            {
                return mNodeMaps[nodeName];
            }
            else
            {
                Transform childTrans = TransformUtil.FindNode(mainTS, nodeName);
                mNodeMaps[nodeName] = childTrans;
                return childTrans;
            }
        }
        return mainTS;
    }

    public Animator animator
    {
        get
        {
            return this.mAnimator;
        }
    }



    public List<Material> materials
    {
        get
        {
            this.Refresh();
            return this.mMaterials;
        }
    }

    public List<Renderer> renderers
    {
        get
        {
            this.Refresh();
            return this.mRenderers;
        }
    }

    public List<GameObject> bodyEffects
    {
        get
        {
            this.Refresh();
            return this.mBodyEffects;
        }
    }

    public virtual void Refresh()
    {
        if (initRenderers) return;
        this.initRenderers = true;
        if (this.mMaterials == null)
        {
            this.mMaterials = new List<Material>();
        }
        else
        {
            this.mMaterials.Clear();
        }
        if (this.mRenderers == null)
        {
            this.mRenderers = new List<Renderer>();
        }
        else
        {
            this.mRenderers.Clear();
        }
        if (this.mBodyEffects == null)
        {
            this.mBodyEffects = new List<GameObject>();
        }
        else
        {
            this.mBodyEffects.Clear();
        }

        {
            // Fills mBodyEffects through OnCheckBodyEffect before the renderers are scanned.
            TransformUtil.Foreach(mainTS, OnCheckBodyEffect);
            int i, j;
            Material[] materials;
            int layerBit;
            var effectMask = 1 << LayerMask.NameToLayer("Effect");
            Renderer[] renders = base.GetComponentsInChildren<Renderer>(true);
            for (i = 0; i < renders.Length; ++i)
            {
                // Trail renderers, line renderers and renderers named like the shadow path are
                // skipped and get no shader changes.
                if (renders[i] is TrailRenderer || renders[i] is LineRenderer || renders[i].name == ResUrl.ShadowPath)
                {
                    continue;
                }
                layerBit = 1 << renders[i].gameObject.layer;
                // Renderers on the Effect layer are left out of the material list.
                if ((layerBit & effectMask) != 0)
                {
                    continue;
                }
                // Reading materials gives this renderer its own material instances, so later
                // shader and keyword changes affect only this unit.
                materials = renders[i].materials;
                if (materials != null && materials.Length != 0)
                {
                    if (renders[i].name == ResUrl.ShadowPath)
                    {
                        continue;
                    }
                    mRenderers.Add(renders[i]);
                    for (j = 0; j < materials.Length; ++j)
                    {
                        // Null material slots are skipped, but their renderer is still listed.
                        if (materials[j] == null) continue;
                        this.mMaterials.Add(materials[j]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The snapshot is taken only once, so RecoverShaders returns the shaders as they were at the
    /// first ReplaceShader call.
    /// </summary>
    private void RecordShaders()
    {
        if(mOriginalShaders == null)
        {
            Refresh();
            mOriginalShaders = new Dictionary<Material, Shader>();
            foreach(var m in mMaterials)
            {
                mOriginalShaders[m] = m.shader;
            }
        }
    }

    /// <summary>
    /// Does nothing if no snapshot was ever taken.
    /// </summary>
    public void RecoverShaders()
    {
        if(mOriginalShaders != null)
        {
            foreach(var kvp in mOriginalShaders)
            {
                kvp.Key.shader = kvp.Value;
            }
        }
    }

    public virtual void ReplaceShader(string shaderName)
    {
        Refresh();
        if (this.mMaterials != null)
        {
            RecordShaders();
            foreach (Material m in this.mMaterials)
            {
                // A material already on the target shader is left alone. If ShaderManager finds no
                // shader, the material keeps the one it has.
                if (m.shader.name != shaderName)
                {
                    Shader s = ShaderManager.Find(shaderName);
                    if (s)
                    {
                        m.shader = s;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works by name: a shader without _XRay gets the one named with _XRay appended, and one
    /// containing _XRay gets the name with every _XRay removed, for example Body and Body_XRay.
    /// Calling again with the same value does nothing, and a material whose counterpart is missing
    /// stays as it is.
    /// </summary>
    public virtual void ReplaceXRayShader(bool useXRay)
    {
        Refresh();
        if (this.mMaterials != null && this.useXRay != useXRay)
        {
            this.useXRay = useXRay;
            foreach (Material m in this.mMaterials)
            {
                string sn = m.shader.name;
                if (sn.IndexOf("_XRay") == -1)
                {
                    if (useXRay)
                    {
                        Shader s = ShaderManager.Find(sn + "_XRay");
                        if (s)
                        {
                            m.shader = s;
                        }
                    }
                }
                else
                {
                    if (!useXRay)
                    {
                        Shader s = ShaderManager.Find(sn.Replace("_XRay", ""));
                        if (s)
                        {
                            m.shader = s;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Adds or removes the ON_UI keyword on every gathered material; calling again with the same
    /// mode does nothing.
    /// </summary>
    public void SetUIRenderMode(bool uiRenderMode)
    {
        Refresh();
        if (this.mMaterials != null && this.uiRenderMode != uiRenderMode)
        {
            this.uiRenderMode = uiRenderMode;
            foreach (Material m in this.mMaterials)
            {
                if (uiRenderMode)
                    m.EnableKeyword("ON_UI");
                else
                    m.DisableKeyword("ON_UI");
            }
        }
    }

    /// <summary>
    /// Effect-layer nodes are collected and return false, and all other nodes return true.
    /// </summary>
    protected virtual bool OnCheckBodyEffect(Transform childNode)
    {
        if (childNode.gameObject.layer == LayerMask.NameToLayer("Effect"))
        {
            this.mBodyEffects.Add(childNode.gameObject);
            return false;
        }
        return true;
    }

}
