/*
 * A drifting pickup bounces off tagged walls and restores the touching ship's shield through its
 * ShipMovement component before disappearing. If it is not picked up, it blinks for 2 seconds
 * after 15 seconds and then disables itself. The despawn and movement coroutines both start in
 * OnEnable, so each activation of the pooled object begins a fresh 17-second life.
 */
using UnityEngine;
using System.Collections;

public class DropEnergy : MonoBehaviour{
	private Transform thisT;
	private Renderer thisR;
	private Vector3 dir;
	private float vel;
	
    private void Awake()
    {
        thisT = transform;
        thisR = GetComponent<Renderer>();
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        thisR.enabled = true;
        // The integer range 0..359 makes both components nonnegative, so the initial heading is
        // always toward the upper right.
        dir = new Vector3(Random.Range(0, 360), Random.Range(0, 360), 0);

        //velocidad
        vel = Random.Range(12, 50);

        //desactivar
        StartCoroutine("Deactivate");

        //moverse
        StartCoroutine("Move");
    }

    private IEnumerator Move()
    {
        while (true)
        {
            dir.z = 0;
            thisT.position = Vector3.MoveTowards(thisT.position, thisT.position + dir, vel * Time.deltaTime);
            yield return null;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Ship")
        {
            AudioFx.audioFX.PickUp();
            // The shield restore goes through the component on the colliding object, so an object
            // tagged Ship must carry a ShipMovement.
            other.gameObject.GetComponent<ShipMovement>().RestoreShield();

            gameObject.SetActive(false);
        }
        //sentido
        if (other.gameObject.tag == "Lateral")
        {
            dir.x *= -1;
        }
        if (other.gameObject.tag == "Horizontal")
        {
            dir.y *= -1;
        }
    }
    //++++ desactivar ++++++
    private IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(15);
        //efecto
        for (int i = 0; i < 10; i++)
        {
            thisR.enabled = false;
            yield return new WaitForSeconds(0.1f);
            thisR.enabled = true;
            yield return new WaitForSeconds(0.1f);
        }
        gameObject.SetActive(false);
    }
}
