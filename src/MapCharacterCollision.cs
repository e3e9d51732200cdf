/*
 * Pushes a character collider out of solid map blocks. Each pass scans the block cells around the
 * collider, takes the deepest contact from BlockCharacterCollision, moves the transform by that
 * contact's push vector and reports the contact point and normal to the collider. It stops early
 * once nothing overlaps.
 */
using UnityEngine;

public class MapCharacterCollision
{
    public static void Collision(Map map, CharacterCollider collider)
    {
        // At most three pushes per call, so an overlap created by one push can be handled on the
        // next pass, but an overlap can still remain after the last pass.
        const int maxIter = 3;

        for (int i = 0; i < maxIter; i++)
        {
            Contact? closest = GetClosestContact(map, collider);

            if (closest == null)
            {
                return;
            }

            Contact contact = closest.Value;
            collider.transform.position += contact.delta;
            collider.OnCollision(contact.b, contact.delta.normalized);
        }
    }

    static Contact? GetClosestContact(Map map, CharacterCollider collider)
    {
        // Read afresh on each call, so every pass sees the position left by the previous push.
        Vector3 pos = collider.transform.position;

        // Cells span the horizontal radius and the range from the feet to the collider's height,
        // rounded outward: pos.x 2.3 with radius 0.4 scans x from 1 to 3.
        int minX = Mathf.FloorToInt(pos.x - collider.radius);
        int minY = Mathf.FloorToInt(pos.y);
        int minZ = Mathf.FloorToInt(pos.z - collider.radius);

        int maxX = Mathf.CeilToInt(pos.x + collider.radius);
        int maxY = Mathf.CeilToInt(pos.y + collider.height);
        int maxZ = Mathf.CeilToInt(pos.z + collider.radius);

        Contact? bestContact = null;
        for (int x = minX; x <= maxX; x++)
        {
            for (int y = minY; y <= maxY; y++)
            {
                for (int z = minZ; z <= maxZ; z++)
                {
                    Block block = map.GetBlock(x, y, z);
                    if (block.IsSolid())
                    {
                        Vector3 blockPos = new Vector3i(x, y, z);
                        Contact? contactNullable = 
                            BlockCharacterCollision.GetContactBlockCharacter(blockPos, pos, collider);

                        if (contactNullable == null)
                        {
                            continue;
                        }

                        Contact contact = contactNullable.Value;

                        // A zero push comes from a sphere centre inside the block, which gives no
                        // direction to push in.
                        if (contact.delta.magnitude <= float.Epsilon)
                        {
                            continue;
                        }

                        // sqrDistance is now the squared push length, so the deepest overlap wins: a
                        // block merely touched (a push of rounding size) cannot hide one run into.
                        if (bestContact == null || contact.sqrDistance > bestContact.Value.sqrDistance)
                        {
                            bestContact = contact;
                        }
                    }
                }
            }
        }
        return bestContact;
    }

}
