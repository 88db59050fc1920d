/*
 * Buys the car whose name is shown in nameCar for 100 coins when this button is clicked. A
 * shortfall opens a popup. A purchase spends the coins, records the car under PlayerPrefs keys
 * that ChoiseCar reads, and swaps this button for selectButton.
 */
using UnityEngine;
using UnityEngine.UI;

//Покупка машин
public class BuyCar : MonoBehaviour
{
    public GameObject selectButton;
    public GameObject AudioSuccess;
    public Text coins;
    public Text nameCar;


    

    void OnMouseUp()
    {
        // The click sound plays whether or not the purchase succeeds.
        if (PlayerPrefs.GetString("Music") == "on") { GetComponent<AudioSource>().Play(); }

        #region Проверка возможно ли купить

        if (PlayerPrefs.GetInt("Coins") < 100)
        {
            // The popup shows the shortfall: with 60 coins it reads "You need 40 coins".
            MNPopup popup = new MNPopup(" You can't buy ", "You need " + (100 - PlayerPrefs.GetInt("Coins")).ToString() + " coins");
            popup.AddAction("Ok", () => {  Debug.Log("Ok action callback");  });
            popup.AddDismissListener(() => { Debug.Log("dismiss listener");  });
            popup.Show();
        }
        #endregion

        else
        {
            PlayerPrefs.SetInt("NewCar", PlayerPrefs.GetInt("NewCar") + 1);                                 //Подсчет открытых машин
            // The counter is read right after its increment, so each achievement fires only on the
            // purchase that reaches that exact count.
            if (PlayerPrefs.GetInt("NewCar") == 1) { SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("BuyFirstCar");}                  //Открытие достижения
            if (PlayerPrefs.GetInt("NewCar") == 9) { SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("Open10Cars");}
            if (PlayerPrefs.GetString("Music") == "on") { Instantiate(AudioSuccess, new Vector3(0f, 0f, 0f), Quaternion.identity); }
            PlayerPrefs.SetString("Current Cars", nameCar.text);
            // The car's own name is the key for its open state, and GameObject.Find needs a scene
            // object with that same name.
            PlayerPrefs.SetString(nameCar.text, "Open");                            
            GameObject.Find(nameCar.text).GetComponent<Animation>().Play();
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 100);                 //Обновление счета монет и отображение этого          
            coins.text = PlayerPrefs.GetInt("Coins").ToString();
            if (PlayerPrefs.GetString("Current Cars") == "Taxi") { SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("BuyTaxi"); }
            selectButton.SetActive(true);                                                   // Появление кнопки использовать машину, и выключение кнопки покпки машины
            gameObject.SetActive(false);
        }
    }
}
