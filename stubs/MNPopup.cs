// Stand-in for the native popup plugin (MNPopup), which needs a phone: Show prints the popup and
// keeps it as the last one shown.
using System;
using System.Collections.Generic;

public class MNPopup
{
    public static MNPopup last;
    public readonly string title, message;
    public readonly List<string> actions = new List<string>();

    public MNPopup(string title, string message)
    {
        this.title = title;
        this.message = message;
    }

    public void AddAction(string name, Action callback)
    {
        actions.Add(name);
    }

    public void AddDismissListener(Action callback)
    {
        // No one closes a popup here.
    }

    public void Show()
    {
        last = this;
        Console.WriteLine("popup [" + title + "] " + message + " (" + string.Join(", ", actions) + ")");
    }
}
