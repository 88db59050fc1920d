using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Public fields are serialized, so Unity's Inspector can set them.
/// </summary>
public class item : MonoBehaviour
{
	public Image img;
    public OpenLink tel;
    public OpenLink facebook;
    public OpenLink map;
}
