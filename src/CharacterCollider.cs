using UnityEngine;

public class CharacterCollider : MonoBehaviour
{
    public float radius = 0.4f;
    public float height = 1f;
    public bool isGrounded;

    /// <summary>
    /// The centres of the capsule's end spheres, measured from the feet at transform.position.
    /// </summary>
    public Vector3 bottom
    {
        get { return Vector3.up * radius; }
    }

    public Vector3 top
    {
        get { return Vector3.up * (height - radius); }
    }

    public void OnCollision(Vector3 point, Vector3 normal)
    {
        // A push whose normal points up is ground under the character.
        if (normal.y > 0.5f)
        {
            isGrounded = true;
        }
    }
}
