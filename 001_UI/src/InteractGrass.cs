/*
 * Builds one mesh of grass blades over a grid of width by height cells that starts at the
 * transform and extends along +x and +z, and animates blades when a push lands on them. GenGrass
 * scatters blades with a centre-weighted chance, snaps each to the "Scene" ground by raycast and
 * files it into the cell beneath it through GenSprite. InitVertex then walks the cells in order,
 * writing four vertices and two triangles per blade and storing each blade's vertIndex. AddForce
 * hands a push to the cell under a point, and Update eases the blades of cells in _grassMovedList
 * back to rest by rewriting the colours of their top vertices. InitProp must run before anything
 * is placed, because it rebuilds the cell list and refiles the blades held in datas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InteractGrass : MonoBehaviour
{
    public static bool editorMode;
    /// <summary>
    /// Cells in row-major order, so the cell at column c and row r sits at index r * width + c;
    /// InitProp rebuilds this list.
    /// </summary>
    private List<GrassBlock> _grassList;
    public Material sharedMat;
    public Mesh mesh;
    private Vector3[] _vertices;
    private Vector2[] _uvs;
    [SerializeField][HideInInspector]
    private Vector2[] _uvs2;
    private int[] _triangles;
    [SerializeField][HideInInspector]
    private Color[] _meshColors;
    [HideInInspector]
    public GrassData[] datas;
    public Texture2D[] tex;
    public int texIndexU;
    public int texIndexV;
    public bool randomTex;
    public int grassCount;
    /// <summary>
    /// Width of one texture tile in UV space, 1 / texNum; texNum 3 gives 0.333.
    /// </summary>
    private float _texDis;
    public float timeSpeed = 1f;
    public int texNum = 3; // spilt texture
    public int width = 20; // Block num in X
    public int height = 20; // Block num in Z
    public int blockSize = 1; // single block grassBlock size
    public float pro = 1f; // the density of the grass
    public int grassNum = 8000;
    public float grassHeight = 1.2f;
    public float grassWidth = 1f;
    public float grassHeightRandomVal = 0.2f;
    public float grassElastic = 2.5f;
    public float grassElasticRandom = 0.5f;
    /// <summary>
    /// Cells handed to CheckForce; Update animates the blades of each listed cell and removes the
    /// cell once all of them settle.
    /// </summary>
    private List<GrassBlock> _grassMovedList = new List<GrassBlock>();
    private float _widthM;
    private float _heightM;
    private int _blockCount;
    private Vector3 _center;


    public void ClearGrass()
    {
        // With grassNum 0 the scatter loop places nothing and InitVertex builds zero-length
        // arrays, leaving an empty mesh; grassNum then goes back to 8000 whatever it was before.
        grassNum = 0;
        GenGrass();
        grassNum = 8000;
    }

    public Vector3 GetCenter()
    {
        return this._center;
    }

 

    public void GenGrass()
    {
        Debug.Log("11");
        // Cleared before InitProp so that no earlier blades are refiled and the grass is built
        // from scratch.
        this.datas = null;
        base.gameObject.tag = "Grass";
        base.gameObject.layer = LayerMask.NameToLayer("SceneInteract");
        // Must come before the collider is sized, since _widthM and _heightM are set here.
        this.InitProp();
        if (this.sharedMat == null)
        {
            this.sharedMat = new Material(Shader.Find("Custom/Scene/Grass"));
        }
        // Needs at least one texture in tex, otherwise indexing it throws.
        this.sharedMat.mainTexture = this.tex[0];
        if (this.mesh == null)
        {
            this.mesh = new Mesh();
            this.mesh.name = "Grass";
            MeshFilter meshFilter = base.gameObject.GetComponent<MeshFilter>();
            if (meshFilter == null)
            {
                meshFilter = base.gameObject.AddComponent<MeshFilter>();
            }
            meshFilter.sharedMesh = this.mesh;
        }
        else
        {
            this.mesh.Clear();
        }
        MeshRenderer meshRenderer = base.gameObject.GetComponent<MeshRenderer>();
        if (meshRenderer == null)
        {
            meshRenderer = base.gameObject.AddComponent<MeshRenderer>();
        }
        meshRenderer.sharedMaterial = this.sharedMat;
        BoxCollider boxCollider = base.gameObject.GetComponent<BoxCollider>();
        if (boxCollider == null)
        {
            boxCollider = base.gameObject.AddComponent<BoxCollider>();
        }
        // The collider covers the whole grid at 0.1 thickness, and its centre is offset by half
        // the size because the grid starts at the transform origin.
        boxCollider.size = new Vector3(this._widthM, 0.1f, this._heightM);
        boxCollider.center = new Vector3(this._widthM * 0.5f, 0f, this._heightM * 0.5f);
        // grassNum counts attempts, not blades; grassCount below holds the number actually placed,
        // and the unused quads keep all-zero vertices and indices.
        for (int i = 0; i < this.grassNum; i++)
        {
            Vector3 localPos = new Vector3(UnityEngine.Random.Range(0f, this._widthM), 0f, UnityEngine.Random.Range(0f, this._heightM));
            // Tent weight that is 1 at the grid centre and 0 at the edges; with _widthM 20 and
            // _heightM 20, x = 5 and z = 10 give 0.5 * 1 = 0.5, so the chance is 0.25 * pro.
            float weight = (1f - Mathf.Abs(localPos.x - 0.5f * this._widthM) * 2f / this._widthM) * (1f - Mathf.Abs(localPos.z - 0.5f * this._heightM) * 2f / this._heightM);
            if (InteractGrass.GetChance(weight * weight * this.pro))
            {
                Vector3 position = base.transform.position;
                // Casts in world space from 200 above, then converts back to local coordinates so
                // the blade's y sits on the ground.
                localPos = InteractGrass.GetRealPos(localPos + position, Vector3.down, 200f, 50f) - position;
                this.GenSprite(localPos);
            }
        }
        this.InitVertex();
        this.grassCount = this.datas.Length;
    }

    public static bool GetChance(float percent) {
        // Range on floats includes both ends, so a percent of 1 or more always succeeds.
        return UnityEngine.Random.Range(0f, 1f) <= percent;
    }

    public void InitProp()
    {
        this._widthM = this.width * this.blockSize;
        this._heightM = this.height * this.blockSize;
        this._blockCount = this.width * this.height;
        this._texDis = 1f / this.texNum;
        // World position of the grid centre, halfway across both axes.
        this._center = base.transform.position + Vector3.right * this._widthM / 2f + Vector3.forward * this._heightM / 2f;
        this._grassList = new List<GrassBlock>();
        // Cells still moving belong to the old grid, whose vertex indices are gone.
        this._grassMovedList.Clear();
        // Rows are the outer loop so each cell's list index matches row * width + column.
        for (int i = 0; i < this.height; i++)
        {
            for (int j = 0; j < this.width; j++)
            {
                this._grassList.Add(new GrassBlock(j, i, this.width));
            }
        }
        if (this.datas != null)
        {
            foreach (GrassData data in this.datas)
            {
                this.AddSprite(data);
            }
        }
    }

    public void AddForce(Vector3 pos, float power, int range, float lerp, Vector3 moveDir)
    {
        Vector3 localPos = pos - base.transform.position;
        Vector2 flatPos = new Vector2(localPos.x, localPos.z);
        // The int cast truncates toward zero, so a local x between -1 and 0 still maps to column
        // 0. For example, blockSize 1 and local (3.7, 5.2) give column 3, row 5 and index 5 * 20 +
        // 3 = 103 when width is 20.
        int column = (int)(flatPos.x / this.blockSize);
        int row = (int)(flatPos.y / this.blockSize);
        int index = row * this.width + column;
        // The column test keeps an x past the right edge from wrapping into the next row's cell.
        if (column >= 0 && column < this.width && index >= 0 && this._grassList.Count > index)
        {
            this._grassList[index].CheckForce(range, flatPos, power, this.width, this.height, lerp, this._grassList, this._grassMovedList, moveDir, localPos);
        }
    }

    public void GenGrassAtPos(int count, float range, Vector3 pos)
    {
        if (this._grassList == null)
        {
            this.InitProp();
        }
        // Raised before placing so InitVertex sizes its arrays for the new blades; blades that
        // land outside the grid still count.
        this.grassNum += count;
        for (int i = 0; i < count; i++)
        {
            Vector3 position = base.transform.position;
            // Random offset inside a square of half-size range around pos, made local to the
            // transform.
            Vector3 localPos = new Vector3(UnityEngine.Random.Range(-range, range), 0f, UnityEngine.Random.Range(-range, range)) + pos - position;
            localPos = InteractGrass.GetRealPos(localPos + position, Vector3.down, 200f, 50f) - position;
            this.GenSprite(localPos);
        }
        this.InitVertex();
        this.grassCount = this.datas.Length;
    }

    /// <summary>
    /// Starts distance units back along -dir and casts distance + len forward, so ground up to len
    /// beyond pos is still found. On a miss the result keeps pos.y.
    /// </summary>
    public static Vector3 GetRealPos(Vector3 pos, Vector3 dir, float distance = 200f, float len = 50f)
    {
        Vector3 point = pos - dir * distance;
        float y = pos.y;
        RaycastHit raycastHit;
        Ray ray = new Ray(point, dir);
        if (Physics.Raycast(ray, out raycastHit, distance + len, 1 << LayerMask.NameToLayer("Scene")))
        {
            y = raycastHit.point.y;
        }
        // With dir straight down, x and z equal those of pos and only y changes to the hit height.
        point.y = y;
        return point;
    }

    public void DeleteGrassAtPos(float range, Vector3 pos)
    {
        if (this._grassList == null)
        {
            this.InitProp();
        }
        Vector3 position = base.transform.position;
        Vector3 localPos = pos - position;
        int column = (int)(localPos.x / this.blockSize);
        int row = (int)(localPos.z / this.blockSize);
        int index = row * this.width + column;
        if (column >= 0 && column < this.width && index >= 0 && this._grassList.Count > index)
        {
            // CheckDelete's return value is subtracted from grassNum, so the rebuilt arrays shrink
            // to match.
            this.grassNum -= this._grassList[index].CheckDelete(range, new Vector2(localPos.x, localPos.z), this.width, this.height, this._grassList);
            if (this.mesh != null)
            {
                // Cleared before the smaller vertex array is assigned, because the old triangles
                // would still point past its end.
                this.mesh.Clear();
            }
            this.InitVertex();
            this.grassCount = this.datas.Length;
        }
    }


    /// <summary>
    /// Toggles the _WIND_ON keyword on the shared material, which affects every renderer using it.
    /// </summary>
    public void SetCload(bool value)
    {
        if (this.sharedMat != null)
        {
            if (value)
            {
                this.sharedMat.EnableKeyword("_WIND_ON");
            }
            else
            {
                this.sharedMat.DisableKeyword("_WIND_ON");
            }
        }
    }

    public void RefreshVertex()
    {
        // Puts every blade back to its rest colours, using the quad layout of four vertices per
        // blade; the arrays and mesh must already exist from InitVertex.
        for (int i = 0; i < this._meshColors.Length / 4; i++)
        {
            this._meshColors[i * 4] = new Color(1f, 0f, 0f, UnityEngine.Random.Range(0f, 1f));
            this._meshColors[i * 4 + 1] = new Color(1f, 0f, 0f, UnityEngine.Random.Range(0f, 1f));
            this._meshColors[i * 4 + 2] = new Color(0f, 0f, 0f, 0f);
            this._meshColors[i * 4 + 3] = new Color(0f, 0f, 0f, 0f);
        }
        this.mesh.colors = this._meshColors;
        for (int i = 0; i < this._uvs2.Length / 4; i++)
        {
            // Sets the uv2 y to 0 here, whereas InitVertex gives each blade a random y.
            this._uvs2[i * 4] = new Vector2(1f, 0f);
            this._uvs2[i * 4 + 1] = new Vector2(1f, 0f);
            this._uvs2[i * 4 + 2] = new Vector2(1f, 0f);
            this._uvs2[i * 4 + 3] = new Vector2(1f, 0f);
        }
        this.mesh.uv2 = this._uvs2;
    }

    /// <summary>
    /// Makes one blade with random height, angle in [0, pi), tile and elasticity, and files it in
    /// the cell under pos; a blade outside the grid is dropped.
    /// </summary>
    public void GenSprite(Vector3 pos)
    {
        GrassSprite grassSprite = new GrassSprite();
        GrassData data = new GrassData();
        data.pos = pos;
        data.size = new Vector2(this.grassWidth, this.grassHeight + UnityEngine.Random.Range(-this.grassHeightRandomVal, this.grassHeightRandomVal));
        data.angle = UnityEngine.Random.Range(0f, Mathf.PI);
        // The integer overload of Range excludes its maximum, so tiles run from 0 to texNum - 1.
        data.texIndexU = (this.randomTex ? UnityEngine.Random.Range(0, this.texNum) : this.texIndexU);
        data.texIndexV = (this.randomTex ? UnityEngine.Random.Range(0, this.texNum) : this.texIndexV);
        // Floored at 0.01 so that every blade's force still decays in Update.
        data.elastic = Mathf.Max(0.01f, this.grassElastic + UnityEngine.Random.Range(-this.grassElasticRandom, this.grassElasticRandom));
        grassSprite.data = data;
        grassSprite.flatPos = new Vector2(pos.x, pos.z);
        int column = (int)(pos.x / this.blockSize);
        int row = (int)(pos.z / this.blockSize);
        int index = row * this.width + column;
        if (column >= 0 && column < this.width && index >= 0 && this._grassList.Count > index)
        {
            this._grassList[index].AddGrass(grassSprite);
        }
    }

    public void AddSprite(GrassData data)
    {
        GrassSprite grassSprite = new GrassSprite();
        // The passed data object is kept as is; InitVertex later overwrites its vertIndex.
        grassSprite.data = data;
        grassSprite.flatPos = new Vector2(data.pos.x, data.pos.z);
        int column = (int)(data.pos.x / this.blockSize);
        int row = (int)(data.pos.z / this.blockSize);
        int index = row * this.width + column;
        if (column >= 0 && column < this.width && index >= 0 && this._grassList.Count > index)
        {
            this._grassList[index].AddGrass(grassSprite);
        }
    }

    private void InitVertex()
    {
        this._vertices = new Vector3[this.grassNum * 4];
        this._uvs = new Vector2[this.grassNum * 4];
        this._uvs2 = new Vector2[this.grassNum * 4];
        this._triangles = new int[this.grassNum * 6];
        this._meshColors = new Color[this.grassNum * 4];
        List<GrassData> list = new List<GrassData>();
        int placed = 0;
        for (int i = 0; i < this._blockCount; i++)
        {
            List<GrassSprite> content = this._grassList[i].content;
            int count = content.Count;
            for (int j = 0; j < count; j++)
            {
                GrassSprite grassSprite = content[j];
                // The running count of blades already written gives a packed vertex base, and
                // storing it in vertIndex lets Update find the blade's colours later.
                int vert = (placed + j) * 4;
                grassSprite.data.vertIndex = vert;
                list.Add(grassSprite.data);
                // Half of the blade width laid along the angle: angle 0 points it along +z and pi
                // / 2 along +x.
                Vector3 halfWidth = Vector3.right * grassSprite.data.size.x * 0.5f * Mathf.Sin(grassSprite.data.angle) + Vector3.forward * grassSprite.data.size.x * 0.5f * Mathf.Cos(grassSprite.data.angle);
                Vector3 heightOffset = Vector3.up * grassSprite.data.size.y;
                // Vertex order is top-left, top-right, bottom-left, bottom-right, which the
                // triangles and colours rely on.
                this._vertices[vert] = grassSprite.data.pos - halfWidth + heightOffset;
                this._vertices[vert + 1] = grassSprite.data.pos + halfWidth + heightOffset;
                this._vertices[vert + 2] = grassSprite.data.pos - halfWidth;
                this._vertices[vert + 3] = grassSprite.data.pos + halfWidth;
                // Corner of the chosen tile; texNum 3 and texIndexU 2 give u from 0.667 to 1.
                float u = grassSprite.data.texIndexU * this._texDis;
                float v = grassSprite.data.texIndexV * this._texDis;
                this._uvs[vert] = new Vector2(u, v + this._texDis);
                this._uvs[vert + 1] = new Vector2(u + this._texDis, v + this._texDis);
                this._uvs[vert + 2] = new Vector2(u, v);
                this._uvs[vert + 3] = new Vector2(u + this._texDis, v);
                // One random value per blade in [0, 0.5], shared by all four of its vertices.
                float uv2Y = UnityEngine.Random.Range(0f, 0.5f);
                this._uvs2[vert] = new Vector2(1f, uv2Y);
                this._uvs2[vert + 1] = new Vector2(1f, uv2Y);
                this._uvs2[vert + 2] = new Vector2(1f, uv2Y);
                this._uvs2[vert + 3] = new Vector2(1f, uv2Y);
                int tri = (placed + j) * 6;
                // Two triangles, (0, 1, 2) and (1, 3, 2), cover the quad.
                this._triangles[tri] = vert;
                this._triangles[tri + 1] = vert + 1;
                this._triangles[tri + 2] = vert + 2;
                this._triangles[tri + 3] = vert + 1;
                this._triangles[tri + 4] = vert + 3;
                this._triangles[tri + 5] = vert + 2;
                // Only the top two vertices get red 1 and a random alpha; the bottom two stay
                // zero.
                this._meshColors[vert] = new Color(1f, 0f, 0f, UnityEngine.Random.Range(0f, 1f));
                this._meshColors[vert + 1] = new Color(1f, 0f, 0f, UnityEngine.Random.Range(0f, 1f));
                this._meshColors[vert + 2] = new Color(0f, 0f, 0f, 0f);
                this._meshColors[vert + 3] = new Color(0f, 0f, 0f, 0f);
            }
            placed += count;
        }
        // Vertices are assigned before triangles so that the new indices refer to vertices that
        // already exist.
        this.mesh.vertices = this._vertices;
        this.mesh.colors = this._meshColors;
        this.mesh.uv = this._uvs;
        this.mesh.uv2 = this._uvs2;
        this.mesh.triangles = this._triangles;
        this.mesh.RecalculateBounds();
        this.datas = list.ToArray();
    }

    private void Awake()
    {
        this.InitProp();
    }

    private void Update()
    {
        float deltaTime = Time.deltaTime;
        bool changed = false;
        int count = this._grassMovedList.Count;
        // Walks backward so that RemoveAt(i) does not skip the next cell.
        for (int i = count - 1; i >= 0; i--)
        {
            GrassBlock grassBlock = this._grassMovedList[i];
            changed = true;
            int bladeCount = grassBlock.content.Count;
            int settled = 0;
            for (int j = 0; j < bladeCount; j++)
            {
                GrassSprite grassSprite = grassBlock.content[j];
                float elastic = grassSprite.data.elastic;
                if (grassSprite.end)
                {
                    settled++;
                }
                else
                {
                    // Each component loses forceDir * deltaTime * timeSpeed * elastic; for
                    // example, 1 with deltaTime 0.02, timeSpeed 1 and elastic 2.5 drops to 0.95. A
                    // step that would overshoot past zero flips the sign, so the component is set
                    // to 0 instead.
                    float decayed = grassSprite.forceDir.x - grassSprite.forceDir.x * deltaTime * this.timeSpeed * elastic;
                    grassSprite.forceDir.x = ((Mathf.Sign(decayed) == Mathf.Sign(grassSprite.forceDir.x)) ? decayed : 0f);
                    decayed = grassSprite.forceDir.y - grassSprite.forceDir.y * deltaTime * this.timeSpeed * elastic;
                    grassSprite.forceDir.y = ((Mathf.Sign(decayed) == Mathf.Sign(grassSprite.forceDir.y)) ? decayed : 0f);
                    // The shown bend eases toward the decaying force at a rate of deltaTime * the
                    // cell's lerp.
                    grassSprite.forceDirVar = Vector2.Lerp(grassSprite.forceDirVar, grassSprite.forceDir, deltaTime * grassBlock.lerp);
                    grassSprite.timer += deltaTime;
                    // The smoothed bend goes into green and blue and the blade's time into alpha,
                    // on the top two vertices only.
                    Color color = new Color(1f, grassSprite.forceDirVar.x, grassSprite.forceDirVar.y, grassSprite.timer);
                    this._meshColors[grassSprite.data.vertIndex] = color;
                    this._meshColors[grassSprite.data.vertIndex + 1] = color;
                    // A blade settles once both smoothed components fall below 0.01, and its timer
                    // is reset.
                    if (Mathf.Abs(grassSprite.forceDirVar.x) < 0.01f && Mathf.Abs(grassSprite.forceDirVar.y) < 0.01f)
                    {
                        grassSprite.end = true;
                        grassSprite.timer = 0f;
                        settled++;
                    }
                }
            }
            // A cell with no blades matches at once (0 == 0) and is removed. Otherwise every blade
            // must be settled, and its top colours then return to the random rest values.
            if (settled == bladeCount)
            {
                grassBlock.hasPower = false;
                for (int k = 0; k < grassBlock.content.Count; k++)
                {
                    GrassSprite grassSprite = grassBlock.content[k];
                    this._meshColors[grassSprite.data.vertIndex] = new Color(1f, 0f, 0f, UnityEngine.Random.Range(0f, 1f));
                    this._meshColors[grassSprite.data.vertIndex + 1] = new Color(1f, 0f, 0f, UnityEngine.Random.Range(0f, 1f));
                }
                this._grassMovedList.RemoveAt(i);
            }
        }
        // Colours are uploaded only when at least one cell was processed this frame.
        if (changed)
        {
            this.mesh.colors = this._meshColors;
        }
    }
}
