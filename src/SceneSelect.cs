/*
 * Runs the scene selection screen. Start builds one SceneButton card per SceneData key, turns to
 * the page of the current scene and shows only that card. Left and right wrap around the pages,
 * and Update shows the next button only for an unlocked card. OnNext saves the card's key as the
 * current scene before loading Garage.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DarkTonic.MasterAudio;

public class SceneSelect : MonoBehaviour {
    public SelectType2 sceneCreator;
    public Text info;
    public GameObject nextButton;
    void Start() {
        List<string> keyList = Main.Sington().GetKeysBySchema("SceneData");
        List<GameObject> cards = sceneCreator.MakeList(keyList.Count);
        for (int i = 0; i < cards.Count; i++)
        {
            // Card i is loaded with key i, so the cards follow the schema's key order.
            cards[i].GetComponent<SceneButton>().LoadData(keyList[i]);
        }
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashInfo");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
        for (int i = 0; i < sceneCreator.list.Count; i++)
        {
            // If no card matches the current scene, nowPage keeps whatever value it already had.
            if (sceneCreator.list[i].GetComponent<SceneButton>().data.Key == Main.Sington().GetUserData().nowScene) {
                sceneCreator.nowPage = i;
                break;
            }
        }
        FreashButton();
    }
    void FreashInfo(NotificationCenter.Notification note)
    {
        // Reads the info text from whichever card posted the notification.
        info.text=note.sender.gameObject.GetComponent<SceneButton>().data.info;
    }
    public void OnLeft() {
        
        sceneCreator.nowPage-=1;
        if (sceneCreator.nowPage<0)
        {
            // Example: with maxPage 5, going left from page 0 lands on page 4.
            sceneCreator.nowPage = sceneCreator.maxPage-1;
        }
        FreashButton();
    }

    public void OnRight()
    {
        
        sceneCreator.nowPage += 1;
        if (sceneCreator.nowPage >= sceneCreator.maxPage)
        {
            sceneCreator.nowPage = 0;
        }
        FreashButton();
    }
    public void FreashButton() {
        for (int i = 0; i < sceneCreator.list.Count; i++)
        {
            // Hiding every card first leaves exactly one card shown.
            sceneCreator.list[i].GetComponent<SceneButton>().Hide();
        }
        sceneCreator.GetNowPage().GetComponent<SceneButton>().Show();
    }
    void Update() {
        if (sceneCreator.GetNowPage().GetComponent<SceneButton>().data.isunlcok)
        {
            nextButton.SetActive(true);
        }
        else
        {
            nextButton.SetActive(false);
        }
    }
    public void OnBack() {
        ChangeScene.StartChange("Cover", 2f);
    }
    public void OnNext() {
        Main.Sington().GetUserData().nowScene = sceneCreator.GetNowPage().GetComponent<SceneButton>().data.Key;
        Loading.LoadScene("Garage", "Loading");
    }
}
