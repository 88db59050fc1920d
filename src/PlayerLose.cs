/*
 * Ends the run on the player's first collision with anything other than the object named "plane".
 * It sets the static lose flag that other scripts poll, disables ControllerCar on the "Click"
 * object, pushes the player up and shows a poof effect for one second.
 */
using UnityEngine;

public class PlayerLose : MonoBehaviour
{
    public GameObject poof;
    public GameObject PlayerMusicBrake;
    GameObject controller;
    public static bool lose;

    void Start()
    {
        controller = GameObject.Find("Click");
        lose = false;
    }

	void OnCollisionEnter (Collision collision)
    {
        if (collision.gameObject != GameObject.Find("plane"))
        {
            if (!lose)
            {
                if (PlayerPrefs.GetString("Music") == "on")
                {
                    controller.GetComponent<AudioSource>().Pause();
                    Instantiate(PlayerMusicBrake, new Vector3(0f, 0f, 0f), Quaternion.identity);
                }

                //Check Car by Collision!!!
                if(collision.gameObject.tag == "FastCars" || collision.gameObject.tag == "Cars") { PlayerPrefs.SetInt("CarsBrake", PlayerPrefs.GetInt("CarsBrake") + 1); }
                // Checked on every first crash, so the achievement fires only when the count is
                // exactly 25.
                if (PlayerPrefs.GetInt("CarsBrake") == 25) { SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.UnlockAchievement("CarCrash"); }

                lose = true;
                controller.GetComponent<ControllerCar>().enabled = false;
                gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 150);
                // A Lerp with t = 1 returns the player's own position, so the poof appears 2 units
                // past the player in x.
                Vector3 CentrCol = Vector3.Lerp(collision.transform.position, gameObject.transform.position, 1f);
                GameObject poofInstance = Instantiate(poof, new Vector3(CentrCol.x + 2, 2.56f, CentrCol.z), Quaternion.Euler(41f,90f,0f));
                Destroy(poofInstance, 1);
            }


        }
    }
}
