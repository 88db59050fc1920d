/*
 * Buys the location named in nameLocation for 200 coins on click, in the same way as a car
 * purchase. A shortfall opens a popup, while a purchase spends the coins, marks the location open
 * and current, and swaps this button for selectButton.
 */
using UnityEngine;
using UnityEngine.UI;

//Покупка локаци
public class BuyLocations : MonoBehaviour
{
    public GameObject selectButton;
    public GameObject AudioSuccess;
    public Text coins;
    public Text nameLocation;

    void OnMouseUp()
    {
        if (PlayerPrefs.GetInt("Coins") < 200)
        {
            // Unlike the car button, the click sound plays only when the purchase is refused.
            if (PlayerPrefs.GetString("Music") == "on") { GetComponent<AudioSource>().Play(); }
            // With 150 coins the popup reads "You need 50 coins".
            MNPopup popup = new MNPopup(" You can't buy ", "You need " + (200 - PlayerPrefs.GetInt("Coins")).ToString() + " coins");
            popup.AddAction("Ok",              () => {Debug.Log("Ok action callback");});
            popup.AddDismissListener(()     => {Debug.Log("dismiss listener");});
            popup.Show();
        }


        #region Покупка
        else
        {
            PlayerPrefs.SetInt("NewLocation", PlayerPrefs.GetInt("NewLocation") + 1);
            if (PlayerPrefs.GetInt("NewLocation") == 1) { SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("BuyFirstLocation"); }
            if (PlayerPrefs.GetInt("NewLocation") == 2) { SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("OpenAllLocations"); }
            if (PlayerPrefs.GetString("Music") == "on") { Instantiate(AudioSuccess, new Vector3(0f, 0f, 0f), Quaternion.identity); }
            PlayerPrefs.SetString("Current Locations", nameLocation.text);
            // The location's name serves both as its PlayerPrefs key and as the name
            // GameObject.Find looks up for its animation.
            PlayerPrefs.SetString(nameLocation.text, "Open");
            GameObject.Find(nameLocation.text).GetComponent<Animation>().Play();
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 200);         
            coins.text = PlayerPrefs.GetInt("Coins").ToString();
            selectButton.SetActive(true);
            gameObject.SetActive(false);

        }
        #endregion


    }
}
