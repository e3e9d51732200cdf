/*
 * Once a collider tagged "PokeBall" enters the trigger, shrinks the object evenly each frame, and
 * destroys it when its scale reaches a tenth of its starting x scale.
 */
using UnityEngine;

public class PokemonCatch : MonoBehaviour
{
    float scale_down;
    bool down;
    float trans_start;
    // Start is called before the first frame update
    void Start()
    {
        trans_start = transform.localScale.x;
        scale_down = trans_start;
        down = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (down == true)
        {
            // The shrink step is per frame, not per second. For example, from a scale of 1 it
            // takes (1 - 0.1) / 0.005 = 180 frames to reach 0.1.
            scale_down -= 0.005f;
            gameObject.transform.localScale = new Vector3(scale_down, scale_down, scale_down);
        }
        if (transform.localScale.x <= trans_start/10)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PokeBall")
        {
            down = true;
        }
    }
}
