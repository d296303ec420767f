using System;
using System.Drawing;
using System.Windows.Forms;
using BlackwidowV4Pro75FirmwareUpdater.Localization;
using MelriZa;

namespace BlackwidowV4Pro75FirmwareUpdater
{
    /// <summary>
    /// What the guide, mode select and success pages share: the title, the close box, the button
    /// images and dragging by the mouse. Their designers wire these handlers to their controls.
    /// </summary>
    public class Form_Page : Form
    {
        private Point lastPoint;

        protected void ShowTitle(Label labelHeader)
        {
            labelHeader.Text = this.Text = String.Format(ResourceStr.Title, Common.Info.dev_project.ToUpper());
            labelHeader.ForeColor = Common.greendarktheme;
        }

        protected void Form_Page_Shown(object sender, EventArgs e)
        {
            Common.NextPage = PageIndex.Close;
        }

        protected void Form_Page_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Left += e.X - lastPoint.X;
                this.Top += e.Y - lastPoint.Y;
            }
        }

        protected void Form_Page_MouseDown(object sender, MouseEventArgs e)
        {
            lastPoint = new Point(e.X, e.Y);
        }

        protected void pictureBox_Close_MouseEnter(object sender, EventArgs e)
        {
            ((Control)sender).BackgroundImage = Properties.Resources.CloseHover;
        }

        protected void pictureBox_Close_MouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).BackgroundImage = Properties.Resources.Close;
        }

        protected void pictureBox_Close_Click(object sender, EventArgs e)
        {
            GoTo(PageIndex.Close);
        }

        protected void buttonNext_MouseEnter(object sender, EventArgs e)
        {
            ((Control)sender).BackgroundImage = Properties.Resources.button_update_hover;
        }

        protected void buttonNext_MouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).BackgroundImage = Properties.Resources.button_update_normal;
        }

        protected void buttonBack_MouseEnter(object sender, EventArgs e)
        {
            ((Control)sender).BackgroundImage = Properties.Resources.button_cancel_hover;
        }

        protected void buttonBack_MouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).BackgroundImage = Properties.Resources.button_cancel_normal;
        }

        protected void GoTo(PageIndex page)
        {
            Common.NextPage = page;
            this.Close();
        }
    }
}
