using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Splits a simple polygon, convex or concave and wound either way, into triangles by ear clipping.
/// Every triangle is wound clockwise, the front face for a camera looking along +z.
/// </summary>
public class Triangulator
{
  Vector2[] points;

  public Triangulator(Vector2[] points)
  {
    this.points = points;
  }

  public int[] Triangulate()
  {
    List<int> triangles = new List<int>();
    List<int> corners = new List<int>();
    float area = 0;
    for (int i = 0; i < points.Length; i++)
    {
      corners.Add(i);
      area += Cross(Vector2.zero, points[i], points[(i + 1) % points.Length]);
    }
    // walk the corners clockwise, so a convex corner turns right
    if (area > 0)
      corners.Reverse();

    while (corners.Count >= 3)
    {
      int n = corners.Count;
      // cut off the first ear; if rounding leaves none, the first corner
      int ear = 0;
      while (ear < n && !IsEar(corners[(ear + n - 1) % n], corners[ear], corners[(ear + 1) % n], corners))
        ear++;
      ear %= n;
      for (int k = n - 1; k <= n + 1; k++)
        triangles.Add(corners[(ear + k) % n]);
      corners.RemoveAt(ear);
    }
    return triangles.ToArray();
  }

  bool IsEar(int a, int b, int c, List<int> corners)
  {
    if (Cross(points[a], points[b], points[c]) >= 0)
      return false;
    // no other corner may lie inside or on the triangle
    foreach (int p in corners)
    {
      if (p != a && p != b && p != c && Cross(points[a], points[b], points[p]) <= 0
        && Cross(points[b], points[c], points[p]) <= 0 && Cross(points[c], points[a], points[p]) <= 0)
        return false;
    }
    return true;
  }

  // Positive when a, b, c turn counter-clockwise.
  static float Cross(Vector2 a, Vector2 b, Vector2 c)
  {
    return (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
  }
}
