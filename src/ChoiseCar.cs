/*
 * Drives the car-shop carousel: Update slides the Cars strip along x toward posStop, and a trigger
 * on this object reacts to each car that enters it. The entering car is enlarged and named, and
 * openCar or buyCar is shown depending on whether its PlayerPrefs key holds "Open". Leaving the
 * trigger shrinks the car back.
 */
using UnityEngine;
using UnityEngine.UI;

//Выбор машин
public class ChoiseCar : MonoBehaviour
{
    public GameObject openCar;
    public GameObject buyCar;
    public GameObject Cars;
    public Sprite thisOne;
    public Sprite SelectCar;
    public Text NameCars;
    private bool firstCar;
    /// <summary>
    /// Static, so other scripts can restart the slide; Start sets it so the strip moves on scene
    /// load.
    /// </summary>
    public static bool MoveCar;
    private float posStop;

	void Start ()
    {
        posStop = -84;
        MoveCar = true;
	}
	
	void Update ()
    {
		if(MoveCar)
        {
            Cars.transform.position = Vector3.MoveTowards(Cars.transform.position, new Vector3(posStop, Cars.transform.position.y, Cars.transform.position.z), 30f * Time.deltaTime);
            // MoveTowards lands exactly on the target, so this exact comparison ends the slide.
            if (Cars.transform.position.x == posStop)
            {
                MoveCar = false;
            }
        }


	}

    void OnTriggerEnter (Collider other)
    {
        #region Звук выбора
        // firstCar stays false until the first exit, so the first entry makes no sound.
        if (PlayerPrefs.GetString("Music") == "on" && firstCar == true) { GetComponent<AudioSource>().Play(); }
        #endregion

        #region Сдвижка машины и текст
        NameCars.text = other.transform.name;
        other.gameObject.transform.localScale += new Vector3(0.15f,0.15f,0.15f);
        #endregion

        #region Закрытая или открытая машина
        if (other.gameObject.tag == "Car")
        {
            if (PlayerPrefs.GetString(other.name) == "Open")
            {                
                openCar.SetActive(true);
                buyCar.SetActive(false);

                if (PlayerPrefs.GetString("Current Cars") == other.name)
                {
                    openCar.transform.GetChild(0).GetComponentInChildren<Image>().sprite = thisOne;
                    // For the current car, posStop becomes its CharCarShop.posCar, so the next
                    // slide stops on it.
                    posStop = other.GetComponent<CharCarShop>().posCar;
                }
                else
                {
                    openCar.transform.GetChild(0).GetComponentInChildren<Image>().sprite = SelectCar;
                }
            }
            else
            {
                buyCar.SetActive(true);
                openCar.SetActive(false);
            }
        }

        #endregion


    }

    void OnTriggerExit(Collider other)
    {
        other.gameObject.transform.localScale -= new Vector3(0.15f, 0.15f, 0.15f);
        firstCar = true;
    }
}
