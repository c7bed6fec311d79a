/*
 * Moves target around a circle of the given radius about its parent origin, advancing angle by
 * speed degrees per second; angle 0 places it at (0, radius) and angle 90 at (-radius, 0).
 */
using UnityEngine;



public class SpiritParticleRotate : MonoBehaviour

{



    public GameObject target;



    public float radius;



    public float angle;



    public float speed=60;



    // Update is called once per frame

    void Update()

    {

        float x = radius * Mathf.Sin(angle * 2 * 3.14f / 360 * -1);

        float y = radius * Mathf.Cos(angle * 2 * 3.14f / 360 * -1);



        target.transform.localPosition = new Vector3(x, y, target.transform.localPosition.z);

        angle += Time.deltaTime * speed;

    }

}
