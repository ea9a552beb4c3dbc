/*
 * Recolours a UI graphic's mesh after it is built, in one of two modes. With isMid set, each
 * four-vertex quad is rebuilt as two halves joined at the midpoints of two opposite edges. Those
 * midpoints take the chosen colour while the corners keep theirs, giving a band of colour across
 * the middle. Otherwise each vertex is blended from the first vertex's colour toward the chosen
 * colour by its position across the mesh's bounding box, vertically or horizontally. Both modes
 * clear the helper and refill it with the new geometry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GradientIamge : BaseMeshEffect
{
    [SerializeField]
    private Direction mDirection;
    [SerializeField]
    private Color color = Color.white;
    [SerializeField]
    private bool isMid = true;

    /// <summary>
    /// 渐变方向
    /// </summary>
    private enum Direction
    {
        Vertical,
        Horizontal
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }
        if (vh.currentVertCount == 0)
        {
            return;
        }
        // mDirection is not read in this mode; the orientation of the band follows the vertex
        // order within each quad.
        if (isMid)
        {
            List<UIVertex> vertexList = new List<UIVertex>();
            // The loop steps by 4 and reads four vertices each time, so it expects the helper to
            // hold whole quads.
            for (int i = 0; i < vh.currentVertCount; i += 4)
            {
                UIVertex v1 = new UIVertex();
                UIVertex v2 = new UIVertex();
                UIVertex v3 = new UIVertex();
                UIVertex v4 = new UIVertex();
                vh.PopulateUIVertex(ref v1, i);
                vh.PopulateUIVertex(ref v2, i + 1);
                vh.PopulateUIVertex(ref v3, i + 2);
                vh.PopulateUIVertex(ref v4, i + 3);

                UIVertex v1_1 = new UIVertex();
                // v1_1 sits halfway along the v2–v3 edge and v1_2 halfway along the v4–v1 edge.
                // uv0 is averaged the same way, so the texture keeps its mapping across the split.
                v1_1.position = (v2.position + v3.position) / 2;
                v1_1.uv0 = (v2.uv0 + v3.uv0) / 2;
                v1_1.color = color;
                v1_1.normal = v1.normal;
                v1_1.tangent = v1.tangent;

                UIVertex v1_2 = new UIVertex();
                v1_2.position = (v1.position + v4.position) / 2;
                v1_2.uv0 = (v1.uv0 + v4.uv0) / 2;
                v1_2.color = color;
                v1_2.normal = v1.normal;
                v1_2.tangent = v1.tangent;

                // Per quad the six entries are v1, v2, mid(v2,v3), v3, v4, mid(v1,v4), and the
                // local indices 0 to 5 below refer to this order.
                vertexList.Add(v1);
                vertexList.Add(v2);
                vertexList.Add(v1_1);

                vertexList.Add(v3);
                vertexList.Add(v4);
                vertexList.Add(v1_2);
            }


            List<int> indexList = new List<int>();
            for (int i = 0; i < vertexList.Count; i += 6)
            {
                // Each quad gets four triangles. (0,1,2) and (0,2,5) fill the v1–v2 half, and
                // (2,3,4) and (2,4,5) fill the v3–v4 half, with both halves sharing the midpoint
                // edge 2–5.
                indexList.Add(i);
                indexList.Add(i + 1);
                indexList.Add(i + 2);
                indexList.Add(i);
                indexList.Add(i + 2);
                indexList.Add(i + 5);
                indexList.Add(i + 2);
                indexList.Add(i + 3);
                indexList.Add(i + 4);
                indexList.Add(i + 2);
                indexList.Add(i + 4);
                indexList.Add(i + 5);
            }
            vh.Clear();
            vh.AddUIVertexStream(vertexList, indexList);
        }
        else
        {
            List<UIVertex> vertexList = new List<UIVertex>();
            // The stream is a triangle list with three entries per triangle, so shared corners
            // appear more than once; that does not change the bounds found below.
            vh.GetUIVertexStream(vertexList);

            if (vertexList == null || vertexList.Count == 0)
            {
                return;
            }
            else
            {
                Color originColor = vertexList[0].color;
                float leftX = vertexList[0].position.x;
                float rightX = vertexList[0].position.x;
                float bottomY = vertexList[0].position.y;
                float topY = vertexList[0].position.y;

                // Min and max start from the first vertex and are tracked together. The else-if is
                // enough because a value above the current max cannot also be below the current
                // min.
                for (int i = 1; i < vertexList.Count; i++)
                {
                    float y = vertexList[i].position.y;
                    if (y > topY)
                    {
                        topY = y;
                    }
                    else if (y < bottomY)
                    {
                        bottomY = y;
                    }

                    float x = vertexList[i].position.x;
                    if (x > rightX)
                    {
                        rightX = x;
                    }
                    else if (x < leftX)
                    {
                        leftX = x;
                    }
                }

                for (int i = 0; i < vertexList.Count; i++)
                {
                    UIVertex uiVertex = vertexList[i];
                    float t = 0f;
                    if (mDirection == Direction.Vertical)
                    {
                        // Example: with bottomY -50 and topY 50, a vertex at y 0 gets t 0.5 and a
                        // colour halfway between the two. Bottom vertices keep originColor and top
                        // ones get the chosen colour.
                        t = (uiVertex.position.y - bottomY) / (topY - bottomY);//根据顶点的高度求出差值比值
                    }
                    else
                    {
                        t = (uiVertex.position.x - leftX) / (rightX - leftX);
                    }

                    uiVertex.color = Color.Lerp(originColor, color, t);//对比源顶点的颜色和设置的渐变色
                    vertexList[i] = uiVertex;
                }
                vh.Clear();
                // The list goes back in the same triangle-list form that GetUIVertexStream
                // produced.
                vh.AddUIVertexTriangleStream(vertexList);
            }
        }
    }
}
