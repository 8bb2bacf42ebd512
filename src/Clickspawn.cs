/*
 * Every frame, two independent timers spawn short-lived copies: Brick copies at a random x on a
 * fixed row, with a random width and a mass matched to their area, and Bongbong copies at random
 * points inside the rectangle of the corner transforms, with a random uniform size. Each copy is
 * destroyed 1.4 seconds after it appears.
 */
using System;
using UnityEngine;
public class Clickspawn : MonoBehaviour
{
    public GameObject Brick;
    public GameObject Bongbong;
    public Camera camera;

    public GameObject obj1,obj2,obj3;

    public Transform topLeft;
    public Transform topRight;
    public Transform botLeft;
    public Transform botRight;

    private float SPAWN_INTERVAL = 0.25f;
    private float SPAWN_INTERVAL_BONGBONG = 0.07f;
    /// <summary>
    /// Starting at negative infinity makes both timers fire on the first frame.
    /// </summary>
    private float lastSpawnTime = -Mathf.Infinity;
    private float lastSpawnTimeBongBong = -Mathf.Infinity;

    private void Update()
    {
        if (lastSpawnTime + SPAWN_INTERVAL < Time.time)
        {

            // Integer Range excludes its upper bound, so x is -8 to 7.
            int topDownRand = UnityEngine.Random.Range(-8, 8);

            Vector3 refPos = new Vector3(topDownRand, 3, 1);

            GameObject a = (GameObject)UnityEngine.Object.Instantiate(Brick, refPos, Brick.transform.rotation);
            a.transform.Rotate(0, 0, UnityEngine.Random.Range(0, 0));
            a.transform.localScale = new Vector3(UnityEngine.Random.Range(1f, 2f), 0.6f, 1) * 0.4f;
            // Mass follows area: a width factor of 1.5 gives 0.6 by 0.24, so mass 0.72.
            a.rigidbody2D.mass = a.transform.localScale.x*a.transform.localScale.y * 5;
            Destroy(a,1.4f);
            lastSpawnTime = Time.time;

        }

        if (lastSpawnTimeBongBong + SPAWN_INTERVAL_BONGBONG < Time.time)
        {


            Vector3 topLeftPos = topLeft.transform.position;
            Vector3 topRightPos = topRight.transform.position;
            Vector3 botLeftPos = botLeft.transform.position;
            Vector3 botRightPos = botRight.transform.position;


            // x spans the top edge, and y runs from the bottom-left corner up to the top-left
            // corner.
            Vector3 refPos = new Vector3(UnityEngine.Random.Range(topLeftPos.x,topRightPos.x),
						UnityEngine.Random.Range(botLeftPos.y,topLeftPos.y),1);


            GameObject a = (GameObject)UnityEngine.Object.Instantiate(Bongbong,  refPos
                , Bongbong.transform.rotation);

            float ranNum = UnityEngine.Random.Range(0.3f, 1f);
            a.transform.localScale = new Vector3(ranNum, ranNum, 1);


            Destroy(a, 1.4f);
            lastSpawnTimeBongBong = Time.time;

        }
    }

}
