/*
 * Runs the main menu. It initialises Google Mobile Ads, warns when there is no network and shows
 * the saved best score and coins. It also shows a banner and preloads an interstitial and a
 * rewarded video. The start button shows the interstitial on its first press and loads the game
 * scene on the next.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class Menu : MonoBehaviour
{
    private string appID = "ca-app-pub-0000000000000000~0000000000";
    private string bannerID = "ca-app-pub-0000000000000000/0000000001";
    public Text bestPuntaje;
    private string interstitialID = "ca-app-pub-0000000000000000/0000000002";
    private string rewardID = "ca-app-pub-0000000000000000/0000000003";
    /// <summary>
    /// As an instance field it starts false on each load of this scene, so every visit shows the
    /// interstitial before play.
    /// </summary>
    bool mostrado;

    public Text coinText;
    public GameObject internet;

    BannerView bannerAd;
    InterstitialAd interstitialAd;
    RewardBasedVideoAd rewardAd;


    void Awake()
    {
        internet.SetActive(false);
        // The warning is checked once here and again on each press of iniciar.
        if (Application.internetReachability == NetworkReachability.NotReachable){
            internet.SetActive(true);
        }
        MobileAds.Initialize(appID);
        Screen.orientation = ScreenOrientation.Portrait;
    }
    void Start()
    {
        PedirBideoSkip();
        PedirReward();
        bestPuntaje.text = "Best: " + PlayerPrefs.GetFloat("top").ToString("F0");
        coinText.text = PlayerPrefs.GetInt("coins").ToString("F0");
        ClickMostrarBanner();

    }

    void OnDestroy()
    {
        // The banner is native and would outlive the scene.
        bannerAd.Destroy();
    }

    /// <summary>
    /// Without network it only shows the warning; with network, play takes two presses per visit.
    /// </summary>
    public void iniciar(){
        if (Application.internetReachability == NetworkReachability.NotReachable){
            internet.SetActive(true);
        }else
        {
            if(!mostrado){
                print("mostrar intersetial");
                ClickMostrarInterstitial();
                
            }else{
                SceneManager.LoadScene("pajarito");
            }
        }
    }

    public void rateUS(){
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Lordenix.CrazyBird");
    }

    #region botonesFlechas
    /// <summary>
    /// Same bounds of 1 to 6 as on the selection screen, on the same shared value.
    /// </summary>
    public void sumar(){
        if(President.player<6){
            President.player++;}
    }

     public void restar(){
        if(President.player>1){
            President.player--;}
    }

    #endregion

    public void irABirds(){
        SceneManager.LoadScene("SelectBird");
    }


    private void PedirBanner(){
        bannerAd = new BannerView( bannerID, AdSize.Banner ,AdPosition.BottomRight);
        AdRequest request = new AdRequest.Builder().Build();
        bannerAd.LoadAd(request);
    }
    
    private void PedirBideoSkip(){
        interstitialAd = new InterstitialAd(interstitialID);
        // Each interstitial destroys itself when it closes, so a new one has to be requested
        // before the next show.
        interstitialAd.OnAdClosed += (sender, arg) => ((InterstitialAd)sender).Destroy();
        AdRequest request = new AdRequest.Builder().Build();
        interstitialAd.LoadAd(request);
    }

    private void PedirReward(){
        // The rewarded video is a shared instance, not a new object per request.
        rewardAd = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().Build();
        rewardAd.LoadAd(request, rewardID);
    }

    public void ClickMostrarBanner()
    {
        PedirBanner();
    }

    
    public void ClickMostrarInterstitial()
    {   mostrado=true;
        // Requesting the next interstitial at once replaces the field, so the shown ad is then
        // reached only through its close handler.
        interstitialAd.Show();
        PedirBideoSkip();
    }

    public void ClickMostrarReward()
    {
        rewardAd.Show();
        PedirReward();
    }
}
