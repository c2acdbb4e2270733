using UnityEngine;

/// <summary>
/// Draws an EdgeCollider2D's outline in world space, either as one LineRenderer or as one child
/// LineRenderer per segment. For other Collider2D types no points are drawn.
/// </summary>
[RequireComponent (typeof (Collider2D))]
public class Collider2DToLineRenderer : MonoBehaviour
{
    public Material material;
    public bool oneLineRenderer;

    Collider2D collider2D;

    void Start ()
    {
    
        collider2D = GetComponent<Collider2D>();
       // display yellow outline around the collider
       HighlightAroundCollider(Color.yellow);
    }

  void HighlightAroundCollider(Color color)
  {
    if (oneLineRenderer)
    {
      // takes all points from the EdgeCollider2D as the Vertices
      // and sets the LineRenderer markers to those points

      LineRenderer lineRenderer = gameObject.GetComponent<LineRenderer>();
      // Reuse an existing LineRenderer so a second one is not added.
      if (lineRenderer == null)
      {
        lineRenderer = collider2D.gameObject.AddComponent<LineRenderer>();
      }

      // render the lines using the assigned material
      lineRenderer.material = material;

      if (collider2D is EdgeCollider2D)
      {
        Vector2[] points = (collider2D as EdgeCollider2D).points;

        // set the look of the line
        lineRenderer.startColor = color;
        lineRenderer.endColor = color;
        // Width is twice edgeRadius so the line matches the collider's thickness; a radius of 0
        // gives a zero-width line.
        lineRenderer.startWidth = (collider2D as EdgeCollider2D).edgeRadius * 2;
        lineRenderer.endWidth = (collider2D as EdgeCollider2D).edgeRadius * 2;

        // makes corners round instead of split off
        lineRenderer.numCapVertices = 64;
        lineRenderer.numCornerVertices = 0;

        // convert points from local to world space
        for (int i = 0; i < points.Length; i++) {
          points[i] = collider2D.transform.TransformPoint(points[i]);
        }
        lineRenderer.positionCount = points.Length;

        // make a line along the collider
        for (int i = 0; i < points.Length; i++) {
          Vector3 point = points[i];
          // Depth is fixed at 10, whatever the transform's z.
          point.z = 10f;
          lineRenderer.SetPosition(i, point);
        }
      }
    } else {
      if (collider2D is EdgeCollider2D)
      {
        EdgeCollider2D edge = collider2D as EdgeCollider2D;
        Vector3[] points = new Vector3[edge.points.Length];
        for (int i = 0; i < points.Length; i++) {
          points[i] = collider2D.transform.TransformPoint(edge.points[i]);
          points[i].z = 10f;
        }
        // make a line along the collider
        for (int i = 0; i < points.Length-1; i++) {
          // make a new linerenderer object
          LineRenderer child = new GameObject("LineRenderer").AddComponent<LineRenderer>();
          // Points are already in world space. Parenting ties each child's lifetime to this
          // object.
          child.transform.parent = transform;

          // render the lines using the assigned material
          child.material = material;
          child.startColor = color;
          child.endColor = color;
          child.startWidth = edge.edgeRadius * 2;
          child.endWidth = edge.edgeRadius * 2;
          child.numCapVertices = 64;
          child.positionCount = 2;
          child.SetPosition(0, points[i]);
          child.SetPosition(1, points[i+1]);

        }
      }
  }
  }
}
