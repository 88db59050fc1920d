/*
 * Rewards 25 coins for a fully watched "video" ad started by clicking this object.
 * HandleShowResult receives the ad outcome: a finish adds coins, updates the label and swaps the
 * child's sprite to Done, while a skip or failure only shows a popup. addCoins is never cleared
 * here, so each instance of this component pays out at most once.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

//Получение монет
public class GetCoins : MonoBehaviour
{
    public Sprite Done;
    public Text coins;
    private bool addCoins;

    void Start ()
    {
        Advertisement.Initialize("YOUR_GAME_ID");
	}
	

    void OnMouseUp()
    {
        ShowRewardedAd();
    }

    public void ShowRewardedAd()
    {
        //Проверка на готовность показать видео. и одно видео за одно посещение магазина
        if (Advertisement.IsReady("video") && addCoins == false)
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("video", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            //Проверка закончил ли игрок смотреть видео?
            case ShowResult.Finished:
                if (PlayerPrefs.GetString("Music") == "on") { GetComponent<AudioSource>().Play(); }
                // Example: 80 coins become 105.
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 25);  //Монеты
                coins.text = PlayerPrefs.GetInt("Coins").ToString();
                addCoins = true;    //Одно видео за одно посещение магазина
                transform.GetChild(0).GetComponent<Image>().sprite = Done;  //Смена задника
                break;

            case ShowResult.Skipped:
                Debug.Log("Scip video");
                // A skipped ad pays nothing and leaves addCoins false, so another ad can be
                // started.
                MNPopup popup = new MNPopup("Opps ", "The ad was skipped before reaching the and");
                popup.AddAction("Ok", () => { Debug.Log("Ok action callback"); });
                popup.AddDismissListener(() => { Debug.Log("dismiss listener"); });
                popup.Show();
                break;

            case ShowResult.Failed:
                MNPopup popup1 = new MNPopup("Opps ", "Something went wrong!");
                popup1.AddAction("Ok", () => { Debug.Log("Ok action callback"); });
                popup1.AddDismissListener(() => { Debug.Log("dismiss listener"); });
                popup1.Show();
                Debug.LogError("Fail");
                break;
        }
    }

    
}
