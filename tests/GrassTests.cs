/*
 * Builds InteractGrass fields over box-collider ground on the Scene layer, then checks three
 * things: the blade mesh, bending from AddForce and from mouse drags, and adding and deleting
 * blades at a point. Each blade owns 4 consecutive vertices and 6 triangle indices starting at
 * GrassData.vertIndex. In these tests, colour g follows the bend along x and b the bend along z,
 * with (1, 0, 0) at rest. The private moved list is read by reflection to see which cells are
 * still bending.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GrassTests
{
    static readonly Vector3 Origin = new Vector3(10f, 0.5f, 10f);

    // A 4 x 4 field of unit cells at Origin over "Scene" ground whose top is at y = -1.
    static InteractGrass Field(int grassNum)
    {
        var ground = new GameObject("Ground");
        ground.layer = LayerMask.NameToLayer("Scene");
        // The box is 1 high and centred at y −1.5, so its top is at −1, which is 1.5 below Origin.
        // Blades are therefore expected at local y −1.5.
        ground.transform.position = new Vector3(12f, -1.5f, 12f);
        ground.AddComponent<BoxCollider>().size = new Vector3(40f, 1f, 40f);
        var grass = new GameObject("Grass").AddComponent<InteractGrass>();
        grass.transform.position = Origin;
        grass.width = 4;
        grass.height = 4;
        grass.grassNum = grassNum;
        // No elastic randomness, so every blade bends by exactly the amounts the tests compute.
        grass.grassElasticRandom = 0f;
        grass.tex = new[] { new Texture2D(4, 4) };
        grass.GenGrass();
        return grass;
    }

    static int Moved(InteractGrass grass)
    {
        // Looked up by name, so renaming the private field breaks these tests.
        var f = typeof(InteractGrass).GetField("_grassMovedList", BindingFlags.NonPublic | BindingFlags.Instance);
        return ((List<GrassBlock>)f.GetValue(grass)).Count;
    }

    static Vector3 Bottom(InteractGrass grass, GrassData d)
    {
        // Vertices 2 and 3 are the blade's bottom edge, and their midpoint should sit on the
        // blade's pos.
        return (grass.mesh.vertices[d.vertIndex + 2] + grass.mesh.vertices[d.vertIndex + 3]) * 0.5f;
    }

    [Fact]
    public void FieldIsBuiltBentAndSettles()
    {
        Engine.Clear();
        var grass = Field(400);
        Assert.True(grass.grassCount > 0);
        Assert.Equal(grass.datas.Length, grass.grassCount);
        // 400 blades × 4 = 1600 vertices, and 400 × 6 = 2400 triangle indices.
        Assert.Equal(1600, grass.mesh.vertices.Length);
        Assert.Equal(1600, grass.mesh.colors.Length);
        Assert.Equal(1600, grass.mesh.uv2.Length);
        Assert.Equal(2400, grass.mesh.triangles.Length);
        Assert.True(grass.CompareTag("Grass"));
        Assert.Equal("Custom/Scene/Grass", grass.GetComponent<MeshRenderer>().sharedMaterial.shader.name);
        Assert.Same(grass.mesh, grass.GetComponent<MeshFilter>().sharedMesh);
        int lastCell = 0;
        for (int i = 0; i < grass.datas.Length; i++)
        {
            GrassData d = grass.datas[i];
            Assert.Equal(i * 4, d.vertIndex);
            Assert.Equal(-1.5f, d.pos.y, 3);
            Assert.True(Vector3.Distance(d.pos, Bottom(grass, d)) < 1e-4f);
            // pos is local, so x and z run from 0 to 4, and this is the cell number counted row by
            // row. Non-decreasing cells mean blades are stored in cell order.
            int cell = (int)d.pos.z * 4 + (int)d.pos.x;
            Assert.True(cell >= lastCell);
            lastCell = cell;
        }

        // Range 1 around cell (2, 2): cells 1..3 on both axes, pushed along +x by 2 / (1 + distance).
        Vector2 at = new Vector2(2.5f, 2.5f);
        grass.AddForce(Origin + new Vector3(at.x, 0f, at.y), 2f, 1, 4f, Vector3.right * 3f);
        // A range of 1 covers the 3 × 3 cells from 1 to 3, hence 9 moved entries.
        Assert.Equal(9, Moved(grass));
        Engine.Step(0.1f);
        foreach (GrassData d in grass.datas)
        {
            Color c = grass.mesh.colors[d.vertIndex];
            bool near = d.pos.x >= 1f && d.pos.z >= 1f;
            // forceDir decays by 1 - 0.1 * 2.5, the shown bend moves 0.1 * 4 of the way to it.
            float expected = near ? 0.6f / (1f + Vector2.Distance(new Vector2(d.pos.x, d.pos.z), at)) : 0f;
            Assert.Equal(expected, c.g, 3);
            Assert.Equal(0f, c.b, 3);
        }
        SetCloud(grass);
        // Allows up to 10 simulated seconds for every cell to settle and leave the moved list.
        for (int i = 0; i < 100 && Moved(grass) > 0; i++)
        {
            Engine.Step(0.1f);
        }
        Assert.Equal(0, Moved(grass));
        foreach (GrassData d in grass.datas)
        {
            Color c = grass.mesh.colors[d.vertIndex];
            Assert.True(c.r == 1f && c.g == 0f && c.b == 0f);
        }
    }

    static void SetCloud(InteractGrass grass)
    {
        grass.SetCload(true);
        Assert.True(grass.sharedMat.IsKeywordEnabled("_WIND_ON"));
        grass.SetCload(false);
        Assert.False(grass.sharedMat.IsKeywordEnabled("_WIND_ON"));
    }

    // Pixel of a field point under an orthographic camera looking straight down over Origin + (2, 0, 2).
    static Vector3 Pixel(float x, float z)
    {
        // The camera sits 10 above the field's centre (2, 2) looking down, with +z up on screen,
        // and the view is taken as 10 units high and 10 × aspect wide. At 1280 × 720, Pixel(2.5,
        // 2.5) is (640 × (1 + 0.5 / 8.889), 360 × 1.1) ≈ (676, 396).
        float aspect = (float)Screen.width / Screen.height;
        return new Vector3(Screen.width * 0.5f * (1f + (x - 2f) / (5f * aspect)), Screen.height * 0.5f * (1f + (z - 2f) / 5f), 0f);
    }

    [Fact]
    public void MouseDragPushesAlongTheDragOncePerInterval()
    {
        Engine.Clear();
        var grass = Field(400);
        var cam = new GameObject("Camera");
        cam.tag = "MainCamera";
        cam.transform.position = Origin + new Vector3(2f, 10f, 2f);
        cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        cam.AddComponent<Camera>().orthographic = true;
        cam.AddComponent<MyMouseInput>();

        Input.SetMouse(Pixel(1.5f, 1.5f), true);
        Engine.Step(0.1f);
        Assert.Equal(0, Moved(grass));
        Input.SetMouse(Pixel(2.5f, 2.5f), true);
        Engine.Step(0.5f);
        // Half a second after the pointer moves, nothing is pushed yet; the push comes only after
        // a further 0.5 s.
        Assert.Equal(0, Moved(grass));
        Engine.Step(0.5f);
        Assert.Equal(9, Moved(grass));
        Engine.Step(0.1f);
        int bent = 0;
        foreach (GrassData d in grass.datas)
        {
            Color c = grass.mesh.colors[d.vertIndex];
            if (d.pos.x >= 1f && d.pos.z >= 1f)
            {
                Assert.True(c.g > 0f);
                // The drag ran diagonally from (1.5, 1.5) to (2.5, 2.5), so the bends along x and
                // z are equal.
                Assert.Equal(c.g, c.b, 4);
                bent++;
            }
        }
        Assert.True(bent > 0);
    }

    [Fact]
    public void BladesAddedAndDeletedAtAPointAndOffTheField()
    {
        Engine.Clear();
        var grass = Field(0);
        Assert.Equal(0, grass.grassCount);
        grass.GenGrassAtPos(10, 0.4f, Origin + new Vector3(2.5f, 0f, 2.5f));
        grass.GenGrassAtPos(5, 0.3f, Origin + new Vector3(0.5f, 0f, 0.5f));
        Assert.Equal(15, grass.grassCount);
        // 15 blades × 4 vertices = 60.
        Assert.Equal(60, grass.mesh.vertices.Length);
        Assert.Equal(10, grass.datas.Count(d => d.pos.x > 2f));

        // Radius 0.6 around (2.5, 2.5) takes the 10 blades placed there and none of those near
        // (0.5, 0.5).
        grass.DeleteGrassAtPos(0.6f, Origin + new Vector3(2.5f, 0f, 2.5f));
        Assert.Equal(5, grass.grassCount);
        Assert.Equal(20, grass.mesh.vertices.Length);
        // The 5 remaining blades are packed to the front: vertIndex again runs 0, 4, 8 and so on,
        // and each base still matches its vertices.
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(i * 4, grass.datas[i].vertIndex);
            Assert.True(grass.datas[i].pos.x < 1f);
            Assert.True(Vector3.Distance(grass.datas[i].pos, Bottom(grass, grass.datas[i])) < 1e-4f);
        }

        // Points left of and below the field change nothing.
        grass.AddForce(Origin + new Vector3(-3f, 0f, 1.5f), 2f, 1, 4f, Vector3.right);
        grass.AddForce(Origin + new Vector3(0.5f, 0f, -2f), 2f, 1, 4f, Vector3.right);
        grass.DeleteGrassAtPos(5f, Origin + new Vector3(-1.5f, 0f, 0.5f));
        Assert.Equal(0, Moved(grass));
        Assert.Equal(5, grass.grassCount);

        // Blades made off the field are dropped, not filed in another row.
        grass.GenGrassAtPos(2, 0.1f, Origin + new Vector3(5.5f, 0f, 1.5f));
        grass.GenGrassAtPos(2, 0.1f, Origin + new Vector3(1.5f, 0f, -2f));
        Assert.Equal(5, grass.grassCount);
    }
}
