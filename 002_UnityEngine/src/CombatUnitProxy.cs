/*
 * Adds combat presentation to moving units. This covers a scripted skill motion and a second
 * material loaded by URL and stacked on the main body's skinned mesh. It also covers real-time
 * shadow casting from the main body's collider, and timed material effects such as flash
 * brightness and dissolve, run through one MaterialUpdateMgr that Update ticks. Each effect keeps
 * a handle while it runs, so a second start is ignored until its end callback clears the handle.
 * Release clears the manager and handles, then ends the motion without firing its callback.
 */
using Message.Protocol.EC;
using UnityEngine;

public class CombatUnitProxy : MoveUnitProxy
{
    // 角色移动控制--技能中使用
    protected MotionControl mMotionControl;

    // 材质动态管理

    protected MaterialUpdateMgr materialUpdateMgr;
    protected MaterialUpdateMgr.MaterialProperties mFlickMaterialProperties;
    protected MaterialUpdateMgr.MaterialProperties mDissolveMaterialProperties;
    /// <summary>
    /// Cached shader property ID, so BeginDissolve does not look up the name for every material.
    /// </summary>
    int _DissolveColorID = Shader.PropertyToID("_DissolveColor");
    public CombatUnitProxy() : base()
    {
        materialUpdateMgr = new MaterialUpdateMgr();
    }

    public override void Reset()
    {
        base.Reset();
        if (mMotionControl != null)
        {
            mMotionControl.Reset();
        }
    }

    // 鬼影

    public void StartGhostShadow(Color color,float duration = 2f, float interval = 0.1f, float intension = 1f)
    {

    }

    public void EndGhostShadow()
    {

    }

   
    #region 附加材质
    private string mAttachMatUrl;
    private Material mAttachMat;
    private LoadTaskItem mAttachMatLoadTask;
    
    /// <summary>
    /// The body part may load after the material does, so the material is applied again once the
    /// BODY part arrives.
    /// </summary>
    public override void OnBodyPartLoaded(BodyPart part)
    {
        base.OnBodyPartLoaded(part);
        if(part.bodyType == EM_BODYPART.BODY)
        {
            AttachMat2MeshRenderer();
        }
    }

    public void AttachMaterial(string matUrl)
    {
        // The same URL is ignored, which is why DeAttachMaterial clears the URL to allow attaching
        // it again; a new URL cancels a load still pending.
        if(mAttachMatUrl != matUrl)
        {
            if (mAttachMatLoadTask != null)
            {
                mAttachMatLoadTask.Dispose();
                mAttachMatLoadTask = null;
            }
            mAttachMatUrl = matUrl;
            mAttachMatLoadTask = SingletonMonoBehaviour<LoaderManager>.Instance.Load(mAttachMatUrl, delegate (LoadedAssetBundle ab, object args)
            {
                // Cleared first to mark that no load is pending; a null bundle leaves the current
                // material as is.
                mAttachMatLoadTask = null;
                if (ab != null)
                {
                    mAttachMat = ab.LoadAsset<Material>(ab.assetName);
                    AttachMat2MeshRenderer();
                }
            }, null);
        } 
    }

    protected void AttachMat2MeshRenderer()
    {
        if (mAttachMat != null && mainBodyPart != null && mainBodyPart.sceneUnitInfo != null)
        {
            // Only the first SkinnedMeshRenderer is changed. The new array is always [first
            // material, mAttachMat], so repeated calls replace the second slot instead of
            // stacking.
            foreach (Renderer renderer in mainBodyPart.sceneUnitInfo.renderers)
            {
                if (renderer is SkinnedMeshRenderer)
                {
                    renderer.materials = new Material[]
                    {
                            renderer.material
                        ,
                            mAttachMat
                    };
                    break;
                }
            }
        }
    }

    public void DeAttachMaterial()
    {
        // A load still pending is cancelled too, so its material does not attach later.
        if (mAttachMatLoadTask != null)
        {
            mAttachMatLoadTask.Dispose();
            mAttachMatLoadTask = null;
            mAttachMatUrl = null;
        }
        if (mAttachMat != null)
        {
            
            // The renderer is cut back to its first material before the asset is destroyed.
            if (mainBodyPart != null && mainBodyPart.sceneUnitInfo != null)
            {
                foreach (Renderer renderer in mainBodyPart.sceneUnitInfo.renderers)
                {
                    if (renderer is SkinnedMeshRenderer)
                    {
                        renderer.materials = new Material[]
                        {
                            renderer.material
                        };
                        break;
                    }
                }
            }
            GameObject.Destroy(mAttachMat);
            mAttachMat = null;
            // Cleared so a later AttachMaterial with the same URL loads again.
            mAttachMatUrl = null;
        }
    }

    #endregion

