/*
 * Feeds a hand-built white quad to GradientIamge.ModifyMesh and inspects the vertices that come
 * back. Effect starts the player, then uses reflection to set the private color to red and isMid
 * to the given value, matching fields by exact name.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GradientTests
{
    /// <summary>The quad an Image hands to its mesh effects: bottom-left, top-left, top-right, bottom-right.</summary>
    private static VertexHelper Quad(Color color)
    {
        VertexHelper vh = new VertexHelper();
        // A 100-unit square. Triangles (0, 1, 2) and (2, 3, 0) split it along the diagonal from
        // vertex 0 to vertex 2.
        float[,] corners = { { 0, 0 }, { 0, 100 }, { 100, 100 }, { 100, 0 } };
        for (int i = 0; i < 4; i++)
        {
            vh.AddVert(new UIVertex { position = new Vector3(corners[i, 0], corners[i, 1], 0), color = color });
        }
        vh.AddTriangle(0, 1, 2);
        vh.AddTriangle(2, 3, 0);
        return vh;
    }

    private static GradientIamge Effect(bool isMid)
    {
        Player.Start();
        GradientIamge effect = new GameObject("gradient").AddComponent<GradientIamge>();
        FieldInfo[] fields = typeof(GradientIamge).GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (FieldInfo f in fields)
        {
            // A renamed field would be skipped silently and keep its default, so the asserts below
            // would fail rather than this loop.
            if (f.Name == "color") f.SetValue(effect, new Color(1, 0, 0, 1));
            if (f.Name == "isMid") f.SetValue(effect, isMid);
        }
        return effect;
    }

    [Fact]
    public void MiddleLineTintsTheMidpointsOfTheQuad()
    {
        VertexHelper vh = Quad(Color.white);
        Effect(true).ModifyMesh(vh);
        List<UIVertex> stream = new List<UIVertex>();
        vh.GetUIVertexStream(stream);
        // The mid-line pass adds two vertices, giving 6, and draws 4 triangles, which makes 12
        // indices in the stream.
        Assert.Equal(6, vh.currentVertCount);
        Assert.Equal(12, stream.Count);
        UIVertex top = new UIVertex(), bottom = new UIVertex(), corner = new UIVertex();
        // Index 2 is the new top midpoint (50, 100) and index 5 the bottom one (50, 0). Both take
        // the red, while the corner at index 3 keeps its white.
        vh.PopulateUIVertex(ref top, 2);
        vh.PopulateUIVertex(ref bottom, 5);
        vh.PopulateUIVertex(ref corner, 3);
        Assert.Equal(new Vector3(50, 100, 0), top.position);
        Assert.Equal(new Vector3(50, 0, 0), bottom.position);
        Assert.Equal(new Color(1, 0, 0, 1), top.color);
        Assert.Equal(new Color(1, 0, 0, 1), bottom.color);
        Assert.Equal(Color.white, corner.color);
    }

    [Fact]
    public void LinearGradientRunsFromTheFirstColourAtTheBottomToTheColourAtTheTop()
    {
        VertexHelper vh = Quad(Color.white);
        GradientIamge effect = Effect(false);
        effect.ModifyMesh(vh);
        List<UIVertex> stream = new List<UIVertex>();
        vh.GetUIVertexStream(stream);
        Assert.Equal(6, stream.Count);
        foreach (UIVertex v in stream)
        {
            // Only the top edge (y = 100) turns red. The bottom vertices keep the white they came
            // with.
            Assert.Equal(v.position.y == 100 ? new Color(1, 0, 0, 1) : Color.white, v.color);
        }

        // A disabled effect leaves the mesh untouched: only the four corners remain.
        effect.enabled = false;
        VertexHelper untouched = Quad(Color.white);
        effect.ModifyMesh(untouched);
        Assert.Equal(4, untouched.currentVertCount);
    }
}
