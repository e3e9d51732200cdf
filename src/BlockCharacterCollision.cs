/*
 * Tests a character collider against the unit cube centred on one block position and turns any
 * overlap into a push. GetClosestPoint clamps a point onto the cube, and GetContactBlockCharacter
 * tries the bottom and top sphere centres, keeps the nearer one and rejects it beyond the radius.
 */
using UnityEngine;

public class BlockCharacterCollision
{

    public static Contact? GetContactBlockCharacter(Vector3 blockPos, Vector3 pos, CharacterCollider collider)
    {
        Contact bottom = GetClosestPoint(blockPos, pos + collider.bottom);
        Contact top = GetClosestPoint(blockPos, pos + collider.top);

        Contact contact = bottom;
        if (top.sqrDistance < contact.sqrDistance)
        {
            contact = top;
        }

        if (contact.sqrDistance > collider.radius * collider.radius)
        {
            return null;
        }

        // delta points from the sphere centre to the cube, so moving b by the radius makes it the
        // sphere's surface point and turns delta into the push: radius 0.5 at distance 0.3 gives
        // 0.2 outward. A centre inside the cube gives a zero push.
        var delta = contact.delta.normalized * collider.radius;
        contact.b = contact.b + delta;
        return contact;
    }

    static Contact GetClosestPoint(Vector3 blockPos, Vector3 point)
    {
        Vector3 min = blockPos - Vector3.one / 2;
        Vector3 max = blockPos + Vector3.one / 2;

        Vector3 closest = point;
        for (int i = 0; i < 3; i++)
        {
            if (closest[i] > max[i])
            {
                closest[i] = max[i];
            }
            if (closest[i] < min[i])
            {
                closest[i] = min[i];
            }
        }
        return new Contact(closest, point);
    }
}

public struct Contact
{
    public Vector3 a;
    public Vector3 b;

    public Contact(Vector3 a, Vector3 b)
    {
        this.a = a;
        this.b = b;
    }

    public float sqrDistance
    {
        get { return (a - b).sqrMagnitude; }
    }

    public Vector3 delta
    {
        get { return a - b; }
    }
}
