/*
 * Models a magazine as an ordered list of round prefabs, with the Bullets array mirroring the list
 * after each change. Three keys add one of three round types while below capacity, and a fourth
 * key removes the last added round.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagMak : MonoBehaviour
{
    public int AmmoCount;
    public int MaxAmmoCount;

    public List<GameObject> BulletList = new List<GameObject>();

    public GameObject Bullet1;
    public GameObject Bullet2;
    public GameObject Bullet3;

    public GameObject[] Bullets;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // AmmoCount is taken from the array length at the start of Update. A round added in this
        // frame is therefore counted from the next frame.
        AmmoCount = Bullets.Length;

        if (Input.GetKeyDown(KeyCode.Z) && AmmoCount < MaxAmmoCount)
        {
            AddBullet1();
        }

        if (Input.GetKeyDown(KeyCode.X) && AmmoCount < MaxAmmoCount)
        {
            AddBullet2();
        }

        if (Input.GetKeyDown(KeyCode.C) && AmmoCount < MaxAmmoCount)
        {
            AddBullet3();
        }

        if (Input.GetKeyDown(KeyCode.V))
        {
            RemoveBullet();
        }
    }

    public void AddBullet1()
    {
        BulletList.Add(Bullet1);
        // Rebuilding the array after every change keeps Bullets equal to BulletList.
        Bullets = BulletList.ToArray();
    }

    public void AddBullet2()
    {
        BulletList.Add(Bullet2);
        Bullets = BulletList.ToArray();
    }

    public void AddBullet3()
    {
        BulletList.Add(Bullet3);
        Bullets = BulletList.ToArray();
    }

    public void RemoveBullet()
    {
        if (BulletList.Count == 0)
        {
            return;
        }
        // Removes the last-added round, so rounds leave in the reverse order of loading. An empty
        // list returns early above.
        BulletList.RemoveAt(BulletList.Count - 1);
        Bullets = BulletList.ToArray();
    }
}
