using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Move : MonoBehaviour
{
    //esta variable contiene todos los puntos de la ruta por donde se va a mover el player
    public Transform[] target;
    public float speed = 2f;
    //esta es la variable que nos indica en cual punto se va a detener el jugador
    private int puntoParado = 2;
    //guarda la direccion hacia donde se mueve el player
    private Vector3 dir;
    //estas variables sirven para saber en que direccion se desplazo el dedo
    private Vector2 startPos;
    private Vector2 endPos;
    private Vector2 direction;
    //las animaciones del player
    private Animator anim;
    //con esta variable sabemos si el jugador murio
    private bool momentDead;


    // Start is called before the first frame update
    void Start()
    {
        //se guarda en una variable el script animator para luego llamar a sus funciones
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        //inicializamos la funcion que controla el touch screen
        touchControl();

        //con este IF obtenemos si el punto de la ruta es diferente de la posicion en x del player y asi mismo lo movemos nuevamente
        //si el punto coincide con la posicion del player se detiene el player
        if (!puntosParecidos(transform.position.x, target[puntoParado].position.x))
        {
            moverPlayer();

        }else
        {
            dir = Vector3.zero;
        }

        // Any other level, including 0 after a death, keeps the last speed.
        if(President.nivel == 1)
        {
            anim.speed = 1.25f;
        }

        if (President.nivel == 2)
        {
            anim.speed = 2f;
        }

        if (President.nivel == 3)
        {
            anim.speed = 3f;
        }
    }

    //Esta funcion indica si dos valores estan lo bastante cerca para considerarse iguales
    public bool puntosParecidos(float A, float B)
    {
        // Because movement eases in, the player never lands exactly on the lane, so this 0.1
        // tolerance is what stops it.
        return Mathf.Abs(A-B)<0.1f;
    }

    //con esta variable sabemos si el deslizamiento actual ya fue procesado
    private bool yaEntro;
    public void touchControl()
    {
        //esta condicional detecta si hay algun dedo sobre la pantalla
        if (Input.touchCount > 0)
        {
            //detectamos el toque del dedo en 0 = el primer dedo tocando
            Touch touch = Input.GetTouch(0);

            //se almacenan las posiciones de los touchs
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;
                    break;

                case TouchPhase.Moved:
                    // Only one lane change per swipe; the flag is cleared when the finger lifts or the
                    // touch is cancelled.
                    if (!yaEntro)
                    {
                        yaEntro = true;

                        // A purely vertical swipe (x of 0) changes no lane but still uses up the
                        // swipe.
                        direction = touch.position - startPos;
                        //esta condicional se encarga de saber hacia que direccion se deslizo el dedo de entre 2 puntos
                        if (direction.x > 0)
                        {
                            // Lanes are limited to indices 1 to 3, starting at 2, so target needs
                            // at least four entries and index 0 is never used.
                            if (puntoParado != 3)
                            {
                                puntoParado++;
                            }
                        }
                        else if (direction.x < 0)
                        {
                            if (puntoParado != 1)
                            {
                                puntoParado--;
                            }
                        }
                    }
                    
                    break;

                case TouchPhase.Canceled:
                case TouchPhase.Ended:
                    yaEntro = false;
                    break;

            }

        }
    }

    //esta funcion es llamada en el IF que se encarga de mover al player
    public void moverPlayer()
    {
        // While dying, the fly animations must not replace the death animation.
        if (!momentDead)
        {
            if (target[puntoParado].position.x > transform.position.x)
            {
                anim.Play("flyRight");
            }
            else
            {
                anim.Play("flyLeft");
            }

            dir = target[puntoParado].position - transform.position;
            // The step is proportional to the remaining distance, so the player slows as it nears
            // the lane: 2 units away with speed 2 and a 0.02 s frame moves 0.08. Translate works
            // in local space by default.
            transform.Translate(dir * Time.deltaTime * speed);
        }
    }

    //si el player entra en contacto con un objecto con esta propiedad aumentamos el tiempo y destruimos el objeto
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Potenciador")
        {
            President.tempo = President.tempo + 10;
            Destroy(other.gameObject);
        }
    }

    //esta es la funcion que se ejecuta cuando el player choca contra algo
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "auto")
        {
            StartCoroutine(Die());
        }
    }

    //esta funcion se ejecuta al momento que el player choca contra un auto y actualiza los records de tiempo y ofertas
    IEnumerator Die()
    {
        momentDead = true;
        anim.Play("die");
        //verificamos si el tiempo actual es mayor que el valor record y lo actualizamos
        if (President.tempo > PlayerPrefs.GetFloat("top"))
        {
            PlayerPrefs.SetFloat("top", President.tempo);
        }
        //le damos tiempo a la animación
        yield return new WaitForSeconds(0.85f);

        //Actualizamos el record de el numero de ofertas recolectadas
        PlayerPrefs.SetInt("oferta", (int)President.tempo / 3);
        PlayerPrefs.Save();
        //reiniciamos a 0 el tiempo
        President.tempo = 0;
        President.nivel = 0;
        momentDead = false;
        // A time scale of 0 pauses the game once the death animation has had its time.
        Time.timeScale = 0;
    }
}
