/*
 * Copies this sprite's width to a list of background sprites the first time the width differs from
 * its value at Start. The isUpdated flag then stops any further checks, so later width changes are
 * not passed on.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapAutoScale : MonoBehaviour
{

    public List<UI2DSprite> lsBackgroundScroll;

    private UI2DSprite sprite2D;

    private bool isUpdated;

    private int width;



	// Use this for initialization
	void Start () 
    {

        sprite2D = GetComponent<UI2DSprite>();

        width = sprite2D.width;

	}
	
	// Update is called once per frame
	void Update () 
    {

        if (!isUpdated)
        {
            int newWidth = sprite2D.width;

            if (newWidth != width)
            {
                width = newWidth;

                isUpdated = true;

                foreach (UI2DSprite sprite in lsBackgroundScroll)
                {
                    sprite.width = width;
                }
            }
        }

	}
}
