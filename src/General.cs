/*
 * Drives the bird-selection screen. Each frame it reads the saved coins and purchase flags from
 * PlayerPrefs and turns a horizontal swipe into a step of the shared selection President.player.
 * Then, for the selected bird from 1 to 6, it shows or hides the lock, the unlock text and the buy
 * button. Birds 2, 3 and 5 unlock when the saved best score passes a per-bird threshold, and birds
 * 4 and 6 are bought with coins through comprar. Only the selected bird model stays active, and
 * irAMenu leaves for the menu only while that bird is allowed.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class General : MonoBehaviour
{
    /// <summary>
    /// Lock image, shown by nivelPermitido while the selected bird is not allowed.
    /// </summary>
    public Image candado;
    public Image slide;
    /// <summary>
    /// Bird models indexed by selection number 1 to 6; slot 0 is never switched by this class.
    /// </summary>
    public GameObject[] pajaro = new GameObject[7];
    public GameObject botonComprar;
    public Text Unlocks;
    public Text Best;
    public Text coins;
    /// <summary>
    /// Copies of the saved DORADO and ROJO flags, refreshed every frame; a value above 0 means that
    /// bird was bought.
    /// </summary>
    int pajaroDoradoComprado;
    int pajaroRojoComprado;
    /// <summary>
    /// Best-score thresholds indexed like pajaro; only entries 2, 3 and 5 are read, by
    /// nivelDesbloqueado and the unlock texts.
    /// </summary>
    [SerializeField]
    int[] nivelesGanarPajaros = new int[7];
    /// <summary>
    /// Coin prices shown for birds 6 and 4 and charged by comprar.
    /// </summary>
    public int precioPorPajaroDorado;
    public int precioPorPajaroRojo;

    /// <summary>
    /// Set by nivelPermitido for the current selection and checked by irAMenu.
    /// </summary>
    bool pjPermitido;
    /// <summary>
    /// Odd cases set imparMostrado and even cases set parMostrado. Since selection moves one step
    /// at a time, every step flips parity, so each change redraws the birds exactly once.
    /// </summary>
    bool imparMostrado;
    /// <summary>
    /// Both flags start false, so the first frame draws whichever bird is selected, odd or even.
    /// </summary>
    bool parMostrado;
    bool yaEntro;

    /// <summary>
    /// startPos is saved at Began, and direction is taken from it at the first Moved event of a
    /// drag.
    /// </summary>
    Vector2 direction;
    Vector2 startPos;

    void Awake()
    {
        // Set in Awake so the screen is portrait before any Start runs.
        Screen.orientation = ScreenOrientation.Portrait;
    }
    void Start()
    {
        // Stays hidden until a coin bird, 4 or 6, is selected.
        botonComprar.SetActive(false);
   
        Best.color = Color.cyan;
        // The best score is a float, and F0 rounds it to a whole number, so 12.6 shows as Best:
        // 13.
        Best.text = "Best: " + PlayerPrefs.GetFloat("top").ToString("F0");

        coins.color = Color.yellow;
        
    }

    void Update()
    {
        // Read every frame so that a purchase made by comprar unlocks the bird and hides the buy
        // button on the next frame.
        pajaroDoradoComprado = PlayerPrefs.GetInt("DORADO");
        pajaroRojoComprado= PlayerPrefs.GetInt("ROJO");
        coins.text = PlayerPrefs.GetInt("coins").ToString("F0");
        // Input is handled before the switch, so a swipe shows its new bird in the same frame.
        touchControl();
        // Cases 2, 3 and 5 use the score thresholds and cases 4 and 6 the purchase flags; any
        // value outside 1 to 6 leaves the screen as it is.
        switch (President.player)
        {
            case 1:
                
                // Bird 1 needs no score or purchase.
                nivelPermitido(true);
                if (!imparMostrado){
                    desactivarTodosLosPajarosMenosEl(1);
                    imparMostrado = true;
                    parMostrado = false;
                }
                break;
            case 2:

                if (nivelDesbloqueado(2)){
                    nivelPermitido(true);
                }
                else {
                    nivelPermitido(false);
                    // With a threshold of 50 this reads Unlocks at 50, and the score must then go
                    // above 50.
                    Unlocks.text = "Unlocks at " + nivelesGanarPajaros[2];
                }
                if (!parMostrado){ 
                    desactivarTodosLosPajarosMenosEl(2);
                    parMostrado = true;
                    imparMostrado = false;
                }
                break;
            case 3:

                // Bird 3 is not sold, so the buy button that bird 4 may have shown is hidden.
                botonComprar.SetActive(false);
                if (nivelDesbloqueado(3)){
                    nivelPermitido(true);
                }
                else {
                    nivelPermitido(false);
                    Unlocks.text = "Unlocks at " + nivelesGanarPajaros[3];
                    Unlocks.color = Color.white;
                }
                if (!imparMostrado){
                    desactivarTodosLosPajarosMenosEl(3);
                    imparMostrado = true;
                    parMostrado = false;
                }
                break;
            case 4:

                // The button is shown first and hidden again just below once the ROJO flag says
                // the bird is owned.
                botonComprar.SetActive(true);
                if (pajaroRojoComprado>0){
                    nivelPermitido(true);
                    botonComprar.SetActive(false);
                }
                else {
                    nivelPermitido(false);
                    // The price replaces the score text, drawn in yellow.
                    Unlocks.text = precioPorPajaroRojo + " coins";
                    Unlocks.color = Color.yellow;
                }
                if (!parMostrado){
                    desactivarTodosLosPajarosMenosEl(4);
                    parMostrado = true;
                    imparMostrado = false;
                }
                break;
            case 5:

                // Neither neighbour's buy button applies to bird 5.
                botonComprar.SetActive(false);
                print("entra");
                if (nivelDesbloqueado(5)){
                    print("entro primer condicion");
                    nivelPermitido(true);
                }
                else {
                    print("entro al else del 5");
                    nivelPermitido(false);
                    Unlocks.text = "Unlocks at " + nivelesGanarPajaros[5];
                    Unlocks.color = Color.white;
                }
                if (!imparMostrado){ 
                    desactivarTodosLosPajarosMenosEl(5);
                    imparMostrado = true;
                    parMostrado = false;
                }
                break;
            case 6:

                // Same pattern as bird 4, but driven by the DORADO flag and its price.
                botonComprar.SetActive(true);
                if (pajaroDoradoComprado > 0){
                    nivelPermitido(true);
                    botonComprar.SetActive(false);
                    print("entro al if porque dorado " + pajaroDoradoComprado);
                }
                else {
                    print("entro al else porque dorado " + pajaroDoradoComprado);
                    nivelPermitido(false);
                    Unlocks.color = Color.yellow;
                    Unlocks.text = precioPorPajaroDorado + " coins";
                   
                }
                if (!parMostrado){ 
                    desactivarTodosLosPajarosMenosEl(6);
                    imparMostrado = false;
                    parMostrado = true;
                }
                break;
    
            default:
                break;
        }   
    }


    /// <summary>
    /// Reads only the first touch. A drag to the right steps back to the previous bird, and a drag
    /// to the left moves on to the next.
    /// </summary>
    void touchControl()
    {
        if (Input.touchCount>0)
        {
            Touch touch = Input.GetTouch(0);

            // Touches in the bottom 1/3.2 of the screen are ignored, but for the finger lifting, so
            // taps on buttons there are not read as swipes. On a 1920-pixel-high screen that is
            // below y = 600.
            if (touch.position.y > (Screen.height / 3.2) || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                switch (touch.phase)
                {
                    
                    case TouchPhase.Began:
                        
                        startPos = touch.position;
                       
                        break;
                        
                    case TouchPhase.Moved:

                        // Any drag hides the slide image, and nothing in this class shows it
                        // again.
                        slide.gameObject.SetActive(false);
                        
                        // yaEntro lets one drag change the bird only once, until the finger lifts
                        // and Ended, or a cancelled touch, clears it.
                        if(yaEntro){break;}
                          yaEntro= true;

                        // Only the sign of x counts. A drag from (500, 900) to (520, 905) gives x
                        // = 20, so restar runs; a purely vertical move gives x = 0, changes
                        // nothing and still uses up the drag.
                        direction = touch.position - startPos;

                        if(direction.x > 0){
                            restar();
                        }else if(direction.x < 0){
                            sumar();
                        }
                        break;

                    case TouchPhase.Canceled:
                    case TouchPhase.Ended:
                        yaEntro= false;
                        break;
                }
            }
        }
    }

    #region botonesFlechas
    /// <summary>
    /// Stops at 6, so from bird 6 a call does nothing.
    /// </summary>
    public void sumar(){
        if(President.player<6){
            President.player++;}
    }

     /// <summary>
     /// Stops at 1, so from bird 1 a call does nothing.
     /// </summary>
     public void restar(){
        if(President.player>1){
            President.player--;}
    }

    #endregion

    #region boton comprar
    /// <summary>
    /// Charges for bird 4 when it is selected and for bird 6 otherwise; the buy button is only
    /// shown by the cases for those two birds. The balance must be strictly larger than the price:
    /// with 100 coins and a price of 100 nothing happens, and with 101 one coin is left. The next
    /// Update picks up the saved flag.
    /// </summary>
    public void comprar(){
        int coinsTotales = PlayerPrefs.GetInt("coins");
        if (President.player == 4){
            if (precioPorPajaroRojo < coinsTotales){
                print("llego!");
                coinsTotales = coinsTotales - precioPorPajaroRojo;
                PlayerPrefs.SetInt("coins",coinsTotales);
                PlayerPrefs.SetInt("ROJO", 1);
            }
        }else{
            if (precioPorPajaroDorado < coinsTotales){
                coinsTotales = coinsTotales - precioPorPajaroDorado;
                PlayerPrefs.SetInt("coins",coinsTotales);
                PlayerPrefs.SetInt("DORADO", 1);
            }
        }
    }

    #endregion

    #region nivelPermitido y Desbloqueado por temporadas
    /// <summary>
    /// Shows the lock image and the Unlocks text when permitido is false, hides both when it is
    /// true, and stores the result in pjPermitido for irAMenu.
    /// </summary>
    public void nivelPermitido(bool permitido){
        if(permitido){
            candado.gameObject.SetActive(false);
            pjPermitido=true;
            Unlocks.gameObject.SetActive(false);
        }else{
            pjPermitido= false;
            candado.gameObject.SetActive(true);
            Unlocks.gameObject.SetActive(true);
            
        }
    }
    /// <summary>
    /// True only when the saved best is strictly above the threshold: with a threshold of 50, a
    /// best of 50 stays locked and 50.5 unlocks. num must be 0 to 6 to index the array.
    /// </summary>
    public bool nivelDesbloqueado(int num){
        return (PlayerPrefs.GetFloat("top")>nivelesGanarPajaros[num]);
    }
    #endregion

    #region pajaros
    /// <summary>
    /// Hides all six birds and then shows only bird num; a value outside 1 to 6 only prints an
    /// error and leaves the birds as they are.
    /// </summary>
    public void desactivarTodosLosPajarosMenosEl(int num){
        switch (num)
        {
            case 1:
                
                desactivarTodosLosPajaros();
                pajaro[1].SetActive(true);
                break;
            case 2:
                desactivarTodosLosPajaros();
                pajaro[2].SetActive(true);
                break;
            case 3:
                desactivarTodosLosPajaros();
                pajaro[3].SetActive(true);
                break;
            case 4:
                desactivarTodosLosPajaros();
                pajaro[4].SetActive(true);
                break;
            case 5:
                desactivarTodosLosPajaros();
                pajaro[5].SetActive(true);
                break;
            case 6:
                desactivarTodosLosPajaros();
               pajaro[6].SetActive(true);
                break;

            default:
                print("ERROR fuera de rango de pajaros disponibles");
                break;
        }
    }
    /// <summary>
    /// Switches slots 1 to 6, so each of them must be assigned.
    /// </summary>
    void desactivarTodosLosPajaros(){
        pajaro[1].SetActive(false);
        pajaro[2].SetActive(false);
        pajaro[3].SetActive(false);
        pajaro[4].SetActive(false);
        pajaro[5].SetActive(false);
        pajaro[6].SetActive(false);
    }

     #endregion

    /// <summary>
    /// Loads the Menu scene only while the selected bird is allowed; otherwise the call does
    /// nothing.
    /// </summary>
    public void irAMenu(){
        if (pjPermitido){
           SceneManager.LoadScene("Menu");
        }
    }
    
}
