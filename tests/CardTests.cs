/*
 * Loads the Card scene through the host's commands and runs one frame so its scripts start. It
 * then presses virtual buttons or clicks links and checks which content objects are active, the
 * label text and the last opened URL.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class CardTests : HostTest
{
    [Theory]
    [InlineData("01")]
    [InlineData("02")]
    [InlineData("03")]
    [InlineData("04")]
    public void AVirtualButtonShowsItsContentAlone(string button)
    {
        // Pressing 01 first and then the button under test checks that a later press hides what an
        // earlier one showed.
        Run("scene Card", "frames 1", "press 01", "press " + button);
        vb_btn target = Get<vb_btn>("ImageTarget");
        GameObject[] contents = { target.all, target.c01, target.c02, target.c03, target.c04 };
        foreach (GameObject content in contents)
        {
            Assert.Equal(content.name == "c" + button, content.activeSelf);
        }
        Assert.Equal(button, target.txt.text);
    }

    [Fact]
    public void AnUnknownVirtualButtonHidesAll()
    {
        Run("scene Card", "frames 1", "press 02");
        vb_btn target = Get<vb_btn>("ImageTarget");
        // This button is made outside the scene with no handler registered, so the test calls
        // OnButtonPressed directly.
        VirtualButtonBehaviour unknown = new GameObject("05", typeof(VirtualButtonBehaviour)).GetComponent<VirtualButtonBehaviour>();
        unknown.VirtualButtonName = "05";
        target.OnButtonPressed(unknown);
        Assert.False(target.c02.activeSelf);
        Assert.Equal("05", target.txt.text);
    }

    [Fact]
    public void TheCardLinksOpen()
    {
        Run("scene Card", "frames 1");
        item card = Get<item>("item");
        foreach (touch_btn link in new[] { card.tel, card.facebook, card.map })
        {
            Run("click " + link.name);
            Assert.Equal(link.link, Application.openedURL);
        }
    }
}
