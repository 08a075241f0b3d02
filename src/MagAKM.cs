/*
 * Keeps a magazine as a stack of round prefabs. Keys Z, X and C push Bullet1, Bullet2 or Bullet3
 * while fewer than MaxAmmoCount rounds are loaded, and V pops the last one. Bullets is an array
 * copy of BulletList, and AmmoCount follows its length each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagAKM : MonoBehaviour
{
    public int AmmoCount;
    public int MaxAmmoCount;
    public GameObject Bullet1, Bullet2, Bullet3;
    public GameObject[] Bullets;
    public List<GameObject> BulletList = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    AmmoCount = Bullets.Length;
        for(int Checker = 0; Checker < Bullets.Length; Checker++)
        {
        }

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
        // Bullets is rebuilt after every change because MagManagerAKM reads the top round from
        // this array.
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
        // Removes the newest round, so the last round loaded fires first.
        BulletList.RemoveAt(BulletList.Count - 1);
        Bullets = BulletList.ToArray();

    }
}
