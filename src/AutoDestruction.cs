/*
 * Removes its own GameObject 3.5 seconds after it starts.
 */
using UnityEngine;
public class AutoDestruction : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject,3.5f);
    }
}
