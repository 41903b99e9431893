/*
 * Hides its own object as soon as any trigger collider touches it.
 */
using UnityEngine;

public class ArrowCollider : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        gameObject.SetActive(false);
    }
}
