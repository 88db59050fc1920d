/*
 * Every frame, shows PanelLose while PlayerLose.lose is set and hides it otherwise.
 */
using UnityEngine;

public class MenuLose : MonoBehaviour
{

    public GameObject PanelLose;

	void Update ()
    {
		if(PlayerLose.lose)
        {
            PanelLose.SetActive(true);
        }
        else
        {
            PanelLose.SetActive(false);
        }
	}
}