    #region 角色在技能表现中的移动
    /// <summary>
    /// The MotionControl is made on first use. A running motion ends with its callback before the
    /// control is reset and reused, and walkableCheck is stored as crossNotWalkable.
    /// </summary>
    public void BeginMotion(float speed, float endSpeed, float moveTime, bool walkableCheck, Vector3 targetPos, MotionControl.OnMotionEnd OnMotionEnd)
    {
        if (mMotionControl == null)
        {
            mMotionControl = new MotionControl();
        }

        if (mMotionControl.active)
        {
            mMotionControl.End(true);
        }

        mMotionControl.Reset();
        mMotionControl.speed = speed;
        mMotionControl.endSpeed = endSpeed;
        mMotionControl.executor = this;
        mMotionControl.targetPos = targetPos;
        mMotionControl.crossNotWalkable = walkableCheck;
        mMotionControl.SetEndCallback(OnMotionEnd);
        mMotionControl.Start();
    }

    public void EndMotion(bool callBack = true)
    {
        if (mMotionControl != null)
            mMotionControl.End(callBack);
    }

    /// <summary>
    /// Binding happens only while a motion is active; otherwise the call does nothing.
    /// </summary>
    public void AddBindMotion(BaseUnitProxy target)
    {
        if (IsMotion())
        {
            mMotionControl.AddBindMotion(target);
        }
    }

    public bool IsMotion()
    {
        return !(mMotionControl == null || mMotionControl.active == false);
    }

    #endregion

    /// <summary>
    /// Per frame: base movement and body parts first, then the skill motion, then the material
    /// effects.
    /// </summary>
    public override void Update(float dt)
    {
        base.Update(dt);
        if (mMotionControl != null)
        {
            mMotionControl.OnUpdate(dt);
        }
        materialUpdateMgr.Update(dt);
    }
    public void AddRealTimeShadow(Vector3 castDir)
    {
        // Removes every existing caster, so this unit's main body collider becomes the only and
        // main caster, with the cast radius set to 12.
        if (ShadowManager.Instance != null && mMainBodyPart != null && mMainBodyPart.collider != null)
        {
            ShadowManager.Instance.RemoveAllCaster();
            ShadowManager.Instance.AddCaster(mMainBodyPart.collider);
            ShadowManager.Instance.SetMainCaster(mMainBodyPart.collider.gameObject);
            ShadowManager.Instance.SetShadowCastDir(castDir);
            ShadowManager.Instance.maxCastRadius = 12;
        }
    }

    public void RemoveRealTimeShadow()
    {
        if(ShadowManager.Instance != null && mMainBodyPart != null && mMainBodyPart.collider != null)
        {
            ShadowManager.Instance.RemoveCaster(mMainBodyPart.collider);
        }
    }

    #region 闪光
    /// <summary>
    /// 特殊效果--爆闪
    /// </summary>
    public virtual void BeginFlicker(float intensity = 15f, float flickerTime = 500f)
    {
        // One flash at a time: the handle stays set until OnFlickEnd clears it. Inactive units and
        // bodies without materials are skipped.
        if (mFlickMaterialProperties != null)
            return;

        if (mMainBodyPart == null || mState == State.DEACTIVE)
            return;

        if (mainBodyPart.sceneUnitInfo != null && mainBodyPart.sceneUnitInfo.materials.Count > 0)
        {
            // The flickerTime argument is never passed on; fixed step values are used instead.
            mFlickMaterialProperties = materialUpdateMgr.BeginUpdateProperty(mainBodyPart.sceneUnitInfo.materials,"_Brightness", intensity, 0.005f, 0.2F, OnFlickEnd);
        }
    }

    protected virtual void OnFlickEnd()
    {
        mFlickMaterialProperties = null;
    }
    #endregion

    #region 溶解之_DissolveAmount
    public virtual void BeginDissolve(Color color, float dissolveAmount = 1f, float dissolveTime = 1.5f)
    {
        if (mDissolveMaterialProperties != null)
            return;

        if (mMainBodyPart == null || mState == State.DEACTIVE)
            return;

        if (mainBodyPart.sceneUnitInfo != null && mainBodyPart.sceneUnitInfo.materials.Count > 0)
        {
            // The dissolve colour is set only on materials that have the property, before the
            // amount animation starts on the material list.
            foreach (Material mat in mainBodyPart.sceneUnitInfo.materials)
            {
                if (mat.HasProperty(_DissolveColorID))
                {
                    mat.SetColor(_DissolveColorID, color);
                }
            }
            mDissolveMaterialProperties = materialUpdateMgr.BeginUpdateProperty(mainBodyPart.sceneUnitInfo.materials, "_DissolveAmount", dissolveAmount, dissolveTime,-1, OnDissolveEnd);
        }
    }

    /// <summary>
    /// Clearing the handle lets BeginDissolve start again.
    /// </summary>
    protected virtual void OnDissolveEnd()
    {
        mDissolveMaterialProperties = null;
    }
    #endregion

    public override void OnBeforeRelease()
    {
        if (mAttachMatLoadTask != null)
        {
            mAttachMatLoadTask.Dispose();
            mAttachMatLoadTask = null;
        }
        DeAttachMaterial();
        RemoveRealTimeShadow();
    }

    /// <summary>
    /// Handles are cleared after the manager so new effects can start on a reused instance.
    /// EndMotion(false) stops a skill motion without calling its end callback.
    /// </summary>
    public override void Release()
    {
        materialUpdateMgr.Clear(); 
        mDissolveMaterialProperties = null;
        mFlickMaterialProperties = null;
        base.Release();
        EndMotion(false);
        EndGhostShadow();

    }
}
