/*
 * When an object tagged Config.FruitFlag hits the desk, its collider becomes a trigger so it
 * passes through, and it gets a vertical force of minus its y velocity times Give_ForceY. A fruit
 * falling at y velocity -2 receives +2000 along y.
 */
using UnityEngine;

public class DeskCollision : MonoBehaviour
{
    public int Give_ForceY = 1000;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Equals(Config.FruitFlag))
        {
            SphereCollider sb = collision.gameObject.GetComponent<SphereCollider>();
            BoxCollider b = collision.gameObject.GetComponent<BoxCollider>();
            // The sphere collider is checked first; a box collider is handled only when there is
            // no sphere.
            if (sb != null)
            {
                sb.isTrigger = true;
                sb.rigidbody.AddForce(0, -sb.rigidbody.velocity.y * Give_ForceY, 0);
            }
            else if (b != null)
            {
                b.rigidbody.AddForce(0, -b.rigidbody.velocity.y * Give_ForceY, 0);
                b.isTrigger = true;
            }
        }
    }
}
