using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public bool inputJump;
    public bool holdingInputJump;

    float gravity = 20f;
    float jumpSpeed = 9f;
    float verticalSpeed;
    Map map;
    CharacterCollider character;

    void Start()
    {
        map = (Map)FindObjectOfType(typeof(Map));
        character = GetComponent<CharacterCollider>();
    }

    void Update()
    {
        if (character.isGrounded && inputJump)
        {
            verticalSpeed = jumpSpeed;
        }
        // A held jump rises under half the gravity, so it goes higher than a tapped one.
        if (holdingInputJump && verticalSpeed > 0)
        {
            verticalSpeed -= gravity / 2 * Time.deltaTime;
        }
        else
        {
            verticalSpeed -= gravity * Time.deltaTime;
        }
        transform.position += Vector3.up * (verticalSpeed * Time.deltaTime);

        // The collision tells the collider of each contact, so it is grounded again only when
        // this frame's push-out came from below.
        character.isGrounded = false;
        MapCharacterCollision.Collision(map, character);
        if (character.isGrounded && verticalSpeed < 0)
        {
            verticalSpeed = 0;
        }
    }
}
