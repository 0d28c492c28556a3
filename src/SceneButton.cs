/*
 * Drives one card on the scene selection screen. LoadData fetches the card's GDESceneDataData by
 * key and fills its image, price texts and name. Show and Hide restyle it as the selected or
 * unselected card. The buy paths unlock the scene with in-game coins or through ZallalinSDK, then
 * make it the current scene, reload the card and post FreashSceneChoose.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DG.Tweening;
public class SceneButton : ZallalinComponent
{
    public Text sceneName;
    public Text needCoin;
    public Text needMoney;
    public Image view;
    public Image lockImage;
    public Image outLine;
    public GameObject buyButton;
    public GameObject buyButton2;
    public GDESceneDataData data;
    void Awake()
    {
        // Observes FreashSceneChoose, which SceneSelect and both purchase paths post.
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashSceneChoose");
        
    }

    public void LoadData(string key) {
        Main.Sington().GetGameDate().TryGetCustom(key, out data);
        
        // Sprites are loaded by name from an Icon folder under Resources.
        view.sprite = Resources.Load<Sprite>("Icon/" + data.viewImage);
        needCoin.text = "" + data.money;
        needMoney.text = "" + data.usd;
        sceneName.text = data.sceneShowName;

        if (data.isunlcok)
        {
            view.color = Color.white;
            lockImage.gameObject.SetActive(false);
            buyButton.SetActive(false);
            buyButton2.SetActive(false);
        }
        else {
            // Locked cards are dimmed to half grey and show the lock and both buy buttons.
            view.color = new Color(0.5f,0.5f,0.5f,1);
            lockImage.gameObject.SetActive(true);
            buyButton.SetActive(true);
            buyButton2.SetActive(true);
        }
    }

    public void Show() {
        if (data.isunlcok)
        {
            view.color = Color.white;
            lockImage.gameObject.SetActive(false);
            buyButton.SetActive(false);
            buyButton2.SetActive(false);
        }
        else
        {
            view.color = new Color(0.5f, 0.5f, 0.5f, 1);
            lockImage.gameObject.SetActive(true);
            buyButton.SetActive(true);
            buyButton2.SetActive(true);
        }
        // FreashInfo makes SceneSelect copy this card's info text into its shared info label.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashInfo");
    }
    public void Hide() {
        // Unselected cards are always dimmed and never show buy buttons; only the lock icon still
        // follows the unlock state.
        view.color = new Color(0.5f, 0.5f, 0.5f, 1);
        if (data.isunlcok)
        {
            
            lockImage.gameObject.SetActive(false);
        }
        else
        {
           lockImage.gameObject.SetActive(true);
        }
        buyButton.SetActive(false);
        buyButton2.SetActive(false);
    }
    void FreashSceneChoose() {
        if (data == null)
        {
            return;
        }
    }
    public void OnClick() {
    }
    public void OnBuy() {
        // BuyYes, passed here by name, is the coin purchase method below.
        InfoWindowsCtrl.AddInfo(gameObject, "Do you wanna unlock this MAP?", "BuyYes");
    }
    public void OnBuyByRealMoney()
    {
        Debug.Log(data.paykey);
        ZallalinSDK.Instance().BillItem(this,data.paykey);
    }
    /// <summary>
    /// Repeats BuyYes's unlock steps without deducting any coins.
    /// </summary>
    public override void BuySucceeded()
    {
        data.isunlcok = true;
        Main.Sington().GetUserData().nowScene = data.Key;
        LoadData(data.Key);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }

    void BuyYes() {
        // Example: 500 coins against a price of 300 leaves 200 and unlocks the scene; with 200
        // coins the not-enough-cash prompt opens instead, naming GoShop.
        if (Main.Sington().GetUserData().money >= data.money)
        {
            Main.Sington().GetUserData().money -= data.money;
            data.isunlcok = true;
            Main.Sington().GetUserData().nowScene = data.Key;
            LoadData(data.Key);
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
        }
        else {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop");
        }
    }
    void GoShop() {
        ChangeScene.StartChange("Shop", 2f);
    }

}
