/*
 * Checks parking the same way as the parking spot script, but only while parkCar is set, and it
 * looks the car up by tag every frame rather than on trigger entry. When the car exists, four or
 * more carsensor objects inside this collider's bounds plus a speed under 0.5 km/h set
 * Game.carParked; anything else clears it.
 */
using UnityEngine;

public class Garage : MonoBehaviour
{
    public bool parkCar = false;
    Game gameScript;
    // Use this for initialization
    void Start()
    {
        gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
    }

    // Update is called once per frame
    void Update()
    {
        if (parkCar)
        {
            int counter = 0;

            GameObject car = GameObject.FindGameObjectWithTag("car");
            if (car)
            {
                Bounds bounds = this.gameObject.collider.bounds;

                GameObject[] sensors = GameObject.FindGameObjectsWithTag("carsensor");
                foreach (GameObject sensor in sensors)
                {
                    if (bounds.Contains(sensor.transform.position))
                        counter++;
                }

                if (counter >= 4)
                {
                    //stop car
                    float speed = car.rigidbody.velocity.magnitude * 3.6f;

                    if (speed < 0.5f)
                    {

                        gameScript.carParked = true;
                    }
                    else
                    {
                        gameScript.carParked = false;
                    }
                }
                else
                {
                    gameScript.carParked = false;
                }
            }
        }
       
    }
}
