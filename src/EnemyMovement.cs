/*
 * Stretches jet flames by vertical speed and yaws the object by horizontal motion, measuring
 * movement over 0.1 second windows. Play starts a new Movement every frame, so several
 * measurements overlap and each applies its result when its wait ends.
 */
using UnityEngine;
using System.Collections;

public class EnemyMovement : MonoBehaviour
{
    public LineRenderer[] jet;

    Transform thisT;

    void Awake()
    {
        thisT = transform;
    }

	void OnEnable ()
    {
        StartCoroutine(Play());
	}

    IEnumerator Play ()
    {
        while(true)
        {
            StartCoroutine(Movement());

            yield return null;
        }
    }

    IEnumerator Movement ()
    {
        float Y = thisT.position.y;
        float X = thisT.position.x;

        yield return new WaitForSeconds(0.1f);

        // Both branches below give 4 + |Dif| / 2, so moving 2 units up or down sets the flame
        // length to 5.
        float Dif = Y - thisT.position.y;

        if (Y > thisT.position.y)
        {
            Scale(4 + Dif / 2);
        }
        else if (Y < thisT.position.y)
        {
            Scale(4 - Dif / 2);
        }
        else
        {
            Scale(4);
        }

        // For example, 4 units of sideways motion gives a 30 degree yaw. Moves of 6.67 units or
        // more leave the previous yaw unchanged.
        float Angle = (thisT.position.x - X) * 7.5f;

        if(Angle < 50 && Angle > -50)
            thisT.eulerAngles = new Vector3(thisT.eulerAngles.x, Angle, thisT.eulerAngles.z); 
    }

    void Scale (float ScaleJet)
    {
       for(int a = 0; a < jet.Length; a++)
           jet[a].SetPosition(1, new Vector3(0, ScaleJet, 0));
    }
}
