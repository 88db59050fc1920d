using UnityEngine;

//Управление машиной игрока по трем полосам
public class ControllerCar : MonoBehaviour
{
    GameObject player;

    void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update ()
    {
        // Tap on the left half moves one lane toward z -13, on the right half toward z -27.
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 pos = player.transform.position;
            float z = pos.z + (Input.mousePosition.x < Screen.width / 2 ? 7 : -7);
            if (z <= -13 && z >= -27)
            {
                player.transform.position = new Vector3(pos.x, pos.y, z);
            }
        }
    }
}
