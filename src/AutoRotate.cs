/*
 * Spins its object about its local y axis at speed degrees per second.
 */
using UnityEngine;
public class AutoRotate : MonoBehaviour
{
    public float speed;
    void Update()
    {
        transform.Rotate(Vector2.up * Time.deltaTime * speed);
    }
}
