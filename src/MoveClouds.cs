/*
 * Bobs a cloud vertically around its start height, in a random first direction, reversing each
 * time it strays 5 units.
 */
using UnityEngine;

public class MoveClouds : MonoBehaviour {

    public float speed;
    float yPos;

    void Start ()
    {
        yPos = transform.position.y;
        if (Random.Range(0, 100) > 50) { speed = -speed; }
	}
    
	void Update ()
    {
        if (yPos >= transform.position.y + 5 || yPos <= transform.position.y - 5) { speed = -speed; }
        transform.position += new Vector3(0 , speed * Time.deltaTime, 0);

    }
}
