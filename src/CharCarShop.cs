using UnityEngine;

//Машина на витрине магазина
public class CharCarShop : MonoBehaviour
{
    // Позиция ленты машин, на которой ChoiseCar останавливается для этой машины
    public float posCar;
}
