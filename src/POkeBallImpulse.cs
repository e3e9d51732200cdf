using UnityEngine;

public class POkeBallImpulse : MonoBehaviour
{
    Rigidbody rg;
    GameObject pointgo;
    float time_live;

    // Start is called before the first frame update
    void Start()
    {
        time_live = 4;
        rg = gameObject.GetComponent<Rigidbody>();
        pointgo = GameObject.FindGameObjectWithTag("Finish");
        // A single launch impulse of 14 along local forward. Its direction comes from the spawn
        // rotation.
        rg.AddRelativeForce(Vector3.forward * 14, ForceMode.Impulse);
    }

    // Update is called once per frame
    void Update()
    {
       time_live -= Time.deltaTime;
   
        // The ball removes itself after 4 seconds, whether or not it hit anything.
        if (time_live <= 0)
        {
            Destroy(gameObject);
        }
    }
}
