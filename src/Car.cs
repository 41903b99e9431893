/*
 * Tracks whether the player's car has crashed, run out of time or cleared the level. While any of
 * these holds, it forces its MobileCarController to zero throttle and full brake every frame.
 * Collisions with objects tagged block or aicar report a crash to the tagged Game object, but only
 * before the level is cleared.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    private bool lostObj = false;
    private bool crashed = false;
    private bool outOfTime = false;
    private bool clear = false;
    private Game gameScript;
	void Start () {
        
            gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<Game>();
	}
	
    void OnCollisionEnter(Collision col)
    {
        string tag = col.gameObject.tag;
        if (tag=="block" || tag=="aicar")
        {
            Crashed();
        }
    }
    /// <summary>
    /// Crashed is another player failing method.
    /// Whenever the player has an accident.
    /// </summary>
    public void Crashed()
    {
        if (!clear)
        {
            crashed = true;
            gameScript.Crashed();
        }
    }
   
    public void OutOfTime()
    {
        outOfTime = true;
    }
   
    public void Clear()
    {
        clear = true;
    }
	// Update is called once per frame
	void Update () {
        
        if (clear || crashed || outOfTime)
        {
            GetComponent<MobileCarController>().throttle = 0;
            GetComponent<MobileCarController>().brake = 1;
        }
	}
}
