/*
 * Per-level settings. LevelLoader reads the spawn point, the car's yaw, and the night, fog and
 * rain switches.
 */
using UnityEngine;
using CarStructure;
public class Level : MonoBehaviour {

    public float carRotate;
    public Transform carInstantiatePoint;
    public bool night;
    public bool fog;
    public bool rain;
    public GameObject start;
    public GameObject end;
    public GameObject people;
    public float time;

    // Use this for initialization
    void Start () {
	
	}

    
}
