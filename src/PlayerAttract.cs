/*
 * Moves a Rigidbody2D around a stage outline made of EdgeCollider2D points. Start turns each pair
 * of consecutive points into a Plane and a mass proportional to segment length. Update pushes the
 * body toward its current contacts, or, when untouched, pulls it toward nearby segments with an
 * inverse-square force. It then applies A/D torque and wraps the position inside a 10-unit square.
 */
using UnityEngine;

public class PlayerAttract : MonoBehaviour
{
  const float G = 6.674f;
  public GameObject Stage;
  Rigidbody2D Rigidbody;

  Vector2[] points;
  Plane[] planes;
  float[] planeMasses;

  // Start is called before the first frame update
  void Start()
  {
      Rigidbody = GetComponent<Rigidbody2D>();
      points = Stage.GetComponent<EdgeCollider2D>().points;
      // An edge of n points gives n-1 segments, so 4 points yield 3 planes and 3 masses.
      planes = new Plane[points.Length-1];
      planeMasses = new float[points.Length-1];
      for (int i = 0; i < points.Length-1; i++)
      {
        // The normal is perpendicular to the segment and the plane passes through its first point.
        planes[i] = new Plane(Vector2.Perpendicular(points[i]-points[i+1]), points[i]);
        planeMasses[i] = 0.1f * Vector2.Distance(points[i], points[i+1]);
      }
      
  }

  // Update is called once per frame
  void Update()
  {
    // Only two contact slots are read; unfilled slots keep the default zero point, which the
    // checks below treat as empty.
    ContactPoint2D[] contactPoints = new ContactPoint2D[2];
    Rigidbody.GetContacts(contactPoints);
    int numContact = 0;
    if (contactPoints[0].point != Vector2.zero)
    {
      // accumulate the direction towards all the contacts
      Vector2 direction = default(Vector2);
      foreach (ContactPoint2D contact in contactPoints)
      {
        if (contact.point != Vector2.zero)
        {
          direction += (contact.point - (Vector2)transform.position).normalized;
          numContact++;
        }
      }
      // average it out
      direction /= numContact;
      // Two distinct contacts give a push of 50/2 = 25; one contact, or both slots at the same
      // point, gives 50.
      Rigidbody.AddForce(direction.normalized * (contactPoints[0].point == contactPoints[1].point ? 50 : (50/numContact)));
      if (Input.GetKeyDown(KeyCode.Space))
      {
        // direction is not normalized here, so the jump impulse shrinks as the contact directions
        // diverge.
        Rigidbody.AddForce(direction * -10, ForceMode2D.Impulse);
      }
    }

      // When nothing is touched, a segment pulls only if the body's closest point on its plane
      // lies strictly between the segment's two endpoints.
      if (numContact == 0) {
        for (int i = 0; i < planes.Length; i++) {
          Vector2 planePoint = planes[i].ClosestPointOnPlane(transform.position);
          if (Vector3.Dot((points[i+1] - points[i]).normalized, (planePoint-points[i+1]).normalized) < 0)
          {
            if (Vector3.Dot((points[i] - points[i+1]).normalized, (planePoint - points[i]).normalized) < 0)
            {
              Vector2 vecToPlane = planePoint - (Vector2) transform.position;
              float distToPlane = Mathf.Abs(planes[i].GetDistanceToPoint(transform.position));
              if (distToPlane < 100)
              {
                // Returning here also skips the torque and wrapping for this frame.
                if (distToPlane == 0) return;
                // Example: body mass 1 and segment length 10 (mass 1) at distance 2 give
                // 6.674*1*1/4 ≈ 1.67.
                float pull = (G * Rigidbody.mass * planeMasses[i]) / Mathf.Pow(distToPlane,2);
                // The normal is flipped when needed, so the force points from the body toward the
                // plane.
                Vector2 pullVector = (Vector2)(Vector2.Dot(planes[i].normal, vecToPlane) < 0 ? planes[i].normal*-1 : (planes[i].normal)) * pull;
                Rigidbody.AddForce(pullVector);
              }
            }
         }
      }
    }
    if(Input.anyKey)
    {
      if (Input.GetKey(KeyCode.D))
      {
        Rigidbody.AddTorque(-10);
      } else if (Input.GetKey(KeyCode.A))
      {
        Rigidbody.AddTorque(10);
      }
    }
    // Crossing an edge of the -5..5 square moves the body 10 units to the opposite side, e.g. x =
    // 5.2 becomes -4.8.
    if (transform.position.x > 5)
    {
      transform.position += Vector3.left*10;
      
    }
    if (transform.position.x < -5)
    {
      transform.position += Vector3.right*10;
    }
    if (transform.position.y > 5)
    {
      transform.position += Vector3.down*10;
    }
    if (transform.position.y < -5)
    {
      transform.position += Vector3.up*10;
    } 
  }
}
