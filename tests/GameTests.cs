/*
 * Each test opens a scene through Open, drives it with the commands a player would give Host.Do,
 * and checks the scene's objects, labels, stored values and the statics of President, Time and the
 * ad stubs. Open resets timeScale, the connection and President, but PlayerPrefs,
 * InterstitialAd.shown and game time carry over between tests. For that reason tests write the
 * stored keys before opening and compare ad counts with a count read first. Named and Label reach
 * inactive objects too, and Spawned waits frame by frame until a prefab's first clone appears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game as the host does. The scripts share static state, so the tests of this one
/// class run one at a time and each sets what it relies on.
/// </summary>
public class GameTests
{
    static string Open(string scene)
    {
        // A crash test leaves timeScale at 0; without this reset, later scenes would run with a
        // zero deltaTime.
        Time.timeScale = 1;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        President.player = 1;
        President.nivel = 0;
        President.tempo = 0;
        return Host.Start(scene);
    }

    static string Scene() => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Searches all objects, active or not, and throws if the name is missing.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.First(o => o.name == name);
    static string Label(string name) => Named(name).GetComponent<Text>().text;
    /// <summary>
    /// Counts spawned pieces whatever their state; templates are not in Engine.objects, so they
    /// never count.
    /// </summary>
    static int Clones() => Engine.objects.Count(o => o.name.EndsWith("(Clone)"));

    static GameObject Spawned(string prefab)
    {
        // At most 1000 frames, 20 s of game time at timeScale 1, after which First throws and the
        // test fails; each frame also advances President.tempo.
        for (int i = 0; i < 1000 && !Engine.objects.Any(o => o.name == prefab + "(Clone)"); i++)
            Host.Do("wait 0.02");
        return Engine.objects.First(o => o.name == prefab + "(Clone)");
    }

    static float Speed(Transform piece)
    {
        float z = piece.position.z;
        Host.Do("wait 0.02");
        // Units per second from one frame: a road at 8 moves 0.16 in z over 0.02 s, and 0.16 /
        // 0.02 = 8. Holds only at timeScale 1.
        return Math.Abs(piece.position.z - z) / 0.02f;
    }

    [Fact]
    public void MenuShowsStoredValuesAndPlaysAfterOneInterstitial()
    {
        PlayerPrefs.SetFloat("top", 42.4f);
        PlayerPrefs.SetInt("coins", 7);
        Open("Menu");
        // A stored 42.4 shows as 42.
        Assert.Equal("Best: 42", Label("bestPuntaje"));
        Assert.Equal("7", Label("coinText"));
        int shown = InterstitialAd.shown;
        Host.Do("offline");
        // Offline, the click shows the internet notice and no ad.
        Host.Do("click iniciar");
        Assert.True(Named("internet").activeSelf);
        Assert.Equal(shown, InterstitialAd.shown);
        Host.Do("online");
        Host.Do("click iniciar");
        // The stub closes the ad at the end of the click's frame, so the count has risen before Do
        // returns; the scene changes only on the next click.
        Assert.Equal(shown + 1, InterstitialAd.shown);
        Assert.Equal("Menu", Scene());
        Host.Do("click iniciar");
        Assert.Equal("pajarito", Scene());
    }

    [Fact]
    public void MenuOpensStoreAndBirdsAndComesBackOnlyWithAnAllowedBird()
    {
        PlayerPrefs.SetFloat("top", 0);
        Open("Menu");
        Host.Do("click rateUS");
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.openedURL);
        Host.Do("click irABirds");
        Assert.Equal("SelectBird", Scene());
        // Bird 2 needs a best time of 30 and top is 0, so leaving is refused until restar goes
        // back to bird 1.
        Host.Do("click sumar");
        Host.Do("click irAMenu");
        Assert.Equal("SelectBird", Scene());
        Host.Do("click restar");
        Host.Do("click irAMenu");
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void BrowsingKeepsOneBirdShownWithinOneToSix()
    {
        Open("SelectBird");
        // The finger moves left, from x 540 to 440, which selects the next bird.
        Host.Do("swipe -100");
        Assert.Equal(2, President.player);
        // The same swipe starting at height 500 changes nothing.
        Host.Do("swipe -100 500");
        Assert.Equal(2, President.player);
        // Six presses from bird 2 would pass 6; the selection stops there and only that bird stays
        // active.
        for (int i = 0; i < 6; i++)
            Host.Do("click sumar");
        Assert.Equal(6, President.player);
        Assert.Equal(new[] { "pajaro6" }, Engine.objects.Where(o => o.activeSelf && o.name.StartsWith("pajaro")).Select(o => o.name));
        for (int i = 0; i < 6; i++)
            Host.Do("click restar");
        Host.Do("swipe 100");
        Assert.Equal(1, President.player);
        Assert.Equal(new[] { "pajaro1" }, Engine.objects.Where(o => o.activeSelf && o.name.StartsWith("pajaro")).Select(o => o.name));
    }

    [Fact]
    public void LockedBirdsShowTheirThresholdOrPrice()
    {
        // Bird 2's threshold is 30: a best time equal to it leaves the bird locked, while 30.5
        // opens it.
        PlayerPrefs.SetFloat("top", 30);
        PlayerPrefs.SetInt("ROJO", 0);
        PlayerPrefs.SetInt("DORADO", 0);
        Open("SelectBird");
        Host.Do("click sumar");
        Assert.Equal("Unlocks at 30", Label("Unlocks"));
        Assert.True(Named("candado").activeSelf);
        PlayerPrefs.SetFloat("top", 30.5f);
        // One frame is enough for the page to pick up the new best time.
        Host.Do("wait 0.02");
        Assert.False(Named("candado").activeSelf);
        Assert.False(Named("Unlocks").activeSelf);
        Host.Do("click sumar");
        Host.Do("click sumar");
        // Bird 4 shows the red price of 100, and bird 6 below shows the golden 200.
        Assert.Equal("100 coins", Label("Unlocks"));
        Assert.True(Named("botonComprar").activeSelf);
        Host.Do("click sumar");
        Host.Do("click sumar");
        Assert.Equal("200 coins", Label("Unlocks"));
        Assert.True(Named("botonComprar").activeSelf);
    }

    [Fact]
    public void BuyingTakesThePriceOnlyFromMoreCoins()
    {
        PlayerPrefs.SetInt("ROJO", 0);
        PlayerPrefs.SetInt("DORADO", 0);
        PlayerPrefs.SetInt("coins", 150);
        Open("SelectBird");
        // Three presses from bird 1 reach bird 4, the one stored under ROJO.
        for (int i = 0; i < 3; i++)
            Host.Do("click sumar");
        Host.Do("click comprar");
        Assert.Equal(1, PlayerPrefs.GetInt("ROJO"));
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.False(Named("botonComprar").activeSelf);
        Host.Do("click sumar");
        Host.Do("click sumar");
        PlayerPrefs.SetInt("coins", 200);
        // Exactly 200 coins buy nothing; 201, more than the price, buys bird 6 and leaves 1.
        Host.Do("click comprar");
        Assert.Equal(0, PlayerPrefs.GetInt("DORADO"));
        PlayerPrefs.SetInt("coins", 201);
        Host.Do("click comprar");
        Assert.Equal(1, PlayerPrefs.GetInt("DORADO"));
        Assert.Equal(1, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void SwipesChangeLanesWithinTheRoad()
    {
        Open("pajarito");
        Transform player = Host.Live<Move>().First().transform;
        Host.Do("swipe 100");
        Host.Do("swipe 100");
        // Two right swipes move the player from target 2 to the target at x = 2; 3 s lets the move
        // settle, and a further second shows it has stopped.
        Host.Do("wait 3");
        Assert.InRange(player.position.x, 1.9f, 2.1f);
        float settled = player.position.x;
        Host.Do("wait 1");
        Assert.Equal(settled, player.position.x);
        for (int i = 0; i < 3; i++)
            Host.Do("swipe -100");
        Host.Do("wait 4");
        Assert.InRange(player.position.x, -2.1f, -1.9f);
    }

    [Fact]
    public void PickupAddsTenSecondsAndGoes()
    {
        Open("pajarito");
        GameObject pickup = Spawned("pickup");
        float tempo = President.tempo;
        Host.Do("hit Potenciador");
        // Hit runs one frame after the pickup, adding 0.02 s on top of the 10, which the range
        // allows.
        Assert.InRange(President.tempo - tempo, 10, 10.05f);
        Assert.DoesNotContain(pickup, Engine.objects);
    }

    [Fact]
    public void CrashKeepsTheBestTimeThenOffersCoinsAndPauses()
    {
        PlayerPrefs.SetFloat("top", 1000);
        Open("pajarito");
        Spawned("car");
        // A 30 s run is below the stored 1000, so the best time must stay.
        President.tempo = 30;
        Host.Do("hit auto");
        Assert.Equal("die", Host.Live<Animator>().First().state);
        Assert.Equal(1000, PlayerPrefs.GetFloat("top"));
        // 0.8 s after the crash the game still runs; by 0.9 s the offer of 10 is set, tempo and
        // level are back to 0, and the game is paused.
        Host.Do("wait 0.8");
        Assert.Equal(1, Time.timeScale);
        Host.Do("wait 0.1");
        Assert.Equal(10, PlayerPrefs.GetInt("oferta"));
        Assert.Equal(0, President.tempo);
        Assert.Equal(0, President.nivel);
        Assert.Equal(0, Time.timeScale);

        PlayerPrefs.SetFloat("top", 20);
        // Open puts timeScale back to 1 after the pause above.
        Open("pajarito");
        Spawned("car");
        President.tempo = 30;
        Host.Do("hit auto");
        // 30 beats the stored 20 and becomes the best; the frame after the hit may add 0.02.
        Assert.InRange(PlayerPrefs.GetFloat("top"), 30, 30.05f);
    }

    [Fact]
    public void LevelsFollowTempoUpToThree()
    {
        Open("pajarito");
        Host.Do("wait 1");
        // Open's first frame plus the 50 frames of wait 1 give a tempo of 1.02.
        Assert.InRange(President.tempo, 1, 1.05f);
        Assert.Equal(0, President.nivel);
        President.tempo = 19.9f;
        // 19.9 + 0.2 = 20.1, and 20.1 / 20 truncates to level 1; 500 / 20 = 25 is capped at 3.
        Host.Do("wait 0.2");
        Assert.Equal(1, President.nivel);
        President.tempo = 500;
        Host.Do("wait 0.02");
        Assert.Equal(3, President.nivel);
    }

    [Fact]
    public void RoadCarsAndAnimationSpeedUpOncePerLevel()
    {
        Open("pajarito");
        Transform road = Spawned("road").transform;
        Transform car = Spawned("car").transform;
        Animator anim = Host.Live<Animator>().First();
        // For levels 0 to 3: road speed, car speed and the animator's speed.
        foreach ((float tempo, float roadSpeed, float carSpeed, float animSpeed) in new[] { (0f, 8f, 10f, 1f), (20f, 12f, 15f, 1.25f), (40f, 16f, 22f, 2f), (60f, 24f, 30f, 3f) })
        {
            President.tempo = tempo;
            // Five frames let the scripts pick up the new level before the measurement.
            Host.Do("wait 0.1");
            Assert.Equal(roadSpeed, Speed(road), 2);
            Assert.Equal(carSpeed, Speed(car), 2);
            Assert.Equal(animSpeed, anim.speed);
        }
    }

    [Fact]
    public void PadsComeSoonerEachLevelAndGoPastMinusTwenty()
    {
        Open("pajarito");
        // The first two pieces spawn between 0.66 and 0.70 s of waiting after Open.
        Host.Do("wait 0.66");
        Assert.Equal(0, Clones());
        Host.Do("wait 0.04");
        Assert.Equal(2, Clones());
        int fewer = 0;
        for (int nivel = 0; nivel <= 3; nivel++)
        {
            Open("pajarito");
            // Each level is opened fresh and given 2 s, and the count must rise with each level.
            President.tempo = 20 * nivel;
            Host.Do("wait 2");
            Assert.True(Clones() > fewer);
            fewer = Clones();
        }
        List<GameObject> pieces = Engine.objects.Where(o => o.name.EndsWith("(Clone)")).ToList();
        // Pieces from the level 3 scene: the one moved past z = -20 goes within the next frame,
        // while the one at -10 stays.
        pieces[0].transform.position = new Vector3(0, 0, -30);
        pieces[1].transform.position = new Vector3(0, 0, -10);
        Host.Do("wait 0.02");
        Assert.DoesNotContain(pieces[0], Engine.objects);
        Assert.Contains(pieces[1], Engine.objects);
    }

    [Fact]
    public void PauseOfferPaysTheWatchedVideo()
    {
        PlayerPrefs.SetInt("oferta", 10);
        PlayerPrefs.SetInt("coins", 5);
        Open("pajarito");
        // Paused as after a crash; frames still run Update, with a zero deltaTime.
        Time.timeScale = 0;
        Host.Do("offline");
        // Offline, yes keeps the offer open and shows the offer of 10 and a notice.
        Host.Do("click yes");
        Assert.True(Named("oferta").activeSelf);
        Assert.Equal("10", Label("coins"));
        Assert.Equal("You need internet connection!", Label("internet"));
        Host.Do("online");
        Host.Do("click yes");
        Assert.False(Named("oferta").activeSelf);
        Assert.True(Named("tomarRecompensa").activeSelf);
        logicaAds ads = Host.Live<logicaAds>().First();
        // The reward of 10 is added to 5 and the pause is lifted; a new logicaAds shows that the
        // scene was loaded again.
        Host.Do("click botonOK");
        Assert.Equal(15, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, Time.timeScale);
        Assert.NotSame(ads, Host.Live<logicaAds>().First());
    }

    [Fact]
    public void ThirdSkipShowsAnInterstitialAndOfflineSkipIsRefused()
    {
        PlayerPrefs.SetInt("skip", 0);
        Open("pajarito");
        int shown = InterstitialAd.shown;
        // The first two presses show no ad; the third shows an interstitial and puts skip back to
        // 0.
        Host.Do("click no");
        Host.Do("click no");
        Assert.Equal(shown, InterstitialAd.shown);
        Host.Do("click no");
        Assert.Equal(shown + 1, InterstitialAd.shown);
        Assert.Equal(0, PlayerPrefs.GetInt("skip"));
        Host.Do("offline");
        logicaAds ads = Host.Live<logicaAds>().First();
        // Offline, no shows a notice and keeps the same scene, so the same logicaAds is still
        // live.
        Host.Do("click no");
        Assert.True(Named("internetRequerido").activeSelf);
        Assert.Same(ads, Host.Live<logicaAds>().First());
    }

    [Fact]
    public void EffectsSwayTurnAndDestroy()
    {
        Open("Menu");
        Transform bird = Named("bird").transform;
        Quaternion turned = bird.rotation;
        List<float> sway = new List<float>();
        // 100 frames, 2 s, enough for the sway to reach both extremes of ±0.5.
        for (int i = 0; i < 100; i++)
        {
            Host.Do("wait 0.02");
            sway.Add(bird.position.x);
        }
        Assert.Equal(0.5, sway.Max(), 2);
        Assert.Equal(-0.5, sway.Min(), 2);
        Assert.NotEqual(turned, bird.rotation);

        Open("pajarito");
        GameObject pickup = Spawned("pickup");
        // The pickup destroys itself between 3.4 and 3.6 s after it first appears.
        Host.Do("wait 3.4");
        Assert.Contains(pickup, Engine.objects);
        Host.Do("wait 0.2");
        Assert.DoesNotContain(pickup, Engine.objects);
    }
}
