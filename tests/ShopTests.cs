/*
 * Tests the shop scene of the example host from outside. Each test loads the scene, seeds
 * PlayerPrefs with "pref" commands and runs frames. It then enters and clicks named objects.
 * Finally it reads back preferences, label texts, sprites, unlocked achievements and popup
 * messages. The base class clears all of this before each test, so the unlocked list always starts
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : HostTest
{
    [Fact]
    public void BuyingTheTaxiOpensItAndMakesItCurrent()
    {
        // The preferences are set before the first frame so the shop starts with them; 150 coins
        // less the taxi's price leaves the 50 checked in both the preference and the Coins label.
        Run("scene Shop", "pref Coins 150", "pref Music on", "frames 1", "enter Taxi", "click BuyCar");
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("50", Get<Text>("Coins").text);
        Assert.Equal("Open", PlayerPrefs.GetString("Taxi"));
        Assert.Equal("Taxi", PlayerPrefs.GetString("Current Cars"));
        Assert.Equal(1, PlayerPrefs.GetInt("NewCar"));
        // Buying the taxi as the first car unlocks two achievements, in this order.
        Assert.Equal(new[] { "BuyFirstCar", "BuyTaxi" }, Unlocked);
        Assert.True(Get<Animation>("Taxi").isPlaying);
        Assert.NotNull(GameObject.Find("AudioSuccess(Clone)"));
        Assert.NotNull(GameObject.Find("SelectButton"));
        Assert.Null(GameObject.Find("BuyCar"));
    }

    [Fact]
    public void NinthCarUnlocksOpen10CarsAndOnlyTheTaxiUnlocksBuyTaxi()
    {
        // With NewCar at 8 this purchase is the ninth; Sport is neither the first car nor the
        // taxi, so Open10Cars is the only unlock.
        Run("scene Shop", "pref Coins 100", "pref NewCar 8", "frames 1", "enter Sport", "click BuyCar");
        Assert.Equal(new[] { "Open10Cars" }, Unlocked);
    }

    [Fact]
    public void BuyingACityOpensIt()
    {
        // The city costs 200, so 250 coins leave 50.
        Run("scene Shop", "pref Coins 250", "frames 1", "click BuyCity");
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("Open", PlayerPrefs.GetString("City"));
        Assert.Equal("City", PlayerPrefs.GetString("Current Locations"));
        Assert.Equal(new[] { "BuyFirstLocation" }, Unlocked);
        Assert.True(Get<Animation>("City").isPlaying);
        Assert.NotNull(GameObject.Find("SelectCity"));
        Assert.Null(GameObject.Find("BuyCity"));
    }

    [Fact]
    public void SecondLocationUnlocksOpenAllLocations()
    {
        // NewLocation 1 makes the desert the second location, which unlocks OpenAllLocations but
        // not BuyFirstLocation.
        Run("scene Shop", "pref Coins 200", "pref NewLocation 1", "frames 1", "click BuyDesert");
        Assert.Equal(new[] { "OpenAllLocations" }, Unlocked);
    }

    /// <summary>
    /// Each row is a balance below the price plus the expected shortfall: 40 coins needing 60 more
    /// puts the car at 100, and 150 needing 50 more puts the city at 200.
    /// </summary>
    [Theory]
    [InlineData("BuyCar", 40, "You need 60 coins")]
    [InlineData("BuyCity", 150, "You need 50 coins")]
    public void TooFewCoinsBuyNothing(string button, int coins, string message)
    {
        Run("scene Shop", "pref Coins " + coins, "frames 1", "enter Classic", "click " + button);
        Assert.Equal(message, MNPopup.last.message);
        Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
        // Joining both string preferences checks that neither item was opened, since an unset key
        // reads as empty.
        Assert.Equal("", PlayerPrefs.GetString("Classic") + PlayerPrefs.GetString("City"));
        Assert.Empty(Unlocked);
        Assert.NotNull(GameObject.Find(button));
    }

    [Fact]
    public void TheCurrentCarShowsThisOneAndStopsTheStrip()
    {
        // Two hundred frames let the car strip come to rest, at -96 for the taxi.
        Run("scene Shop", "pref Taxi Open", "pref Current Cars Taxi", "frames 1", "enter Taxi", "frames 200");
        Assert.Equal("Taxi", Get<Text>("NameCar").text);
        // The entered car grows to 1.15 and goes back to 1 on exit.
        Assert.Equal(1.15f, GameObject.Find("Taxi").transform.localScale.x, 4);
        Assert.Equal("thisOne", Get<Image>("SelectBack").sprite.name);
        Assert.Null(GameObject.Find("BuyCar"));
        Assert.Equal(-96, GameObject.Find("Cars").transform.position.x);
        Run("exit Taxi");
        Assert.Equal(1f, GameObject.Find("Taxi").transform.localScale.x, 4);
    }

    [Fact]
    public void OtherCarsShowSelectOrBuy()
    {
        Run("scene Shop", "pref Classic Open", "pref Current Cars Taxi", "frames 1", "enter Classic", "frames 200");
        Assert.Equal("SelectCar", Get<Image>("SelectBack").sprite.name);
        Assert.Equal(-84, GameObject.Find("Cars").transform.position.x);
        Run("exit Classic", "enter Sport");
        Assert.NotNull(GameObject.Find("BuyCar"));
        Assert.Null(GameObject.Find("SelectButton"));
    }

    [Fact]
    public void AFinishedVideoGrantsCoinsOnceAVisit()
    {
        // A finished video adds 25 coins, so 10 becomes 35.
        Run("scene Shop", "pref Coins 10", "frames 1", "click GetCoins");
        Assert.Equal(35, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("35", Get<Text>("Coins").text);
        Assert.Equal("Done", Get<Image>("GetCoinsBack").sprite.name);
        // A second click in the same visit adds nothing.
        Run("click GetCoins");
        Assert.Equal(35, PlayerPrefs.GetInt("Coins"));
    }

    [Theory]
    [InlineData("Skipped", "The ad was skipped before reaching the and")]
    [InlineData("Failed", "Something went wrong!")]
    public void AnUnfinishedVideoGrantsNothing(string result, string message)
    {
        // The "ad" command replaces the Finished result that the base class sets, so this click
        // gets the skipped or failed result.
        Run("scene Shop", "pref Coins 10", "frames 1", "ad " + result, "click GetCoins");
        Assert.Equal(message, MNPopup.last.message);
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
        // A null sprite means the button never changed to its Done look.
        Assert.Null(Get<Image>("GetCoinsBack").sprite);
    }

    [Fact]
    public void MenuMusicPausesInTheGameAndPlaysAgainInTheMenu()
    {
        Run("scene Shop", "pref Music on", "frames 1");
        AudioSource music = Get<AudioSource>("Music");
        Assert.True(music.isPlaying);
        Run("scene Game", "frames 1");
        // The same source survives the scene change and is paused rather than created again.
        Assert.Same(music, Get<AudioSource>("Music"));
        Assert.False(music.isPlaying);
        Run("scene Shop", "frames 1");
        Assert.True(music.isPlaying);
        // Coming back to the shop adds no second Music object.
        Assert.Single(Engine.objects, o => o.name == "Music");
    }

    [Fact]
    public void MenuMusicPausesWhenMusicIsOff()
    {
        // Music turned off after the first frame is paused on the next frame.
        Run("scene Shop", "pref Music on", "frames 1", "pref Music off", "frames 1");
        Assert.False(Get<AudioSource>("Music").isPlaying);
    }
}
