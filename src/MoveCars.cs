using UnityEngine;

public class MoveCars : MonoBehaviour
{
    GameObject mainCar;
    float speed;
    float speedScore;
    public float Delete;
    private bool brake;

    void Start ()
    {
        speed = MoveMap.speed;
        mainCar = GameObject.FindGameObjectWithTag("Player");
	}

    /// <summary>
    /// Any hit except the object named "plane" sets brake, after which Update moves the car at
    /// MoveMap.speed, in step with the road. A hit on anything but the player removes this car
    /// after 0.1 s.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject != GameObject.Find("plane"))
        {
            speed = MoveMap.speed;
            brake = true;
            GetComponent<Rigidbody>().isKinematic = true;

            if (collision.gameObject.tag != "Player")
            {
                Destroy(gameObject, 0.1f);
            }
            if(collision.gameObject.tag == "Player")
            {
                speed = 0;
                gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 150);
            }
        }

    }

    void Update () 
    {
        if (PlayerLose.lose)
        {
            speed = 0;
        }

        if (transform.position.x < Delete)
        {
            Destroy(gameObject);
        }

        transform.position -= new Vector3(speed * Time.deltaTime, 0, 0);

        float distance = gameObject.transform.position.x - mainCar.transform.position.x;



        // Own driving speed by score: 0-5 gives 50, up to 15 gives 65, up to 45 gives 75, up to 70
        // gives 90, and above 70 gives 100. A negative score keeps the last value.
        if (CreateMap.score >= 0 && CreateMap.score <= 5) { speedScore = 50; }
        else if (CreateMap.score > 5 && CreateMap.score <= 15) { speedScore = 65; }
        else if (CreateMap.score > 15 && CreateMap.score <= 45) { speedScore = 75; }
        else if (CreateMap.score > 45 && CreateMap.score <= 70) { speedScore = 90; }
        else if (CreateMap.score > 70) { speedScore = 100; }

        // Within 65 units ahead of the player, or anywhere behind, the car drives at speedScore.
        // Farther ahead it moves only at MoveMap.speed, which is the road's speed.
        if (distance < 65 && !brake)   { speed = speedScore; }
        else { speed = MoveMap.speed; }


	}


}
