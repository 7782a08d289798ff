/*
 * Moves its object forward at 10 units per second, removes it once it passes z = -20, and speeds
 * it up when President.nivel reaches 1, 2 or 3.
 */
using UnityEngine;

public class MoveCar : MonoBehaviour
{
    float speed=10;
    bool[] done = new bool[4];
    float speedAlt;
    // Start is called before the first frame update
    void Start()
    {   for (int i=0;i<4;i++)
        done[i] = false;
        speedAlt = speed;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward*Time.deltaTime*speed);
        if(transform.position.z < -20){
            Destroy(gameObject);
        }
        niveles();
    }

    /// <summary>
    /// Each multiplier applies to the base speed and only once: level 2 gives 10 × 2.2 = 22
    /// whatever came before, and a return to level 0 keeps the last speed.
    /// </summary>
    public void niveles(){
        if (President.nivel==1 && !done[1]){
            speed = speedAlt*1.5f;
            done[1]=true;
        }
        if (President.nivel==2 && !done[2]){
            speed = speedAlt*2.2f;
            done[2]=true;
        }
        if (President.nivel==3 && !done[3]){
            speed = speedAlt*3;
            done[3]=true;
        }
    }
}
