/*
 * Sizes four jet flames from the object's per-frame velocity, one axis at a time. The flame
 * opposite the motion grows with speed up to 11, the flame on the leading side shrinks to 5, and
 * both rest at 8 when speed on that axis is within 0.05. OnEnable resets every flame's start and
 * end points. Move then recomputes velocity each frame from prevLoc.
 */
using UnityEngine;
using System.Collections;

public class EnemyMovementX : MonoBehaviour
{
    public LineRenderer JetY_Plus;
    public LineRenderer JetY_Less;
    public LineRenderer JetX_Plus;
    public LineRenderer JetX_Less;

    Transform thisT;
    /// <summary>
    /// prevLoc is not reset in OnEnable, so the first frame measures from the origin or from where
    /// the object last stood.
    /// </summary>
    Vector3 prevLoc = Vector3.zero;

    void Awake()
    {
        thisT = transform;
    }

    void OnEnable()
    {
        JetY_Plus.SetPosition(0, new Vector3(0, 3.9f, 0));
        JetY_Less.SetPosition(0, new Vector3(0, -3.9f, 0));

        JetX_Plus.SetPosition(0, new Vector3(-3.9f, 0, 0));
        JetX_Less.SetPosition(0, new Vector3(3.9f, 0, 0));

        JetY_Plus.SetPosition(1, new Vector3(0, 8, 0));
        JetY_Less.SetPosition(1, new Vector3(0, -8, 0));

        JetX_Plus.SetPosition(1, new Vector3(-8, 0, 0));
        JetX_Less.SetPosition(1, new Vector3(8, 0, 0));

        StartCoroutine(Move());
    }

    IEnumerator Move ()
    {
        while (true)
        {
            // This is velocity in units per second; moving 0.1 units in a 0.02 second frame gives
            // 5.
            Vector3 curVel = (thisT.position - prevLoc) / Time.deltaTime;

            if(curVel.y > 0.05f)
            {
                // When moving up, the lower flame lengthens by the speed, so a speed of 2 gives
                // -10, capped at -11 above speed 3.
                if (curVel.y + 8 > 11)
                {
                    // The leading flame shrinks to 5 while the trailing one is at its cap.
                    JetY_Plus.SetPosition(1, new Vector3(0, 5, 0));
                    JetY_Less.SetPosition(1, new Vector3(0, -11, 0));
                }
                else
                {
                    JetY_Plus.SetPosition(1, new Vector3(0, 5, 0));
                    JetY_Less.SetPosition(1, new Vector3(0, -curVel.y - 8, 0));
                }
            }
            else
            if (curVel.y < -0.05f)
            {
                // Any speed above 3 stretches the flame to its maximum of 11.
                if (curVel.y - 8 < -11)
                {
                    JetY_Plus.SetPosition(1, new Vector3(0, 11, 0));
                    JetY_Less.SetPosition(1, new Vector3(0, -5, 0));
                }
                else
                {
                    // When moving down, the upper flame lengthens, so a speed of -2 gives 10.
                    JetY_Plus.SetPosition(1, new Vector3(0, -curVel.y + 8, 0));
                    JetY_Less.SetPosition(1, new Vector3(0, -5, 0));
                }
            }
            else
            {
                // Near-zero vertical speed puts both flames back to the resting length of 8.
                JetY_Plus.SetPosition(1, new Vector3(0, 8, 0));
                JetY_Less.SetPosition(1, new Vector3(0, -8, 0));
            }

            // JetX_Plus sits on the negative x side, so it is the flame that grows when the object
            // moves right.
            if (curVel.x > 0.05f)
            {
                if (curVel.x + 8 > 11)
                {
                    JetX_Plus.SetPosition(1, new Vector3(-11, 0, 0));
                    JetX_Less.SetPosition(1, new Vector3(5, 0, 0));
                }
                else
                {
                    JetX_Plus.SetPosition(1, new Vector3(-curVel.x - 8, 0, 0));
                    JetX_Less.SetPosition(1, new Vector3(5, 0, 0));
                }
            }
            else
            if (curVel.x < -0.05f)
            {
                // The same holds here for speeds above 3 to the left.
                if (curVel.x - 8 < -11)
                {
                    JetX_Plus.SetPosition(1, new Vector3(-5, 0, 0));
                    JetX_Less.SetPosition(1, new Vector3(11, 0, 0));
                }
                else
                {
                    JetX_Plus.SetPosition(1, new Vector3(-5, 0, 0));
                    // Moving left at -2 gives the right flame a length of 10.
                    JetX_Less.SetPosition(1, new Vector3(-curVel.x + 8, 0, 0));
                }
            }
            else
            {
                JetX_Plus.SetPosition(1, new Vector3(-8, 0, 0));
                JetX_Less.SetPosition(1, new Vector3(8, 0, 0));
            }

            // Stores this frame's position for the next velocity.
            prevLoc = transform.position;

            yield return null;
        }
    }
}
