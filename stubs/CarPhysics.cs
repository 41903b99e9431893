// Stand-ins for the KGF minimap and the car physics plug-in: plain components that keep what the
// scripts set; the speed comes from the car's Rigidbody.
using UnityEngine;

public class KGFMapSystem : MonoBehaviour
{
    public GameObject target;

    public void SetTarget(GameObject target)
    {
        this.target = target;
    }
}

public class MobileCarController : MonoBehaviour
{
    public float throttle;
    public float brake;
}

namespace CarStructure
{
    public class CarDynamics : MonoBehaviour
    {
        public enum Controller { Mobile, Keyboard }

        public Controller controller;
    }

    public class Drivetrain : MonoBehaviour
    {
        public float GetKmh()
        {
            return rigidbody.velocity.magnitude * 3.6f;
        }

        public float GetKph()
        {
            return GetKmh();
        }
    }

    public class CarCameras : MonoBehaviour
    {
        public Transform target;
        public Transform mtarget;
    }
}
