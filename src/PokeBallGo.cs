/*
 * When the "Pokeball" button is pressed and the cooldown has run out, spawns the prefab at
 * point_go, facing the way the main camera faces. It then starts a 4-second cooldown, and the
 * indicator object stays hidden while that cooldown runs.
 */
using UnityEngine;
using ControlFreak2;

public class PokeBallGo : MonoBehaviour
{
    public GameObject pokeball;
    public GameObject point_go;
    GameObject camerarot;
    public GameObject pokeball_off_on;
    float time_off;

    // Start is called before the first frame update
    void Start()
    {
        time_off = 0;
        pokeball_off_on.SetActive(true);
        camerarot = GameObject.FindGameObjectWithTag("MainCamera");
    }

    // Update is called once per frame
    void Update()
    {
        // The timer goes on falling below zero between throws, so the next press right after the
        // cooldown always passes the check.
        time_off -= Time.deltaTime;
        if (CF2Input.GetButtonDown("Pokeball") && time_off <= 0)
        {
            pokeball_off_on.SetActive(false); 
            time_off = 4;
            Instantiate(pokeball, point_go.transform.position, camerarot.transform.rotation); 
        }
        // The indicator comes back on the first frame after the cooldown ends.
        if (time_off <= 0)
        {
            pokeball_off_on.SetActive(true);
        }
    }
}
