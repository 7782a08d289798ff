/*
 * Handles the offer shown while the game is paused. While Time.timeScale is 0 it shows the saved
 * oferta coin amount, and yes plays a rewarded video for it. After the reward, a panel to collect
 * the coins replaces the offer. Collecting adds the coins and reloads pajarito. Declining resumes
 * time, counts the skip and reloads the current scene, with an interstitial on every third skip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class logicaAds : MonoBehaviour
{

    private string appID = "ca-app-pub-0000000000000000~0000000000";
    private string bannerID = "ca-app-pub-0000000000000000/0000000001";
    private string interstitialID = "ca-app-pub-0000000000000000/0000000002";
    private string rewardID = "ca-app-pub-0000000000000000/0000000003";


    public GameObject oferta;
    public GameObject tomarRecompensa;
    public GameObject internetRequerido;

    public Text coins;

    public Text internet;

    BannerView bannerAd;
    InterstitialAd interstitialAd;
    RewardBasedVideoAd rewardAd;


    /// <summary>
    /// Set only by the reward callback and cleared in Start, so each load of the scene begins
    /// without the reward.
    /// </summary>
    bool vioElComercial;
    void Awake()
    {
        MobileAds.Initialize(appID);
    }

    
    void Start()
    {
        
        vioElComercial=false;
        internetRequerido.SetActive(false);
        tomarRecompensa.SetActive(false);
        internet.gameObject.SetActive(false);
        oferta.SetActive(false);
        PedirBideoSkip();
        PedirReward();
        // The handlers are added after PedirReward because rewardAd is only assigned there.
        rewardAd.OnAdRewarded += HanddleRewardBasedVideoRewarded;
        rewardAd.OnAdClosed += HanddleRewardBasedVideoClosed;
        

    }

    void OnDestroy()
    {
        // The reward ad is shared by every load of the scene, so this load's handlers leave with
        // it, and so does its native banner.
        rewardAd.OnAdRewarded -= HanddleRewardBasedVideoRewarded;
        rewardAd.OnAdClosed -= HanddleRewardBasedVideoClosed;
        if (bannerAd != null){
            bannerAd.Destroy();
        }
    }

    
    void Update()
    {
        // Checked every frame while paused; vioElComercial picks which of the two panels is shown.
        if(Time.timeScale == 0 && !vioElComercial){
            oferta.SetActive(true);
            coins.text = PlayerPrefs.GetInt("oferta").ToString();
        }
        if (Time.timeScale == 0 && vioElComercial){
            oferta.SetActive(false);
            tomarRecompensa.SetActive(true);
        }
    }

    public void botonOK(){
        // The offer is added to the saved coins: 40 coins with an offer of 15 become 55.
        int coins = PlayerPrefs.GetInt("coins") + PlayerPrefs.GetInt("oferta");
        PlayerPrefs.SetInt("coins", coins);
        // Time is resumed before the load because loading a scene does not reset timeScale.
        Time.timeScale = 1;
        SceneManager.LoadScene("pajarito");
    }

    public void yes(){
        // Without network the offer panel stays up and the message is shown instead.
        if(Application.internetReachability != NetworkReachability.NotReachable){
            internet.gameObject.SetActive(false);
            oferta.SetActive(false);
            ClickMostrarReward();
        }else{
            internet.gameObject.SetActive(true);
            internet.text = "You need internet connection!";
        }
    }

    public void no(){
        if (Application.internetReachability == NetworkReachability.NotReachable){
            internetRequerido.SetActive(true);
        }else{
            Time.timeScale =1;
            // The skip count is saved, so it carries across loads: from 2 this press makes 3,
            // which shows the interstitial and resets the count to 0.
            PlayerPrefs.SetInt("skip", PlayerPrefs.GetInt("skip") + 1);
            if (PlayerPrefs.GetInt("skip") >= 3){
                ClickMostrarInterstitial();
                PlayerPrefs.SetInt("skip", 0 );
            }
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        
    }

    private void PedirBanner(){
        bannerAd = new BannerView( bannerID, AdSize.Banner ,AdPosition.BottomRight);
        AdRequest request = new AdRequest.Builder().Build();
        bannerAd.LoadAd(request);
    }
    
    private void PedirBideoSkip(){
        interstitialAd = new InterstitialAd(interstitialID);
        interstitialAd.OnAdClosed += (sender, arg) => ((InterstitialAd)sender).Destroy();
        AdRequest request = new AdRequest.Builder().Build();
        interstitialAd.LoadAd(request);
    }

    private void PedirReward(){
        rewardAd = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().Build();
        rewardAd.LoadAd(request, rewardID);
    }

    public void ClickMostrarBanner()
    {
        PedirBanner();
    }

    
    /// <summary>
    /// A new ad is requested at once, so the next call has one to show; the shown one is destroyed
    /// when it closes.
    /// </summary>
    public void ClickMostrarInterstitial()
    {
        interstitialAd.Show();
        PedirBideoSkip();
    }

    public void ClickMostrarReward()
    {
        rewardAd.Show();
        PedirReward();
    }
    public void HanddleRewardBasedVideoRewarded(object sender, Reward arg)
    {
        // Only sets the flag; Update then swaps the offer for the collect panel while time is
        // still stopped.
        vioElComercial = true;

    }

    public void HanddleRewardBasedVideoClosed(object sender, EventArgs arg )
    {
        // Requests the next rewarded video once the shown one closes.
        PedirReward();
    }
}
