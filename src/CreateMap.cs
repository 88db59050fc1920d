using UnityEngine;

//Создание дороги и подсчет очков
public class CreateMap : MonoBehaviour
{
    public static int score;
    public GameObject Road;
    public float length;
    GameObject lastRoad;

    void Start ()
    {
        score = 0;
        lastRoad = Instantiate(Road, transform.position, Quaternion.identity);
    }

    void Update ()
    {
        // Once the newest piece has scrolled behind this object, the next one is laid a piece
        // length beyond it and counts one point. A stopped road stops the score too.
        if (lastRoad.transform.position.x < transform.position.x)
        {
            lastRoad = Instantiate(Road, lastRoad.transform.position + new Vector3(length, 0, 0), Quaternion.identity);
            score++;
        }
    }
}
