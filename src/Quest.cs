/*
 * Spins the object about its y axis with rising speed until it completes one turn. It then flips
 * the object by 180 degrees four times on a timed pattern and starts spinning again, repeating
 * without end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Quest : MonoBehaviour
{
    public float rotY = 0;
    public float angle;
    private float rot;
    private bool spin = false;
    private bool half = false;
    private bool start = true;
    private Transform picture;
    private Quaternion q;
    // Start is called before the first frame update
    void Start()
    {
        picture = GetComponent<Transform>();
        Spin();
    }

    // Update is called once per frame
    void Update()
    {
        // The y angle in degrees, 0 up to 360.
        rot = transform.eulerAngles.y;
        // An angle of exactly 0 maps to 360; the start flag below keeps that first reading from
        // counting as a finished turn.
        if (rot > 0)
        {
            angle = rot;
        }
        else
        {
            angle = rot + 360;
        }
        if (spin)
        {
            if(!half)
            { 
            // A turn counts as done only after the angle has passed through 0..100 and then gone
            // above 355.
            if(angle>0 && angle < 100 )
            {
                    start = false;
                    
            }
            if (angle > 355 && !start)
            {
                    half = true;
                    
            }
            // rotY is degrees per frame and grows by 0.5 per second, so the spin keeps speeding
            // up.
            rotY += 0.5f  * Time.deltaTime;
            transform.Rotate(0, rotY, 0);

            }
            else
            {
                    spin = false;
                    half = false;
                    start = true;
              
                    // Spinning stays paused until LR sets spin again; its four 180-degree flips
                    // add up to 720 degrees, leaving the object facing as it did before.
                    StartCoroutine("LR");
            }

        }




    }
    void Spin()
    {
        spin = true;
    }


    IEnumerator LR()
    {
        yield return new WaitForSeconds(1f);
        rotY = 180;
        picture.Rotate(0, rotY, 0);
        yield return new WaitForSeconds(2f);

        picture.Rotate(0, rotY, 0);
        yield return new WaitForSeconds(3f);

        picture.Rotate(0, rotY, 0);
        yield return new WaitForSeconds(0.5f);
        picture.Rotate(0, rotY, 0);
        rotY = 0;
        yield return new WaitForSeconds(1f);
        half = false;
        spin = true;
    }


}
