using UnityEngine;
using CarStructure;

/// <summary>
/// Car prefabs indexed by the stored "selectedCar" value.
/// </summary>
public class LevelCars : MonoBehaviour 
{
    /// <summary>
    /// List of assigned GameObjects of player's car
    /// </summary>
    public GameObject[] Cars;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
