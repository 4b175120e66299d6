using UnityEngine;

/// <summary>
/// One grass sprite's placement as stored in InteractGrass.datas.
/// </summary>
[System.Serializable]
public class GrassData
{
    public Vector3 pos;
    public Vector2 size;
    public float angle;
    public int texIndexU;
    public int texIndexV;
    public float elastic;
    public int vertIndex;
}
