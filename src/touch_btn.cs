/*
 * Opens the link URL when this object's collider is clicked.
 */
using UnityEngine;

public class touch_btn : MonoBehaviour
{

    /// <summary>
    /// Public so Unity serializes it; passed unchanged to OpenURL.
    /// </summary>
    public string link;
    void OnMouseDown()
    {
        Application.OpenURL(link);
    }
}
