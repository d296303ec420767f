using System;
using BlackwidowV4Pro75FirmwareUpdater.Localization;
using MelriZa;

namespace BlackwidowV4Pro75FirmwareUpdater
{
    /// <summary>
    /// The second page: a wired keyboard, or a wireless one with its USB dongle.
    /// </summary>
    public partial class Form_ModeSel : Form_Page
    {
        public Form_ModeSel()
        {
            InitializeComponent();
        }

        private void Form_ModeSel_Load(object sender, EventArgs e)
        {
            ShowTitle(labelHeader);
            labelSelect.Text = ResourceStr.selectmode;
            radioButtonWired.Text = ResourceStr.wiredkb;
            radioButtonWireless.Text = ResourceStr.wirelesskb;
            buttonBack.Text = ResourceStr.back;
            buttonNext.Text = ResourceStr.next;
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            Common.isWiredKBSel = radioButtonWired.Checked;
            Common.isWirelessKBSel = radioButtonWireless.Checked;
            GoTo(PageIndex.FormUpdater);
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            buttonBack.BackgroundImage = Properties.Resources.button_cancel_clicked;
            GoTo(PageIndex.FormGuide);
        }
    }
}
