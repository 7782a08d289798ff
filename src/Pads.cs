/*
 * Spawns a pair of pads, one right and one left, on a timer that speeds up with President.nivel,
 * each pad picked at random from its own array.
 */
using UnityEngine;

public class Pads : MonoBehaviour
{
    public Object[] PadDer;
    public Object[] PadIzq;
    float tiempo;

    bool primero;

    void Update()
    {
        tiempo += Time.deltaTime;
        spawnPads();

    }
    #region spawns pads
    public void spawnPads(){
        // The first pair waits 0.7 seconds. After that the gap is 0.6, 0.35, 0.22 and 0.09 seconds
        // for levels 0 to 3, and any other level spawns nothing more.
        if(!primero && tiempo >= 0.7f){
            spawnCalles();
            primero= true;
            // Resetting to 0 drops the overshoot, so at 60 frames a second the 0.09 gap really
            // takes 6 frames, about 0.1 seconds.
            tiempo=0;
        }
        if (primero){
            if (President.nivel == 0 && tiempo >= 0.6)
        {
            spawnCalles();
            tiempo = 0;

        }
            if (President.nivel == 1 && tiempo >= 0.35){
            spawnCalles();
            tiempo = 0;
        }       
            if (President.nivel == 2 && tiempo >= 0.22){
                spawnCalles();
                tiempo = 0;
            } 
            if (President.nivel == 3 && tiempo >= 0.09){
                spawnCalles();
                tiempo = 0;
            }
        }

    }

    public void spawnCalles(){
        spawnPadDer();
        spawnPadIzq();
    }

    public void spawnPadDer(){
        // Integer Random.Range leaves out the upper bound, so the pick is 0 to 3 and each array
        // needs at least four entries.
        int PadAleatorio = Random.Range(0,4);
        Vector3 posicion = new Vector3(5.46f,0.9f,25.72f);
        Instantiate(PadDer[PadAleatorio], posicion, Quaternion.identity);
    }
    public void spawnPadIzq(){
        int PadAleatorio = Random.Range(0,4);
        Vector3 posicion = new Vector3(-0.6f,0.9f,54.71f);
        // Left pads are turned 180 degrees about y.
        Instantiate(PadIzq[PadAleatorio], posicion, Quaternion.Euler(0,180,0));
    }
    #endregion
}
