using System;
using BlackwidowV4Pro75FirmwareUpdater.Localization;
using MelriZa;

namespace BlackwidowV4Pro75FirmwareUpdater
{
    /// <summary>
    /// The last page: the firmware is up to date, and its button ends the program.
    /// </summary>
    public partial class Form_Success : Form_Page
    {
        public Form_Success()
        {
            InitializeComponent();
        }

        private void Form_Success_Load(object sender, EventArgs e)
        {
            ShowTitle(labelHeader);
            labelSuccess.Text = ResourceStr.uptodate;
            buttonClose.Text = ResourceStr.close;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            GoTo(PageIndex.Close);
        }
    }
}
