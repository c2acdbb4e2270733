// Does the engine's part for the scripts in src/: see README.md.
using System;
using UnityEngine;

GameObject stage = new GameObject("Stage");
EdgeCollider2D edge = stage.AddComponent<EdgeCollider2D>();
// Three points form a shallow V dipping to (0,-3); with oneLineRenderer set, the outline goes into
// one LineRenderer on the stage itself, read back below.
edge.points = new[] { new Vector2(-6, -2), new Vector2(0, -3), new Vector2(6, -2) };
edge.edgeRadius = 0.1f;
stage.AddComponent<Collider2DToLineRenderer>().oneLineRenderer = true;

GameObject ledge = new GameObject("Ledge");
ledge.transform.position = new Vector3(-3, 2, 0);
ledge.AddComponent<EdgeCollider2D>().points = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(2, 1) };
// Left at its default, the outline is split into child objects, each with a LineRenderer per
// segment, so these three points give two children.
ledge.AddComponent<Collider2DToLineRenderer>();

GameObject rock = new GameObject("Rock");
rock.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 4), new Vector2(2, 1), new Vector2(0, 4) };
rock.AddComponent<MeshFilter>();
rock.AddComponent<MeshRenderer>();
rock.AddComponent<ColliderToMesh>();

GameObject ball = new GameObject("Ball");
Rigidbody2D body = ball.AddComponent<Rigidbody2D>();
ball.AddComponent<PlayerAttract>().Stage = stage;

// Start runs only when sent here, once per object and before any Update.
foreach (GameObject o in new[] { stage, ledge, rock, ball })
  o.SendMessage("Start");

LineRenderer outline = stage.GetComponent<LineRenderer>();
for (int i = 0; i < outline.positionCount; i++)
  Console.WriteLine($"stage point {outline.GetPosition(i)}, width {outline.startWidth}");
for (int i = 0; i < ledge.transform.childCount; i++)
{
  LineRenderer segment = ledge.transform.GetChild(i).GetComponent<LineRenderer>();
  Console.WriteLine($"ledge segment {segment.GetPosition(0)} {segment.GetPosition(1)}");
}
Console.WriteLine($"rock triangles {string.Join(" ", rock.GetComponent<MeshFilter>().mesh.triangles)}");

foreach (string key in args)
  Input.held.Add(Enum.Parse<KeyCode>(key, true));
// Held keys count as newly pressed in the first frame only, since pressed is cleared after it.
Input.pressed.UnionWith(Input.held);
// touching the stage past the right edge, then airborne above it
ball.transform.position = new Vector3(5.2f, -1.6f, 0);
body.contacts = new[] { new ContactPoint2D { point = new Vector2(5.2f, -2.13f) } };
for (int frame = 1; frame <= 2; frame++)
{
  ball.SendMessage("Update");
  Console.WriteLine($"frame {frame}: force {body.totalForce}, torque {body.totalTorque}, velocity {body.velocity}, position {ball.transform.position}");
  Input.pressed.Clear();
  // Force and torque are zeroed because the stub body only adds to them; velocity is kept, so a
  // first-frame jump still shows.
  ball.transform.position = new Vector3(1, 1, 0);
  body.contacts = new ContactPoint2D[0];
  body.totalForce = Vector2.zero;
  body.totalTorque = 0;
}
