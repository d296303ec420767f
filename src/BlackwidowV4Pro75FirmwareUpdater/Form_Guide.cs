using System;
using BlackwidowV4Pro75FirmwareUpdater.Localization;
using MelriZa;

namespace BlackwidowV4Pro75FirmwareUpdater
{
    /// <summary>
    /// The first page: what the update does and what to have ready.
    /// </summary>
    public partial class Form_Guide : Form_Page
    {
        public Form_Guide()
        {
            InitializeComponent();
        }

        private void Form_Guide_Load(object sender, EventArgs e)
        {
            ShowTitle(labelHeader);
            labelGuide.Text = ResourceStr.guidetext;
            buttonNext.Text = ResourceStr.next;
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            GoTo(PageIndex.FormModeSelect);
        }
    }
}
