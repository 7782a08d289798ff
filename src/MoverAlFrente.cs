/*
 * Moves its object forward at the Inspector speed, removes it once it passes z = -20, and speeds
 * it up when President.nivel reaches 1, 2 or 3.
 */
using UnityEngine;

public class MoverAlFrente : MonoBehaviour
{
    public float speed;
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
    /// Multipliers scale the base speed and apply once each: a base of 8 becomes 12, 16 and 24 at
    /// levels 1 to 3. A return to level 0 keeps the last speed.
    /// </summary>
    public void niveles(){
        if (President.nivel==1 && !done[1]){
            speed = speedAlt*1.5f;
            done[1]=true;
        }
        if (President.nivel==2 && !done[2]){
            speed = speedAlt*2f;
            done[2]=true;
        }
        if (President.nivel==3 && !done[3]){
            speed = speedAlt*3;
            done[3]=true;

        }
    }
}
