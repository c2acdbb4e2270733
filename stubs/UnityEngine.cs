// A stand-in for the Unity engine: only the members that src/ calls and the host sets or reads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
  public float x, y;
  public Vector2(float x, float y) { this.x = x; this.y = y; }
  public static Vector2 zero => new Vector2(0, 0);
  public Vector2 normalized => this == zero ? zero : this / Distance(this, zero);
  public static Vector2 Perpendicular(Vector2 v) => new Vector2(-v.y, v.x);
  public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
  public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt(Dot(a - b, a - b));
  public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
  public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
  public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
  public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
  public static bool operator ==(Vector2 a, Vector2 b) => Dot(a - b, a - b) < 1e-10f;
  public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
  public override bool Equals(object o) => o is Vector2 v && this == v;
  /// <summary>
  /// Every vector hashes to 0, unlike Unity, which hashes from the components.
  /// </summary>
  public override int GetHashCode() => 0;
  public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
  public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
  public override string ToString() => $"({x:F2}, {y:F2})";
}

public struct Vector3
{
  public float x, y, z;
  public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
  public static Vector3 left => new Vector3(-1, 0, 0);
  public static Vector3 right => new Vector3(1, 0, 0);
  public static Vector3 up => new Vector3(0, 1, 0);
  public static Vector3 down => new Vector3(0, -1, 0);
  public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
  public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
  public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
  public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
  public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Plane
{
  public Vector3 normal;
  float distance;

  public Plane(Vector3 inNormal, Vector3 inPoint)
  {
    // A zero normal gives NaN components here, unlike Unity, which normalizes it to a zero normal.
    normal = inNormal * (1 / (float)Math.Sqrt(Vector3.Dot(inNormal, inNormal)));
    distance = -Vector3.Dot(normal, inPoint);
  }

  public float GetDistanceToPoint(Vector3 point) => Vector3.Dot(normal, point) + distance;
  public Vector3 ClosestPointOnPlane(Vector3 point) => point - normal * GetDistanceToPoint(point);
}

public static class Mathf
{
  public static float Abs(float f) => Math.Abs(f);
  public static float Pow(float f, float p) => (float)Math.Pow(f, p);
}

public struct Color
{
  public float r, g, b, a;
  public static Color yellow => new Color { r = 1, g = 0.92f, b = 0.016f, a = 1 };
}

public class Material { }

public enum KeyCode { A, D, Space }

public enum ForceMode2D { Force, Impulse }

public static class Input
{
  public static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
  public static bool anyKey => held.Count > 0;
  public static bool GetKey(KeyCode key) => held.Contains(key);
  /// <summary>
  /// A key stays down until the host clears pressed, unlike Unity, which reports it only in the
  /// frame it went down.
  /// </summary>
  public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
  /// <summary>
  /// The type is ignored, so AddComponent adds no required components, unlike Unity, which adds
  /// them with the script.
  /// </summary>
  public RequireComponent(Type type) { }
}

public class ExecuteInEditMode : Attribute { }

public class GameObject
{
  readonly List<Component> components = new List<Component>();
  public readonly Transform transform;

  public GameObject(string name) { transform = AddComponent<Transform>(); }

  public T AddComponent<T>() where T : Component, new()
  {
    T component = new T { gameObject = this };
    components.Add(component);
    return component;
  }

  public T GetComponent<T>() where T : class => components.Find(c => c is T) as T;

  public void SendMessage(string methodName)
  {
    // A message no component handles raises no error here, unlike Unity's default, which logs one.
    foreach (Component c in components.ToArray())
      c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
  }
}

public class Component
{
  public GameObject gameObject;
  public Transform transform => gameObject.transform;
  public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour { }

public class Transform : Component
{
  readonly List<Transform> children = new List<Transform>();
  Transform parentTransform;
  public Vector3 position;
  public Transform parent { get => parentTransform; set { parentTransform = value; value.children.Add(this); } }
  public int childCount => children.Count;
  public Transform GetChild(int index) => children[index];
  /// <summary>
  /// Only the position is added, ignoring the rotation and scale that Unity applies.
  /// </summary>
  public Vector3 TransformPoint(Vector3 point) => position + point;
}

public class Collider2D : Behaviour { }

public class EdgeCollider2D : Collider2D
{
  Vector2[] edgePoints;
  public float edgeRadius;
  public Vector2[] points { get => (Vector2[])edgePoints.Clone(); set => edgePoints = value; }
}

public class PolygonCollider2D : Collider2D
{
  public Vector2[][] paths;
  public Vector2[] points { get => paths[0]; set => paths = new[] { value }; }
}

public struct ContactPoint2D
{
  public Vector2 point;
}

/// <summary>
/// No physics step runs, so velocity never moves the body and force and torque only accumulate,
/// unlike Unity, whose physics step moves the body.
/// </summary>
public class Rigidbody2D : Component
{
  public float mass = 1, totalTorque;
  public Vector2 velocity, totalForce;
  public ContactPoint2D[] contacts = new ContactPoint2D[0];

  public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
  {
    if (mode == ForceMode2D.Impulse) velocity += force / mass;
    else totalForce += force;
  }

  public void AddTorque(float torque) { totalTorque += torque; }

  public int GetContacts(ContactPoint2D[] results)
  {
    int count = Math.Min(contacts.Length, results.Length);
    Array.Copy(contacts, results, count);
    return count;
  }
}

public class LineRenderer : Component
{
  Vector3[] positions = new Vector3[0];
  public Material material;
  public Color startColor, endColor;
  public float startWidth, endWidth;
  public int numCapVertices, numCornerVertices;
  public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
  public void SetPosition(int index, Vector3 position) { positions[index] = position; }
  public Vector3 GetPosition(int index) => positions[index];
}

public class Mesh
{
  public Vector3[] vertices;
  public Vector2[] uv;
  public int[] triangles;
}

public class MeshFilter : Component
{
  /// <summary>
  /// Stays null until assigned, unlike Unity, whose mesh getter creates a mesh when none is set.
  /// </summary>
  public Mesh mesh;
}

public class MeshRenderer : Component { }
