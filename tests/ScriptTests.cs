/*
 * Xunit tests that build scenes on the stub engine, send Start and Update by hand and check what
 * the scripts wrote into LineRenderers, meshes and the Rigidbody2D. The Stage and Ball helpers set
 * up an edge-collider stage and a ball with preset contacts. Each test then reads positions,
 * triangles, forces, torque and velocity straight from the stub fields. Key state lives in the
 * static Input sets, so the test that fills them clears them again before it ends.
 */
using UnityEngine;
using Xunit;

// One class, so that the tests sharing the static Input run in turn.
public class ScriptTests
{
  /// <summary>
  /// The stage gets an edge radius of 0.25 but no outline script; callers add what they test.
  /// </summary>
  static GameObject Stage(Vector3 position, params Vector2[] points)
  {
    GameObject stage = new GameObject("Stage");
    stage.transform.position = position;
    EdgeCollider2D edge = stage.AddComponent<EdgeCollider2D>();
    edge.points = points;
    edge.edgeRadius = 0.25f;
    return stage;
  }

  [Fact]
  public void OutlineWithOneRenderer()
  {
    GameObject stage = Stage(new Vector3(1, 2, 5), new Vector2(0, 0), new Vector2(3, 1));
    // Added first so the test holds it; the asserts then require the script to write into this
    // existing renderer.
    LineRenderer line = stage.AddComponent<LineRenderer>();
    Collider2DToLineRenderer outline = stage.AddComponent<Collider2DToLineRenderer>();
    outline.oneLineRenderer = true;
    outline.material = new Material();
    stage.SendMessage("Start");
    // Point (3,1) offset by the position (1,2) gives x 4 and y 3; z is expected at 10, not the
    // transform's 5.
    Assert.Equal(new Vector3(4, 3, 10), line.GetPosition(1));
    Assert.Equal(Color.yellow, line.endColor);
    // The end width of 0.5 is twice the 0.25 edge radius set by Stage.
    Assert.Equal(0.5f, line.endWidth);
    Assert.Same(outline.material, line.material);

    GameObject polygon = new GameObject("Polygon");
    polygon.AddComponent<PolygonCollider2D>();
    polygon.AddComponent<Collider2DToLineRenderer>().oneLineRenderer = true;
    polygon.SendMessage("Start");
    // This collider never has its paths set, and the outline is expected to be empty.
    Assert.Equal(0, polygon.GetComponent<LineRenderer>().positionCount);
  }

