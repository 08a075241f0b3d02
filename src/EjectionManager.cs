/*
 * Spawns a spent casing at this object's position and throws it with random force and spin. A
 * firing script first sets CasingToEject to one of the three shell prefabs and then calls
 * EjectBullet. Each casing is destroyed 30 seconds after it spawns.
 */
using UnityEngine;

public class EjectionManager : MonoBehaviour
{
    public GameObject CasingToEject;
    public GameObject SpawnedCasing;
    public GameObject StandardShellGo, HPShellGo, APShellGo;
    public Rigidbody CasingRB;
    public float RandRotSide, RandRotUp, forceOut, forceUp;
    public float UpMultiplyer, OutMultiplyer, RotMultiplyer;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Destroy(SpawnedCasing, 30);
    }

    public void EjectBullet()
    {
        SpawnedCasing = Instantiate(CasingToEject, this.transform.position, Quaternion.identity);
        CasingRB = SpawnedCasing.GetComponent<Rigidbody>();
        //Randomize the ejection forces and spin
        forceOut = Random.Range(-50f * OutMultiplyer, -100f * OutMultiplyer);
        forceUp = Random.Range(50f * UpMultiplyer, 100f * UpMultiplyer);
        RandRotSide = Random.Range(50f * RotMultiplyer, 100f * RotMultiplyer);
        RandRotUp = Random.Range(5f * RotMultiplyer, 50f * RotMultiplyer);
        // forceOut is always negative, so the push goes along -right. With OutMultiplyer 1 it lies
        // between -50 and -100.
        CasingRB.AddForce(transform.right * forceOut);
        CasingRB.AddForce(transform.up * forceUp);
        CasingRB.AddTorque(transform.up * RandRotSide);
        CasingRB.AddTorque(transform.right * RandRotUp);
        Destroy(SpawnedCasing, 30);
    }
}
