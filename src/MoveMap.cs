/*
 * Scrolls a map piece left at a shared speed that rises with CreateMap.score and is zero after a
 * loss; the piece is destroyed once past x = des.
 */
using UnityEngine;

public class MoveMap : MonoBehaviour
{
    public static float speed = 30;
    public float des;


	void Start ()
    {
        speed = 25;
    }
	
	void Update ()
    {
        if (!PlayerLose.lose)
        {
            // Example: score 20 falls in 16 to 45, giving speed 35.
            if (CreateMap.score >= 0 && CreateMap.score <= 5) { speed = 25; }
            else if (CreateMap.score > 5 && CreateMap.score <= 15) { speed = 28; }
            else if (CreateMap.score > 15 && CreateMap.score <= 45) { speed = 35; }
            else if (CreateMap.score > 45 && CreateMap.score <= 70) { speed = 37; }
            else if (CreateMap.score > 70) { speed = 45; }
        }
        else { speed = 0; }

        transform.position -= new Vector3(speed * Time.deltaTime, 0, 0);

        if (transform.position.x < des)
        {
            Destroy(gameObject);
        }

    }
}
