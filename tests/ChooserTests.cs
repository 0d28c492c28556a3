/*
 * Tests for the map chooser, each on a fresh run of the "MapSelect" scene that the Run base class
 * starts after clearing Main's private static instance. Tests drive the chooser with Act lines and
 * read it back through the pager's card list, each card's SceneButton and the Info text. The
 * helpers look objects up again on every access, so they still work after a test sets
 * User.nowScene and restarts the scene with Host.Start. Money assertions share one start: a fresh
 * run holds 3000, which a failed cash purchase and a real-money purchase both leave untouched.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChooserTests : Run
{
    public ChooserTests() : base("MapSelect") { }

    /// <summary>
    /// Looked up on every access, so after Host.Start restarts the scene it reads the new scene's
    /// pager, not a stale one.
    /// </summary>
    static SelectType2 Pager => Find("Cards").GetComponent<SelectType2>();
    static SceneButton Card(int page) => Pager.list[page].GetComponent<SceneButton>();
    static string Info => Find("Info").GetComponent<Text>().text;
    /// <summary>
    /// Tint expected on every card that is not both current and unlocked.
    /// </summary>
    static readonly Color Grey = new Color(0.5f, 0.5f, 0.5f, 1);

    [Fact]
    public void OpensOneFilledCardPerMapOnTheCurrentMap()
    {
        User.nowScene = "Canyon";
        // Restarting after setting nowScene makes the chooser open on the Canyon card, page 2 of
        // three.
        Host.Start("MapSelect");
        Assert.Equal(new[] { "Desert Road", "Snowy Pass", "Red Canyon" }, Pager.list.Select(c => c.GetComponent<SceneButton>().sceneName.text));
        Assert.Equal(2, Pager.nowPage);
        Assert.Equal("Cliffs on both sides, no room for errors.", Info);
        SceneButton canyon = Card(2);
        // Canyon is the current page yet is still expected grey, because it is locked, which the
        // lock image and both buy buttons confirm.
        Assert.Equal(("5000", "1.99", "Canyon", Grey), (canyon.needCoin.text, canyon.needMoney.text, canyon.view.sprite.name, canyon.view.color));
        Assert.True(canyon.lockImage.gameObject.activeSelf && canyon.buyButton.activeSelf && canyon.buyButton2.activeSelf);
        Assert.False(Card(0).lockImage.gameObject.activeSelf);
    }

    [Fact]
    public void PagingWrapsAtBothEndsAndOnlyTheCurrentCardIsWhite()
    {
        // A fresh run starts on page 0, so going left wraps to page 2, the last card.
        Act("SceneSelect OnLeft");
        Assert.Equal(2, Pager.nowPage);
        Assert.Equal("Cliffs on both sides, no room for errors.", Info);
        Assert.All(Pager.list, c => Assert.Equal(Grey, c.GetComponent<SceneButton>().view.color));
        // Right from page 2 wraps back to 0; Desert there is unlocked, so it alone turns white.
        Act("SceneSelect OnRight");
        Assert.Equal(0, Pager.nowPage);
        Assert.Equal(new[] { Color.white, Grey, Grey }, Pager.list.Select(c => c.GetComponent<SceneButton>().view.color));
    }

    [Fact]
    public void NextShowsOnlyOnAnUnlockedMapAndStartsItThroughLoading()
    {
        Act("SceneSelect OnRight");
        // Snow on page 1 is locked, so Next is expected to be unavailable and the act throws.
        Assert.Throws<ArgumentException>(() => Act("Next OnNext"));
        User.nowScene = "Canyon";
        // nowScene was Canyon, but Next on the Desert card writes Desert, so it stores the chosen
        // card's map.
        Act("SceneSelect OnLeft", "Next OnNext");
        Assert.Equal(("Loading", "Desert"), (Engine.scene, User.nowScene));
        Act("frames 1");
        Assert.Equal("Garage", Engine.scene);
    }

    [Fact]
    public void BackGoesToCoverAfterTheChangeTime()
    {
        // After 110 frames the scene has not changed yet; the switch to Cover comes within the
        // next 10.
        Act("SceneSelect OnBack", "frames 110");
        Assert.Equal("MapSelect", Engine.scene);
        Act("frames 10");
        Assert.Equal("Cover", Engine.scene);
    }

    [Fact]
    public void BuyingWithCashAsksThenTakesThePriceAndSelectsTheMap()
    {
        Act("SceneSelect OnRight", "BuyCash OnBuy");
        Assert.Equal("Do you wanna unlock this MAP?", Find("InfoWindow").GetComponent<Text>().text);
        Act("InfoWindow OnYes");
        // Snow costs 2000 in cash: 3000 - 2000 = 1000 left, Snow selected, the unlock flag set and
        // the card turned white.
        Assert.Equal((1000, "Snow", true, Color.white), (User.money, User.nowScene, Card(1).data.isunlcok, Card(1).view.color));
        Assert.True(Find("Next").activeInHierarchy);
    }

    [Fact]
    public void BuyingWithTooLittleCashOffersTheShop()
    {
        // Canyon costs 5000 against 3000 on hand, so confirming leads to the shortage prompt.
        Act("SceneSelect OnLeft", "BuyCash OnBuy", "InfoWindow OnYes");
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", Find("InfoWindow").GetComponent<Text>().text);
        Assert.Equal((3000, false), (User.money, Card(2).data.isunlcok));
        Act("InfoWindow OnYes", "frames 120");
        Assert.Equal("Shop", Engine.scene);
    }

    [Fact]
    public void BuyingWithRealMoneyUnlocksOnlyWhenTheStorePays()
    {
        Act("SceneSelect OnRight", "BuyDollars OnBuyByRealMoney");
        Assert.False(Card(1).data.isunlcok);
        // Without payNext the first attempt left the card locked; setting it makes the store
        // report the next payment as paid.
        ZallalinSDK.Instance().payNext = true;
        Act("BuyDollars OnBuyByRealMoney");
        Assert.Equal((3000, "Snow", true), (User.money, User.nowScene, Card(1).data.isunlcok));
    }
}
