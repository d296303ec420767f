using System.Windows.Forms;

namespace CustomerFirmwareUpdater
{
    /// <summary>
    /// A button drawn from its background images, with the focus rectangle under control.
    /// </summary>
    public class MyButton : Button
    {
        public bool EnabledSet
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        public bool ShowFocusRect { get; set; }

        protected override bool ShowFocusCues
        {
            get { return ShowFocusRect; }
        }
    }
}
