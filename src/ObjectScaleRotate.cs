/*
 * Plays a growing, fading effect. Each enable resets the scale to 1 and alpha to 1 and picks one
 * of five fixed orientations; after that, every frame widens x and y by 0.75 and lowers alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectScaleRotate : MonoBehaviour
{
    private Transform thisT;
    Renderer thisR;
    Color col;
    private void Awake()
    {
        thisT = transform;
        thisR = GetComponent<Renderer>();
        // Reading material gives this renderer its own material instance, so alpha changes stay on
        // this object.
        col = thisR.material.color;
    }
    private void OnEnable()
    {
        thisT.localScale = new Vector3(1f, 1f, 1f);
        col.a = 1f;
        thisR.material.color = col;
        // Integer Random.Range excludes 5, so rnd is 0 to 4 and one branch always matches.
        int rnd = Random.Range(0, 5);
        if (rnd == 0)thisT.eulerAngles = new Vector3(15, -45, 0);
        else if(rnd == 1) thisT.eulerAngles = new Vector3(12, -75, 7);
        else if (rnd == 2)  thisT.eulerAngles = new Vector3(30, 54, -20);
        else if (rnd == 3) thisT.eulerAngles = new Vector3(34, 71, -85);
        else if (rnd == 4) thisT.eulerAngles = new Vector3(-47, 62, -44);
        StartCoroutine(Play());
    }
    IEnumerator Play()
    {
        while(true)
        {
            thisT.localScale = new Vector3(thisT.localScale.x + 0.75f, thisT.localScale.y + 0.75f, thisT.localScale.z);
            if (col.a > 0f)
            {
                // Alpha falls 0.025 per frame, so it reaches about zero after 40 frames; the scale
                // keeps growing until the object is disabled.
                col.a -= 0.025f;
                thisR.material.color = col;
            }
            yield return null;
        }
    }
}
