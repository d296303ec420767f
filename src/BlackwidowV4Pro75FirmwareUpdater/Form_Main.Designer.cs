namespace BlackwidowV4Pro75FirmwareUpdater
{
    partial class Form_Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Main));
            this.backgroundWorker_NorCoreUpdate = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_RyCoreUpdate = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_DongleNxpUpdate = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_DongleNorUpdate = new System.ComponentModel.BackgroundWorker();
            this.labelPrompt2 = new System.Windows.Forms.Label();
            this.labelStep1 = new System.Windows.Forms.Label();
            this.labelStep2 = new System.Windows.Forms.Label();
            this.labelPromptMessage = new System.Windows.Forms.Label();
            this.labelUpdatefw = new System.Windows.Forms.Label();
            this.labelUpdateprogress = new System.Windows.Forms.Label();
            this.label_current_version = new System.Windows.Forms.Label();
            this.label_target_version = new System.Windows.Forms.Label();
            this.progressBarupdate = new CustomProgressBar.CustomProgressBar();
            this.labelHeader = new System.Windows.Forms.Label();
            this.buttonCancel = new CustomerFirmwareUpdater.MyButton();
            this.buttonUpdate = new CustomerFirmwareUpdater.MyButton();
            this.backgroundWorker_reset_dev = new System.ComponentModel.BackgroundWorker();
            this.pictureBox_Close = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Close)).BeginInit();
            this.SuspendLayout();
            // 
            // backgroundWorker_NorCoreUpdate
            // 
            this.backgroundWorker_NorCoreUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_NorCoreUpdate_DoWork);
            this.backgroundWorker_NorCoreUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_NorCoreUpdate_RunWorkerCompleted);
            // 
            // backgroundWorker_RyCoreUpdate
            // 
            this.backgroundWorker_RyCoreUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_RyCoreUpdate_DoWork);
            this.backgroundWorker_RyCoreUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RyCoreUpdate_RunWorkerCompleted);
            // 
            // backgroundWorker_DongleNxpUpdate
            // 
            this.backgroundWorker_DongleNxpUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DongleUpdate_DoWork);
            this.backgroundWorker_DongleNxpUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_DongleUpdate_RunWorkerCompleted);
            // 
            // backgroundWorker_DongleNorUpdate
            // 
            this.backgroundWorker_DongleNorUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DongleNorUpdate_DoWork);
            this.backgroundWorker_DongleNorUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_DongleNorUpdate_RunWorkerCompleted);
            // 
            // labelPrompt2
            // 
            this.labelPrompt2.BackColor = System.Drawing.Color.Transparent;
            this.labelPrompt2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));            
            this.labelPrompt2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPrompt2.Location = new System.Drawing.Point(78, 423);
            this.labelPrompt2.Name = "labelPrompt2";
            this.labelPrompt2.Size = new System.Drawing.Size(568, 23);
            this.labelPrompt2.TabIndex = 71;
            this.labelPrompt2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPrompt2.Visible = false;
            // 
            // labelStep1
            // 
            this.labelStep1.BackColor = System.Drawing.Color.Transparent;
            this.labelStep1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStep1.ForeColor = System.Drawing.Color.LightGray;
            this.labelStep1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelStep1.Location = new System.Drawing.Point(300, 88);
            this.labelStep1.Name = "labelStep1";
            this.labelStep1.Size = new System.Drawing.Size(348, 88);
            this.labelStep1.TabIndex = 70;
            this.labelStep1.Text = "Power on your device.";
            this.labelStep1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelStep2
            // 
            this.labelStep2.BackColor = System.Drawing.Color.Transparent;
            this.labelStep2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStep2.ForeColor = System.Drawing.Color.LightGray;
            this.labelStep2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelStep2.Location = new System.Drawing.Point(300, 269);
            this.labelStep2.Name = "labelStep2";
            this.labelStep2.Size = new System.Drawing.Size(348, 46);
            this.labelStep2.TabIndex = 69;
            this.labelStep2.Text = "Power on your device.";
            this.labelStep2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPromptMessage
            // 
            this.labelPromptMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelPromptMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPromptMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPromptMessage.Location = new System.Drawing.Point(2, 381);
            this.labelPromptMessage.Name = "labelPromptMessage";
            this.labelPromptMessage.Size = new System.Drawing.Size(716, 23);
            this.labelPromptMessage.TabIndex = 64;
            this.labelPromptMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPromptMessage.Visible = false;
            // 
            // labelUpdatefw
            // 
            this.labelUpdatefw.BackColor = System.Drawing.Color.Transparent;
            this.labelUpdatefw.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUpdatefw.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelUpdatefw.Location = new System.Drawing.Point(34, 429);
            this.labelUpdatefw.Name = "labelUpdatefw";
            this.labelUpdatefw.Size = new System.Drawing.Size(101, 20);
            this.labelUpdatefw.TabIndex = 68;
            this.labelUpdatefw.Text = "Updating...";
            this.labelUpdatefw.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelUpdatefw.Visible = false;
            // 
            // labelUpdateprogress
            // 
            this.labelUpdateprogress.BackColor = System.Drawing.Color.Transparent;
            this.labelUpdateprogress.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUpdateprogress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelUpdateprogress.Location = new System.Drawing.Point(616, 429);
            this.labelUpdateprogress.Name = "labelUpdateprogress";
            this.labelUpdateprogress.Size = new System.Drawing.Size(69, 18);
            this.labelUpdateprogress.TabIndex = 67;
            this.labelUpdateprogress.Text = "0%";
            this.labelUpdateprogress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelUpdateprogress.Visible = false;
            // 
            // label_current_version
            // 
            this.label_current_version.BackColor = System.Drawing.Color.Transparent;
            this.label_current_version.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_current_version.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_current_version.Location = new System.Drawing.Point(37, 501);
            this.label_current_version.Name = "label_current_version";
            this.label_current_version.Size = new System.Drawing.Size(299, 30);
            this.label_current_version.TabIndex = 65;
            this.label_current_version.Text = "Current Version:";
            this.label_current_version.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_target_version
            // 
            this.label_target_version.BackColor = System.Drawing.Color.Transparent;
            this.label_target_version.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_target_version.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_target_version.Location = new System.Drawing.Point(37, 536);
            this.label_target_version.Name = "label_target_version";
            this.label_target_version.Size = new System.Drawing.Size(299, 30);
            this.label_target_version.TabIndex = 66;
            this.label_target_version.Text = "Latest Version:";
            this.label_target_version.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBarupdate
            // 
            this.progressBarupdate.BackColor = System.Drawing.Color.Transparent;
            this.progressBarupdate.IsIndeterminate = false;
            this.progressBarupdate.Location = new System.Drawing.Point(35, 452);
            this.progressBarupdate.Margin = new System.Windows.Forms.Padding(0);
            this.progressBarupdate.Maximum = 100;
            this.progressBarupdate.Minimum = 0;
            this.progressBarupdate.Name = "progressBarupdate";
            this.progressBarupdate.ProgressBarBorderColor = System.Drawing.Color.Transparent;
            this.progressBarupdate.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(214)))), ((int)(((byte)(44)))));
            this.progressBarupdate.ProgressFont = new System.Drawing.Font("Arial", 10F);
            this.progressBarupdate.Size = new System.Drawing.Size(651, 15);
            this.progressBarupdate.TabIndex = 72;
            this.progressBarupdate.Value = 0;
            this.progressBarupdate.Visible = false;
            // 
            // labelHeader
            // 
            this.labelHeader.AutoSize = true;
            this.labelHeader.BackColor = System.Drawing.Color.Transparent;
            this.labelHeader.Font = new System.Drawing.Font("IxtelinF5", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelHeader.ForeColor = System.Drawing.Color.LightGray;
            this.labelHeader.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelHeader.Location = new System.Drawing.Point(18, 7);
            this.labelHeader.Name = "labelHeader";
            this.labelHeader.Size = new System.Drawing.Size(268, 19);
            this.labelHeader.TabIndex = 75;
            this.labelHeader.Text = "IXTELIN TURRET FIRMWARE UPDATER";
            this.labelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonCancel
            // 
            this.buttonCancel.AutoSize = true;
            this.buttonCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.buttonCancel.BackgroundImage = global::BlackwidowV4Pro75FirmwareUpdater.Properties.Resources.button_cancel_normal;
            this.buttonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonCancel.EnabledSet = true;
            this.buttonCancel.FlatAppearance.BorderSize = 0;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = System.Drawing.Color.Black;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(491, 540);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.ShowFocusRect = false;
            this.buttonCancel.Size = new System.Drawing.Size(90, 30);
            this.buttonCancel.TabIndex = 62;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Text = "CANCEL";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.buttonCancel.MouseEnter += new System.EventHandler(this.buttonCancel_MouseEnter);
            this.buttonCancel.MouseLeave += new System.EventHandler(this.buttonCancel_MouseLeave);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.AutoSize = true;
            this.buttonUpdate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.buttonUpdate.BackgroundImage = global::BlackwidowV4Pro75FirmwareUpdater.Properties.Resources.button_update_normal;
            this.buttonUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonUpdate.Cursor = System.Windows.Forms.Cursors.Default;
            this.buttonUpdate.EnabledSet = true;
            this.buttonUpdate.FlatAppearance.BorderSize = 0;
            this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonUpdate.ForeColor = System.Drawing.Color.White;
            this.buttonUpdate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonUpdate.Location = new System.Drawing.Point(604, 540);
            this.buttonUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.ShowFocusRect = false;
            this.buttonUpdate.Size = new System.Drawing.Size(90, 30);
            this.buttonUpdate.TabIndex = 63;
            this.buttonUpdate.TabStop = false;
            this.buttonUpdate.Text = "UPDATE";
            this.buttonUpdate.UseVisualStyleBackColor = false;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            this.buttonUpdate.MouseEnter += new System.EventHandler(this.buttonUpdate_MouseEnter);
            this.buttonUpdate.MouseLeave += new System.EventHandler(this.buttonUpdate_MouseLeave);
            // 
            // backgroundWorker_reset_dev
            // 
            this.backgroundWorker_reset_dev.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_reset_dev_DoWork);
            this.backgroundWorker_reset_dev.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_reset_dev_RunWorkerCompleted);
            // 
            // pictureBox_Close
            // 
            this.pictureBox_Close.BackColor = System.Drawing.Color.Black;
            this.pictureBox_Close.BackgroundImage = global::BlackwidowV4Pro75FirmwareUpdater.Properties.Resources.Close;
            this.pictureBox_Close.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox_Close.Location = new System.Drawing.Point(671, 1);
            this.pictureBox_Close.Name = "pictureBox_Close";
            this.pictureBox_Close.Size = new System.Drawing.Size(48, 32);
            this.pictureBox_Close.TabIndex = 76;
            this.pictureBox_Close.TabStop = false;
            this.pictureBox_Close.Click += new System.EventHandler(this.pictureBox_Close_Click);
            this.pictureBox_Close.MouseEnter += new System.EventHandler(this.pictureBox_Close_MouseEnter);
            this.pictureBox_Close.MouseLeave += new System.EventHandler(this.pictureBox_Close_MouseLeave);
            // 
            // Form_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BlackwidowV4Pro75FirmwareUpdater.Properties.Resources.Ixtelin_BLACKWIDOW_V4_PRO_75___SELENA_T1_75_____Wired_1;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(720, 600);
            this.Controls.Add(this.pictureBox_Close);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.progressBarupdate);
            this.Controls.Add(this.labelPrompt2);
            this.Controls.Add(this.labelStep1);
            this.Controls.Add(this.labelStep2);
            this.Controls.Add(this.labelPromptMessage);
            this.Controls.Add(this.labelUpdatefw);
            this.Controls.Add(this.labelUpdateprogress);
            this.Controls.Add(this.label_current_version);
            this.Controls.Add(this.label_target_version);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonUpdate);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Main_FormClosing);
            this.Load += new System.EventHandler(this.Form_Main_Load);
            this.Shown += new System.EventHandler(this.Form_Main_Shown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form_Main_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form_Main_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Close)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.BackgroundWorker backgroundWorker_NorCoreUpdate;
        private System.ComponentModel.BackgroundWorker backgroundWorker_RyCoreUpdate;
        private System.ComponentModel.BackgroundWorker backgroundWorker_DongleNxpUpdate;
        private System.ComponentModel.BackgroundWorker backgroundWorker_DongleNorUpdate;
        private CustomerFirmwareUpdater.MyButton buttonCancel;
        private CustomerFirmwareUpdater.MyButton buttonUpdate;
        private System.Windows.Forms.Label labelPrompt2;
        private System.Windows.Forms.Label labelStep1;
        private System.Windows.Forms.Label labelStep2;
        private System.Windows.Forms.Label labelPromptMessage;
        private System.Windows.Forms.Label labelUpdatefw;
        private System.Windows.Forms.Label labelUpdateprogress;
        private System.Windows.Forms.Label label_current_version;
        private System.Windows.Forms.Label label_target_version;
        private CustomProgressBar.CustomProgressBar progressBarupdate;
        private System.Windows.Forms.Label labelHeader;
        private System.ComponentModel.BackgroundWorker backgroundWorker_reset_dev;
        private System.Windows.Forms.PictureBox pictureBox_Close;
    }
}
