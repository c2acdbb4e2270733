/*
 * Builds a flat mesh from the PolygonCollider2D's outline on Start, also in edit mode: each local
 * collider point becomes a vertex at z = 0, its x,y reused directly as UV, and the triangle
 * indices come from Triangulator before the mesh goes to the MeshFilter.
 */
using UnityEngine;

[RequireComponent (typeof (PolygonCollider2D))]
[RequireComponent (typeof (MeshFilter))]
[RequireComponent (typeof (MeshRenderer))]
[ExecuteInEditMode]
public class ColliderToMesh : MonoBehaviour
{
    PolygonCollider2D pc2;

    void Start()
    {
        pc2 = gameObject.GetComponent<PolygonCollider2D>();
        int N = pc2.points.Length;

        MeshFilter mf = GetComponent<MeshFilter>();
        Mesh msh = new Mesh();
        
        Vector2[] ps = pc2.points;
        Vector3[] vertices = new Vector3[N];
        Vector2[] uv = new Vector2[N];
        int[] triangles;

        for (int i = 0; i < N; i++)
        {
            Vector2 p = ps[i];
            vertices[i] = new Vector3(p.x, p.y, 0);
            // UVs equal the local coordinates, so they are not scaled into 0..1.
            uv[i] = p;
        }

        Triangulator tr = new Triangulator(ps);
        triangles = tr.Triangulate();
        
        msh.vertices = vertices;
        msh.triangles = triangles;
        msh.uv = uv;
        
        mf.mesh = msh;

    }

}