  [Fact]
  public void OutlineWithOneChildPerSegment()
  {
    GameObject stage = Stage(new Vector3(1, 0, 0), new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2));
    stage.AddComponent<Collider2DToLineRenderer>();
    stage.SendMessage("Start");
    Assert.Equal(2, stage.transform.childCount);
    LineRenderer second = stage.transform.GetChild(1).GetComponent<LineRenderer>();
    // The second segment runs from (2,0) to (2,2), shifted by the stage position (1,0,0).
    Assert.Equal(new Vector3(3, 0, 10), second.GetPosition(0));
    Assert.Equal(new Vector3(3, 2, 10), second.GetPosition(1));
  }

  // n - 2 triangles, each clockwise, that together cover the polygon's area of 10
  static void AssertCovers(Vector2[] points, int[] triangles)
  {
    // A pentagon gives 3 triangles, so 9 indices.
    Assert.Equal((points.Length - 2) * 3, triangles.Length);
    float area = 0;
    for (int t = 0; t < triangles.Length; t += 3)
    {
      Vector2 a = points[triangles[t]], b = points[triangles[t + 1]], c = points[triangles[t + 2]];
      float cross = (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
      Assert.True(cross < 0);
      // Clockwise triangles have a negative cross, so subtracting half of it adds positive area;
      // the pentagon is the 16 of the square less the notch (4,4), (2,1), (0,4) of 6.
      area -= cross / 2;
    }
    Assert.Equal(10, area, 3);
  }

  [Fact]
  public void MeshFromConcavePolygon()
  {
    Vector2[] points = { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 4), new Vector2(2, 1), new Vector2(0, 4) };
    GameObject shape = new GameObject("Shape");
    // The second path of three zero points must not reach the mesh; only the first path is
    // expected in vertices and uv.
    shape.AddComponent<PolygonCollider2D>().paths = new[] { points, new Vector2[3] };
    MeshFilter filter = shape.AddComponent<MeshFilter>();
    shape.AddComponent<MeshRenderer>();
    shape.AddComponent<ColliderToMesh>();
    shape.SendMessage("Start");
    Assert.Equal(new Vector3(2, 1, 0), filter.mesh.vertices[3]);
    Assert.Equal(points, filter.mesh.uv);
    AssertCovers(points, filter.mesh.triangles);

    // The points run counter-clockwise (shoelace sum +20), so reversing them tests the clockwise
    // branch.
    System.Array.Reverse(points);
    AssertCovers(points, new Triangulator(points).Triangulate());
    // With fewer than three corners the clipping loop never runs.
    Assert.Empty(new Triangulator(new Vector2[2]).Triangulate());
  }

  static Rigidbody2D Ball(Vector2 position, params Vector2[] contacts)
  {
    GameObject ball = new GameObject("Ball");
    ball.transform.position = position;
    Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
    body.contacts = System.Array.ConvertAll(contacts, p => new ContactPoint2D { point = p });
    // The stage sits far away at (9,9,0), so only the preset contacts are near the ball.
    ball.AddComponent<PlayerAttract>().Stage = Stage(new Vector3(9, 9, 0), new Vector2(-2, 0), new Vector2(2, 0));
    ball.SendMessage("Start");
    return body;
  }

  [Fact]
  public void BallIsPulledWhenAirborneAndPushedWhenTouching()
  {
    Rigidbody2D airborne = Ball(new Vector2(1, 2));
    airborne.mass = 2;
    airborne.gameObject.SendMessage("Update");
    // Mass is set after Start, and its 2 appears as a factor of the expected pull.
    Assert.Equal(new Vector2(0, -6.674f * 2 * 0.4f / 4), airborne.totalForce);

    Rigidbody2D oneContact = Ball(new Vector2(1, 2), new Vector2(1, 1));
    oneContact.gameObject.SendMessage("Update");
    // The contact lies straight below the ball at (1,2), and the push points down at it.
    Assert.Equal(new Vector2(0, -50), oneContact.totalForce);

    Rigidbody2D twoContacts = Ball(new Vector2(1, 2), new Vector2(1, 1), new Vector2(2, 2));
    twoContacts.gameObject.SendMessage("Update");
    // Contacts below and to the right give the direction (1,-1) with magnitude 25, not the
    // single-contact 50.
    Assert.Equal(new Vector2(1, -1).normalized * 25, twoContacts.totalForce);
  }

  [Fact]
  public void BallJumpsRollsAndWraps()
  {
    Rigidbody2D ball = Ball(new Vector2(5.5f, -5.2f), new Vector2(5.5f, -6.2f));
    Input.held.UnionWith(new[] { KeyCode.Space, KeyCode.D });
    Input.pressed.Add(KeyCode.Space);
    ball.gameObject.SendMessage("Update");
    Assert.Equal(new Vector2(0, 10), ball.velocity);
    Assert.Equal(-10, ball.totalTorque);
    // Both coordinates shift by 10: x from 5.5 to -4.5, y from -5.2 to 4.8.
    Assert.Equal(new Vector2(-4.5f, 4.8f), (Vector2)ball.transform.position);

    Input.pressed.Clear();
    Input.held.Clear();
    Input.held.Add(KeyCode.A);
    ball.gameObject.SendMessage("Update");
    Input.held.Clear();
    Assert.Equal(new Vector2(0, 10), ball.velocity);
    // Torque accumulates in the stub, so A's +10 cancels D's -10; velocity stays (0,10) with Space
    // no longer pressed.
    Assert.Equal(0, ball.totalTorque);
  }
}
