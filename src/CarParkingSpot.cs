/*
 * Decides each frame whether the player's car sits parked in this spot and writes the answer into
 * Game.carParked. The car reference is picked up by tag on the first trigger entry. From then on,
 * the spot counts carsensor objects inside its collider bounds.
 */
using UnityEngine;

public class CarParkingSpot : MonoBehaviour
{
    private Game gameScript;
    private GameObject car;
    void Start()
    {

        gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
    }

    void Update()
    {
        int counter = 0;
        if (car)
        {
            Bounds bounds = this.gameObject.collider.bounds;

            GameObject[] sensors = GameObject.FindGameObjectsWithTag("carsensor");
            foreach (GameObject sensor in sensors)
            {
                if (bounds.Contains(sensor.transform.position))
                    counter++;
            }

            // Four or more sensors inside count as fully in the spot. The car must also be under
            // 0.5 km/h, e.g. 0.1 m/s gives 0.36.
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
    void OnTriggerEnter(Collider other)
    {
            car = GameObject.FindGameObjectWithTag("car");
    }
}
