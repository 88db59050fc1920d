/*
 * Unity component exposing one Image and three touch_btn fields to the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class item : MonoBehaviour
{
	public Image img;
    public touch_btn tel;
    public touch_btn facebook;
    public touch_btn map;
}
