// Stand-in for the Vuforia AR camera (virtual buttons), which can't run here: the host reports a
// press, which goes to every handler registered on that button.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface IVirtualButtonEventHandler
    {
        void OnButtonPressed(VirtualButtonBehaviour vb);
        void OnButtonReleased(VirtualButtonBehaviour vb);
    }

    public class VirtualButtonBehaviour : MonoBehaviour
    {
        public string VirtualButtonName;
        readonly List<IVirtualButtonEventHandler> handlers = new List<IVirtualButtonEventHandler>();

        public void RegisterEventHandler(IVirtualButtonEventHandler handler)
        {
            handlers.Add(handler);
        }

        /// <summary>The camera saw this button covered.</summary>
        public void Press()
        {
            foreach (var handler in handlers)
            {
                handler.OnButtonPressed(this);
            }
        }
    }
}
