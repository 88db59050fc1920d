/*
 * Registers itself with each virtual button under this object; when one is pressed, it hides all
 * content groups, shows only the group matching the button's name, and labels the text with that
 * name.
 */
using Vuforia;
using UnityEngine;
using UnityEngine.UI;

public class vb_btn : MonoBehaviour, IVirtualButtonEventHandler
{
    private VirtualButtonBehaviour[] vbtns;
    public Text txt;
    public GameObject all;
    public GameObject c01,c02,c03,c04;
    string vbName;
    // Use this for initialization
    void Start()
    {
        // Only buttons among the children at Start are found and registered.
        vbtns = GetComponentsInChildren<VirtualButtonBehaviour>();
        for (int i = 0; i < vbtns.Length; i++)
        {
            vbtns[i].RegisterEventHandler(this);
        }
        Debug.LogWarning(vbtns.Length);
    }

    public void OnButtonPressed(VirtualButtonBehaviour vb)
    {
        vbName = vb.VirtualButtonName;
        // Hides everything first, so a name other than 01 to 04 leaves every group hidden.
        Deactive();
        if (vbName == "01" )
           {
             c01.SetActive(true);
             txt.text = "01";
        }
         else if (vbName == "02" )
         {
             c02.SetActive(true);
             txt.text="02";
         }
         else if (vbName == "03" )
         {
             c03.SetActive(true);
            txt.text="02";
         }
         else if (vbName == "04" )
         {
             c04.SetActive(true);
             txt.text="04";
         }

        // Whatever a branch wrote, the label ends as the pressed button's name.
        txt.text=vbName;

    }

    public void OnButtonReleased(VirtualButtonBehaviour vb)
    {
    }
    public void Deactive(){
        all.SetActive(false);
        c01.SetActive(false);
        c02.SetActive(false);
        c03.SetActive(false);
        c04.SetActive(false);
    }
}
