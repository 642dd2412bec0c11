/*
 * Builds simple meshes in code on its own GameObject. Each Draw method adds a MeshFilter and a
 * MeshRenderer, assigns the SimpleAlpha material loaded from Resources, and fills the filter's
 * mesh. DrawCircle turns the ring of points from Generate2dPolarPattern into a flat, double-sided
 * fan in the XZ plane. DrawCube writes a unit cube from explicit per-face triangles, and
 * DrawRectangle makes a one-sided quad with UVs, centred on the origin.
 */
using UnityEngine;

public class FenmeLixHotSpotMesh : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 根据给定的半径与段数生成一个圆
    /// </summary>
    /// <param name="radius">Radius.半径</param>
    /// <param name="resolution">Resolution.段数</param>
    public void DrawCircle(float radius, int resolution = 90)
    {
        MeshFilter meshFilter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
        MeshRenderer render = gameObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        Mesh mesh = meshFilter.mesh;
        render.material = (Material)Resources.Load("SimpleAlpha");
        Vector2[] vec2Vertexs = Generate2dPolarPattern(radius, resolution);

        // Vertex 0 is the centre and vertices 1 to resolution form the rim, so the default of 90
        // gives 91 vertices spaced 4° apart.
        int length = resolution + 1;
        //顶点数组  
        var vertexs = new Vector3[length];
        vertexs[0] = Vector3.zero;//圆心位  
        for (var i = 0; i < vec2Vertexs.Length; i++)
        {
            // The 2D points are laid into the XZ plane at y = 0, so the disc lies flat and faces
            // along ±Y.
            vertexs[i + 1] = new Vector3(vec2Vertexs[i].x, 0, vec2Vertexs[i].y);
        }
        //三角形数组（注：用逆时针指定顶点，表示正面：unity中的正面在视角的正前方）  
        var triangles = new int[6 * length];
        // Each rim segment writes six indices: a centre-rim-rim triangle and the same triangle
        // reversed, so the disc renders from both sides. With resolution 4 the front triangles are
        // (0,1,2), (0,2,3), (0,3,4), and the last segment closes the ring as (0,4,1).
        for (var i = 0; i < length - 1; i++)
        {
            var st = 6 * i;//一个三角形对应的顶点索引增加6个  
            if (i < length - 2)//最后一个三角形与第一个顶点连接  
            {
                // Rim points advance clockwise when seen from above, which is Unity's front-face
                // winding, so this triangle faces +Y and its reversed copy faces −Y.
                triangles[st] = 0;
                triangles[st + 1] = i + 1;
                triangles[st + 2] = i + 2;
            }
            else
            {
                triangles[st] = 0;
                triangles[st + 1] = length - 1;
                triangles[st + 2] = 1;
            }
            //对面  
            triangles[st + 3] = triangles[st];
            triangles[st + 4] = triangles[st + 2];
            triangles[st + 5] = triangles[st + 1];
        }
        //override mesh  
        mesh.Clear();
        mesh.vertices = vertexs;
        mesh.triangles = triangles;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }



    //生成平面极坐标系圆周点  
    public static Vector2[] Generate2dPolarPattern(float r, int resolution)
    {
        var data = new Vector2[resolution];
        // Points start at (0, r) and step clockwise by 2π/resolution, with sin giving x and cos
        // giving y. With r = 1 and resolution 4, they are (0,1), (1,0), (0,−1) and (−1,0), up to
        // float rounding.
        var step = 2 * Mathf.PI / resolution;  //360 degress is equal to 2*PI radians   
        for (int index = 0; index < resolution; index++)
        {
            var angle = index * step;
            data[index] = new Vector2(r * Mathf.Sin(angle), r * Mathf.Cos(angle));
        }
        return data;
    }

    /// <summary>
    /// 创建长方体
    /// </summary>
    public void DrawCube()
    {
        MeshFilter meshFilter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
        MeshRenderer render = gameObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        Mesh mesh = meshFilter.mesh;
        render.material = (Material)Resources.Load("SimpleAlpha");

        // Six faces of two triangles with unshared corners: 36 vertices, and each index points to
        // itself. Each face is wound clockwise as seen from outside, so it faces outward.
        Vector3[] vertives = new Vector3[36];
        int[] triangles = new int[vertives.Length];

        // The cube spans 0 to 1 on each axis with one corner at the object's origin, unlike the
        // rectangle, which is centred.
        vertives[0] = new Vector3(0f, 0f, 0f);
        vertives[1] = new Vector3(0f, 1f, 0f);
        vertives[2] = new Vector3(1f, 0f, 0f);
        vertives[3] = new Vector3(1f, 0f, 0f);
        vertives[4] = new Vector3(0f, 1f, 0f);
        vertives[5] = new Vector3(1f, 1f, 0f);

        vertives[6] = new Vector3(0f, 0f, 1f);
        vertives[7] = new Vector3(1f, 0f, 1f);
        vertives[8] = new Vector3(0f, 1f, 1f);
        vertives[9] = new Vector3(1f, 0f, 1f);
        vertives[10] = new Vector3(1f, 1f, 1f);
        vertives[11] = new Vector3(0f, 1f, 1f);

        vertives[12] = new Vector3(0f, 0f, 0f);
        vertives[13] = new Vector3(0f, 0f, 1f);
        vertives[14] = new Vector3(0f, 1f, 1f);
        vertives[15] = new Vector3(0f, 1f, 1f);
        vertives[16] = new Vector3(0f, 1f, 0f);
        vertives[17] = new Vector3(0f, 0f, 0f);

        vertives[18] = new Vector3(1f, 0f, 0f);
        vertives[19] = new Vector3(1f, 1f, 0f);
        vertives[20] = new Vector3(1f, 0f, 1f);
        vertives[21] = new Vector3(1f, 1f, 0f);
        vertives[22] = new Vector3(1f, 1f, 1f);
        vertives[23] = new Vector3(1f, 0f, 1f);

        vertives[24] = new Vector3(0f, 1f, 0f);
        vertives[25] = new Vector3(0f, 1f, 1f);
        vertives[26] = new Vector3(1f, 1f, 0f);
        vertives[27] = new Vector3(1f, 1f, 0f);
        vertives[28] = new Vector3(0f, 1f, 1f);
        vertives[29] = new Vector3(1f, 1f, 1f);

        vertives[30] = new Vector3(0f, 0f, 0f);
        vertives[31] = new Vector3(1f, 0f, 0f);
        vertives[32] = new Vector3(0f, 0f, 1f);
        vertives[33] = new Vector3(1f, 0f, 0f);
        vertives[34] = new Vector3(1f, 0f, 1f);
        vertives[35] = new Vector3(0f, 0f, 1f);

        for (int i = 0; i < triangles.Length; i++)
        {
            triangles[i] = i;
        }
        mesh.Clear();
        mesh.vertices = vertives;
        mesh.triangles = triangles;
        // Only positions and indices are set before the bounds update.
        mesh.RecalculateBounds();
    }

    /// <summary>
    /// 绘制一个矩形图
    /// </summary>
    public void DrawRectangle(Vector2 rect)
    {
        MeshFilter meshFilter = gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
        MeshRenderer render = gameObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
        Mesh mesh = meshFilter.mesh;
        render.material = (Material)Resources.Load("SimpleAlpha");

        // Halving turns the full size into half extents. For example, (2, 4) becomes (1, 2), so
        // the corners land at (±1, 0, ±2).
        rect *= 0.5f;
        //顶点数组  
        var vertexs = new Vector3[]
        {
            new Vector3(rect.x,0,rect.y),
            new Vector3(rect.x,0,-rect.y),
            new Vector3(-rect.x,0,rect.y),
            new Vector3(-rect.x,0,-rect.y)
        };
        //注:UV坐标系是在左下角  
        var uv = new[]
        {
            new Vector2(1,1),
            new Vector2(1,0),
            new Vector2(0,1),
            new Vector2(0,0)
        };
        //三角形数组（注：用顺时针指定顶点，表示正面）  
        var triangles = new int[] { 0, 1, 2, 2, 1, 3 };
        // Both triangles, (0,1,2) and (2,1,3), wind clockwise when seen from above, so the quad is
        // visible only from +Y.
        mesh.Clear();
        mesh.vertices = vertexs;
        // UVs put u = 1 on the +X side and v = 1 on the +Z side, so the texture's bottom-left sits
        // at the (−X, −Z) corner.
        mesh.uv = uv;
        mesh.triangles = triangles;
        mesh.RecalculateBounds();
    }
}
