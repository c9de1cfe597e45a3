using Microsoft.Web.WebView2.WinForms;

namespace Vault {
    partial class Main {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.MenuStrip = new System.Windows.Forms.MenuStrip();
            this.FileStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StartupLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintDialogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.OperatingModeGroupBox = new System.Windows.Forms.GroupBox();
            this.RebootButton = new System.Windows.Forms.Button();
            this.SetModeButton = new System.Windows.Forms.Button();
            this.DedicatedComputerRadioButton = new System.Windows.Forms.RadioButton();
            this.ApplicationRadioButton = new System.Windows.Forms.RadioButton();
            this.ProgramAccessGroupBox = new System.Windows.Forms.GroupBox();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.ExitPanel = new System.Windows.Forms.Panel();
            this.LogoutButton = new System.Windows.Forms.Button();
            this.ShutdownButton = new System.Windows.Forms.Button();
            this.ExitSetupButton = new System.Windows.Forms.Button();
            this.ActivatePanel = new System.Windows.Forms.Panel();
            this.LinkKeyCode = new System.Windows.Forms.LinkLabel();
            this.GrantAccessTitle = new System.Windows.Forms.Label();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.CompanyLoginLabel = new System.Windows.Forms.Label();
            this.CompanyLoginTextBox = new System.Windows.Forms.TextBox();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.GrandAccessButton = new System.Windows.Forms.Button();
            this.CancelGrantAccessButton = new System.Windows.Forms.Button();
            this.SetupPasswordPanel = new System.Windows.Forms.Panel();
            this.SetupPasswordTitleLabel = new System.Windows.Forms.Label();
            this.SetupPasswordLabel = new System.Windows.Forms.Label();
            this.SetupPasswordTextBox = new System.Windows.Forms.TextBox();
            this.SetupPasswordSetupButton = new System.Windows.Forms.Button();
            this.SetupPasswordCancelGrantAccessButton = new System.Windows.Forms.Button();
            this.WebView2 = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.MenuStrip.SuspendLayout();
            this.OperatingModeGroupBox.SuspendLayout();
            this.ProgramAccessGroupBox.SuspendLayout();
            this.ExitPanel.SuspendLayout();
            this.ActivatePanel.SuspendLayout();
            this.SetupPasswordPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WebView2)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuStrip
            // 
            this.MenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileStripMenuItem,
            this.PrintStripMenuItem});
            this.MenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new System.Drawing.Size(865, 28);
            this.MenuStrip.TabIndex = 4;
            this.MenuStrip.Text = "MenuStrip";
            // 
            // FileStripMenuItem
            // 
            this.FileStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SetupToolStripMenuItem,
            this.AboutToolStripMenuItem,
            this.StartupLogToolStripMenuItem,
            this.ExitToolStripMenuItem});
            this.FileStripMenuItem.Name = "FileStripMenuItem";
            this.FileStripMenuItem.Size = new System.Drawing.Size(46, 24);
            this.FileStripMenuItem.Text = "File";
            // 
            // SetupToolStripMenuItem
            // 
            this.SetupToolStripMenuItem.Name = "SetupToolStripMenuItem";
            this.SetupToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.SetupToolStripMenuItem.ShowShortcutKeys = false;
            this.SetupToolStripMenuItem.Size = new System.Drawing.Size(169, 26);
            this.SetupToolStripMenuItem.Text = "Setup";
            this.SetupToolStripMenuItem.Click += new System.EventHandler(this.SetupToolStripMenuItem_Click);
            // 
            // AboutToolStripMenuItem
            // 
            this.AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
            this.AboutToolStripMenuItem.Size = new System.Drawing.Size(169, 26);
            this.AboutToolStripMenuItem.Text = "About";
            this.AboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // StartupLogToolStripMenuItem
            // 
            this.StartupLogToolStripMenuItem.Name = "StartupLogToolStripMenuItem";
            this.StartupLogToolStripMenuItem.Size = new System.Drawing.Size(169, 26);
            this.StartupLogToolStripMenuItem.Text = "Startup Log";
            this.StartupLogToolStripMenuItem.Visible = false;
            this.StartupLogToolStripMenuItem.Click += new System.EventHandler(this.StartupLogToolStripMenuItem_Click);
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(169, 26);
            this.ExitToolStripMenuItem.Text = "Exit";
            this.ExitToolStripMenuItem.Click += new System.EventHandler(this.ExitApplication);
            // 
            // PrintStripMenuItem
            // 
            this.PrintStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PrintDialogToolStripMenuItem});
            this.PrintStripMenuItem.Name = "PrintStripMenuItem";
            this.PrintStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.PrintStripMenuItem.Text = "Print";
            // 
            // PrintDialogToolStripMenuItem
            // 
            this.PrintDialogToolStripMenuItem.Name = "PrintDialogToolStripMenuItem";
            this.PrintDialogToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.PrintDialogToolStripMenuItem.Size = new System.Drawing.Size(172, 26);
            this.PrintDialogToolStripMenuItem.Text = "Print";
            this.PrintDialogToolStripMenuItem.Click += new System.EventHandler(this.PrintDialogToolStripMenuItem_Click);
            // 
            // Timer
            // 
            this.Timer.Interval = 1000;
            this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // OperatingModeGroupBox
            // 
            this.OperatingModeGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(216)))), ((int)(((byte)(220)))));
            this.OperatingModeGroupBox.Controls.Add(this.RebootButton);
            this.OperatingModeGroupBox.Controls.Add(this.SetModeButton);
            this.OperatingModeGroupBox.Controls.Add(this.DedicatedComputerRadioButton);
            this.OperatingModeGroupBox.Controls.Add(this.ApplicationRadioButton);
            this.OperatingModeGroupBox.Location = new System.Drawing.Point(63, 44);
            this.OperatingModeGroupBox.Margin = new System.Windows.Forms.Padding(4);
            this.OperatingModeGroupBox.Name = "OperatingModeGroupBox";
            this.OperatingModeGroupBox.Padding = new System.Windows.Forms.Padding(4);
            this.OperatingModeGroupBox.Size = new System.Drawing.Size(367, 111);
            this.OperatingModeGroupBox.TabIndex = 5;
            this.OperatingModeGroupBox.TabStop = false;
            this.OperatingModeGroupBox.Text = "Operating Mode:";
            this.OperatingModeGroupBox.Visible = false;
            // 
            // RebootButton
            // 
            this.RebootButton.Location = new System.Drawing.Point(196, 62);
            this.RebootButton.Margin = new System.Windows.Forms.Padding(4);
            this.RebootButton.Name = "RebootButton";
            this.RebootButton.Size = new System.Drawing.Size(100, 28);
            this.RebootButton.TabIndex = 10;
            this.RebootButton.Text = "Reboot";
            this.RebootButton.UseVisualStyleBackColor = true;
            this.RebootButton.Visible = false;
            this.RebootButton.Click += new System.EventHandler(this.RebootButton_Click);
            // 
            // SetModeButton
            // 
            this.SetModeButton.Location = new System.Drawing.Point(71, 62);
            this.SetModeButton.Margin = new System.Windows.Forms.Padding(4);
            this.SetModeButton.Name = "SetModeButton";
            this.SetModeButton.Size = new System.Drawing.Size(100, 28);
            this.SetModeButton.TabIndex = 9;
            this.SetModeButton.Text = "Set Mode";
            this.SetModeButton.UseVisualStyleBackColor = true;
            this.SetModeButton.Click += new System.EventHandler(this.SetModeButton_Click);
            // 
            // DedicatedComputerRadioButton
            // 
            this.DedicatedComputerRadioButton.AutoSize = true;
            this.DedicatedComputerRadioButton.Location = new System.Drawing.Point(189, 25);
            this.DedicatedComputerRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.DedicatedComputerRadioButton.Name = "DedicatedComputerRadioButton";
            this.DedicatedComputerRadioButton.Size = new System.Drawing.Size(152, 20);
            this.DedicatedComputerRadioButton.TabIndex = 1;
            this.DedicatedComputerRadioButton.TabStop = true;
            this.DedicatedComputerRadioButton.Text = "Dedicated Computer";
            this.DedicatedComputerRadioButton.UseVisualStyleBackColor = true;
            this.DedicatedComputerRadioButton.CheckedChanged += new System.EventHandler(this.ApplicationRadioButton_CheckedChanged);
            // 
            // ApplicationRadioButton
            // 
            this.ApplicationRadioButton.AutoSize = true;
            this.ApplicationRadioButton.Location = new System.Drawing.Point(51, 25);
            this.ApplicationRadioButton.Margin = new System.Windows.Forms.Padding(4);
            this.ApplicationRadioButton.Name = "ApplicationRadioButton";
            this.ApplicationRadioButton.Size = new System.Drawing.Size(95, 20);
            this.ApplicationRadioButton.TabIndex = 0;
            this.ApplicationRadioButton.TabStop = true;
            this.ApplicationRadioButton.Text = "Application";
            this.ApplicationRadioButton.UseVisualStyleBackColor = true;
            this.ApplicationRadioButton.CheckedChanged += new System.EventHandler(this.ApplicationRadioButton_CheckedChanged);
            // 
            // ProgramAccessGroupBox
            // 
            this.ProgramAccessGroupBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(216)))), ((int)(((byte)(220)))));
            this.ProgramAccessGroupBox.Controls.Add(this.RemoveButton);
            this.ProgramAccessGroupBox.Location = new System.Drawing.Point(63, 181);
            this.ProgramAccessGroupBox.Margin = new System.Windows.Forms.Padding(4);
            this.ProgramAccessGroupBox.Name = "ProgramAccessGroupBox";
            this.ProgramAccessGroupBox.Padding = new System.Windows.Forms.Padding(4);
            this.ProgramAccessGroupBox.Size = new System.Drawing.Size(367, 49);
            this.ProgramAccessGroupBox.TabIndex = 6;
            this.ProgramAccessGroupBox.TabStop = false;
            this.ProgramAccessGroupBox.Text = "\n          Program Access:";
            this.ProgramAccessGroupBox.Visible = false;
            // 
            // RemoveButton
            // 
            this.RemoveButton.Location = new System.Drawing.Point(179, 10);
            this.RemoveButton.Margin = new System.Windows.Forms.Padding(4);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(117, 28);
            this.RemoveButton.TabIndex = 6;
            this.RemoveButton.Text = "Remove";
            this.RemoveButton.UseVisualStyleBackColor = true;
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // ExitPanel
            // 
            this.ExitPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(216)))), ((int)(((byte)(220)))));
            this.ExitPanel.Controls.Add(this.LogoutButton);
            this.ExitPanel.Controls.Add(this.ShutdownButton);
            this.ExitPanel.Controls.Add(this.ExitSetupButton);
            this.ExitPanel.Location = new System.Drawing.Point(63, 247);
            this.ExitPanel.Margin = new System.Windows.Forms.Padding(4);
            this.ExitPanel.Name = "ExitPanel";
            this.ExitPanel.Size = new System.Drawing.Size(367, 75);
            this.ExitPanel.TabIndex = 0;
            this.ExitPanel.Visible = false;
            // 
            // LogoutButton
            // 
            this.LogoutButton.Location = new System.Drawing.Point(24, 25);
            this.LogoutButton.Margin = new System.Windows.Forms.Padding(4);
            this.LogoutButton.Name = "LogoutButton";
            this.LogoutButton.Size = new System.Drawing.Size(100, 28);
            this.LogoutButton.TabIndex = 7;
            this.LogoutButton.Text = "Logout";
            this.LogoutButton.UseVisualStyleBackColor = true;
            this.LogoutButton.Click += new System.EventHandler(this.LogoutButton_Click);
            // 
            // ShutdownButton
            // 
            this.ShutdownButton.Location = new System.Drawing.Point(132, 25);
            this.ShutdownButton.Margin = new System.Windows.Forms.Padding(4);
            this.ShutdownButton.Name = "ShutdownButton";
            this.ShutdownButton.Size = new System.Drawing.Size(100, 28);
            this.ShutdownButton.TabIndex = 8;
            this.ShutdownButton.Text = "Shutdown";
            this.ShutdownButton.UseVisualStyleBackColor = true;
            this.ShutdownButton.Click += new System.EventHandler(this.ShutdownButton_Click);
            // 
            // ExitSetupButton
            // 
            this.ExitSetupButton.Location = new System.Drawing.Point(240, 25);
            this.ExitSetupButton.Margin = new System.Windows.Forms.Padding(4);
            this.ExitSetupButton.Name = "ExitSetupButton";
            this.ExitSetupButton.Size = new System.Drawing.Size(100, 28);
            this.ExitSetupButton.TabIndex = 9;
            this.ExitSetupButton.Text = "Exit Setup";
            this.ExitSetupButton.UseVisualStyleBackColor = true;
            this.ExitSetupButton.Click += new System.EventHandler(this.ExitSetupButton_Click);
            // 
            // ActivatePanel
            // 
            this.ActivatePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(216)))), ((int)(((byte)(220)))));
            this.ActivatePanel.Controls.Add(this.LinkKeyCode);
            this.ActivatePanel.Controls.Add(this.GrantAccessTitle);
            this.ActivatePanel.Controls.Add(this.PasswordLabel);
            this.ActivatePanel.Controls.Add(this.CompanyLoginLabel);
            this.ActivatePanel.Controls.Add(this.CompanyLoginTextBox);
            this.ActivatePanel.Controls.Add(this.PasswordTextBox);
            this.ActivatePanel.Controls.Add(this.GrandAccessButton);
            this.ActivatePanel.Controls.Add(this.CancelGrantAccessButton);
            this.ActivatePanel.Location = new System.Drawing.Point(457, 43);
            this.ActivatePanel.Margin = new System.Windows.Forms.Padding(4);
            this.ActivatePanel.Name = "ActivatePanel";
            this.ActivatePanel.Size = new System.Drawing.Size(400, 295);
            this.ActivatePanel.TabIndex = 9;
            this.ActivatePanel.Visible = false;
            // 
            // LinkKeyCode
            // 
            this.LinkKeyCode.AutoSize = true;
            this.LinkKeyCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.LinkKeyCode.Location = new System.Drawing.Point(124, 204);
            this.LinkKeyCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.LinkKeyCode.Name = "LinkKeyCode";
            this.LinkKeyCode.Size = new System.Drawing.Size(132, 18);
            this.LinkKeyCode.TabIndex = 15;
            this.LinkKeyCode.TabStop = true;
            this.LinkKeyCode.Text = "Need a Key Code?";
            this.LinkKeyCode.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkKeyCode_LinkClicked);
            // 
            // GrantAccessTitle
            // 
            this.GrantAccessTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.GrantAccessTitle.Location = new System.Drawing.Point(20, 9);
            this.GrantAccessTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.GrantAccessTitle.Name = "GrantAccessTitle";
            this.GrantAccessTitle.Size = new System.Drawing.Size(360, 66);
            this.GrantAccessTitle.TabIndex = 14;
            this.GrantAccessTitle.Text = "This computer needs a key code to use the Vault.";
            this.GrantAccessTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.PasswordLabel.Location = new System.Drawing.Point(67, 134);
            this.PasswordLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(267, 20);
            this.PasswordLabel.TabIndex = 13;
            this.PasswordLabel.Text = "Key Code";
            this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // CompanyLoginLabel
            // 
            this.CompanyLoginLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.CompanyLoginLabel.Location = new System.Drawing.Point(67, 78);
            this.CompanyLoginLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.CompanyLoginLabel.Name = "CompanyLoginLabel";
            this.CompanyLoginLabel.Size = new System.Drawing.Size(267, 20);
            this.CompanyLoginLabel.TabIndex = 12;
            this.CompanyLoginLabel.Text = "Company Login";
            this.CompanyLoginLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // CompanyLoginTextBox
            // 
            this.CompanyLoginTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.CompanyLoginTextBox.Location = new System.Drawing.Point(67, 101);
            this.CompanyLoginTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.CompanyLoginTextBox.Name = "CompanyLoginTextBox";
            this.CompanyLoginTextBox.Size = new System.Drawing.Size(265, 26);
            this.CompanyLoginTextBox.TabIndex = 1;
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.PasswordTextBox.Location = new System.Drawing.Point(67, 156);
            this.PasswordTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.PasswordChar = '*';
            this.PasswordTextBox.Size = new System.Drawing.Size(265, 26);
            this.PasswordTextBox.TabIndex = 2;
            // 
            // GrandAccessButton
            // 
            this.GrandAccessButton.AutoSize = true;
            this.GrandAccessButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.GrandAccessButton.Location = new System.Drawing.Point(53, 247);
            this.GrandAccessButton.Margin = new System.Windows.Forms.Padding(4);
            this.GrandAccessButton.Name = "GrandAccessButton";
            this.GrandAccessButton.Size = new System.Drawing.Size(163, 37);
            this.GrandAccessButton.TabIndex = 3;
            this.GrandAccessButton.Text = "Grant Access";
            this.GrandAccessButton.UseVisualStyleBackColor = true;
            this.GrandAccessButton.Click += new System.EventHandler(this.GrantAccessButton_Click);
            // 
            // CancelGrantAccessButton
            // 
            this.CancelGrantAccessButton.AutoSize = true;
            this.CancelGrantAccessButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.CancelGrantAccessButton.Location = new System.Drawing.Point(213, 247);
            this.CancelGrantAccessButton.Margin = new System.Windows.Forms.Padding(4);
            this.CancelGrantAccessButton.Name = "CancelGrantAccessButton";
            this.CancelGrantAccessButton.Size = new System.Drawing.Size(133, 37);
            this.CancelGrantAccessButton.TabIndex = 4;
            this.CancelGrantAccessButton.Text = "Cancel";
            this.CancelGrantAccessButton.UseVisualStyleBackColor = true;
            this.CancelGrantAccessButton.Click += new System.EventHandler(this.ExitApplication);
            // 
            // SetupPasswordPanel
            // 
            this.SetupPasswordPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(216)))), ((int)(((byte)(220)))));
            this.SetupPasswordPanel.Controls.Add(this.SetupPasswordTitleLabel);
            this.SetupPasswordPanel.Controls.Add(this.SetupPasswordLabel);
            this.SetupPasswordPanel.Controls.Add(this.SetupPasswordTextBox);
            this.SetupPasswordPanel.Controls.Add(this.SetupPasswordSetupButton);
            this.SetupPasswordPanel.Controls.Add(this.SetupPasswordCancelGrantAccessButton);
            this.SetupPasswordPanel.Location = new System.Drawing.Point(457, 362);
            this.SetupPasswordPanel.Margin = new System.Windows.Forms.Padding(4);
            this.SetupPasswordPanel.Name = "SetupPasswordPanel";
            this.SetupPasswordPanel.Size = new System.Drawing.Size(400, 222);
            this.SetupPasswordPanel.TabIndex = 10;
            this.SetupPasswordPanel.Visible = false;
            // 
            // SetupPasswordTitleLabel
            // 
            this.SetupPasswordTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F);
            this.SetupPasswordTitleLabel.Location = new System.Drawing.Point(13, 9);
            this.SetupPasswordTitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SetupPasswordTitleLabel.Name = "SetupPasswordTitleLabel";
            this.SetupPasswordTitleLabel.Size = new System.Drawing.Size(375, 65);
            this.SetupPasswordTitleLabel.TabIndex = 14;
            this.SetupPasswordTitleLabel.Text = "Deauthorization code needed to access Vault setup";
            this.SetupPasswordTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SetupPasswordLabel
            // 
            this.SetupPasswordLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.SetupPasswordLabel.Location = new System.Drawing.Point(67, 91);
            this.SetupPasswordLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.SetupPasswordLabel.Name = "SetupPasswordLabel";
            this.SetupPasswordLabel.Size = new System.Drawing.Size(267, 20);
            this.SetupPasswordLabel.TabIndex = 13;
            this.SetupPasswordLabel.Text = "Deauthorization Code";
            this.SetupPasswordLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SetupPasswordTextBox
            // 
            this.SetupPasswordTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.SetupPasswordTextBox.Location = new System.Drawing.Point(67, 112);
            this.SetupPasswordTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.SetupPasswordTextBox.Name = "SetupPasswordTextBox";
            this.SetupPasswordTextBox.PasswordChar = '*';
            this.SetupPasswordTextBox.Size = new System.Drawing.Size(265, 26);
            this.SetupPasswordTextBox.TabIndex = 2;
            // 
            // SetupPasswordSetupButton
            // 
            this.SetupPasswordSetupButton.AutoSize = true;
            this.SetupPasswordSetupButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.SetupPasswordSetupButton.Location = new System.Drawing.Point(88, 158);
            this.SetupPasswordSetupButton.Margin = new System.Windows.Forms.Padding(4);
            this.SetupPasswordSetupButton.Name = "SetupPasswordSetupButton";
            this.SetupPasswordSetupButton.Size = new System.Drawing.Size(100, 37);
            this.SetupPasswordSetupButton.TabIndex = 3;
            this.SetupPasswordSetupButton.Text = "Setup";
            this.SetupPasswordSetupButton.UseVisualStyleBackColor = true;
            this.SetupPasswordSetupButton.Click += new System.EventHandler(this.SetupPasswordSetupButton_Click);
            // 
            // SetupPasswordCancelGrantAccessButton
            // 
            this.SetupPasswordCancelGrantAccessButton.AutoSize = true;
            this.SetupPasswordCancelGrantAccessButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.SetupPasswordCancelGrantAccessButton.Location = new System.Drawing.Point(212, 158);
            this.SetupPasswordCancelGrantAccessButton.Margin = new System.Windows.Forms.Padding(4);
            this.SetupPasswordCancelGrantAccessButton.Name = "SetupPasswordCancelGrantAccessButton";
            this.SetupPasswordCancelGrantAccessButton.Size = new System.Drawing.Size(100, 37);
            this.SetupPasswordCancelGrantAccessButton.TabIndex = 4;
            this.SetupPasswordCancelGrantAccessButton.Text = "Exit";
            this.SetupPasswordCancelGrantAccessButton.UseVisualStyleBackColor = true;
            this.SetupPasswordCancelGrantAccessButton.Click += new System.EventHandler(this.SetupPasswordCancelGrantAccessButton_Click);
            // 
            // WebView2
            // 
            this.WebView2.AllowExternalDrop = true;
            this.WebView2.CreationProperties = null;
            this.WebView2.DefaultBackgroundColor = System.Drawing.Color.White;
            this.WebView2.Location = new System.Drawing.Point(0, 31);
            this.WebView2.Margin = new System.Windows.Forms.Padding(4);
            this.WebView2.MinimumSize = new System.Drawing.Size(27, 25);
            this.WebView2.Name = "WebView2";
            this.WebView2.Size = new System.Drawing.Size(827, 438);
            this.WebView2.TabIndex = 0;
            this.WebView2.ZoomFactor = 1D;
            this.WebView2.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.WebView2_PreviewKeyDown);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(216)))), ((int)(((byte)(220)))));
            this.ClientSize = new System.Drawing.Size(865, 592);
            this.Controls.Add(this.ExitPanel);
            this.Controls.Add(this.OperatingModeGroupBox);
            this.Controls.Add(this.SetupPasswordPanel);
            this.Controls.Add(this.MenuStrip);
            this.Controls.Add(this.ActivatePanel);
            this.Controls.Add(this.ProgramAccessGroupBox);
            this.Controls.Add(this.WebView2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "Main";
            this.Text = "My Time Clock Portal";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.Load += new System.EventHandler(this.Main_Load);
            this.SizeChanged += new System.EventHandler(this.Main_SizeChanged);
            this.MenuStrip.ResumeLayout(false);
            this.MenuStrip.PerformLayout();
            this.OperatingModeGroupBox.ResumeLayout(false);
            this.OperatingModeGroupBox.PerformLayout();
            this.ProgramAccessGroupBox.ResumeLayout(false);
            this.ExitPanel.ResumeLayout(false);
            this.ActivatePanel.ResumeLayout(false);
            this.ActivatePanel.PerformLayout();
            this.SetupPasswordPanel.ResumeLayout(false);
            this.SetupPasswordPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WebView2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem FileStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExitToolStripMenuItem;
        private System.Windows.Forms.Timer Timer;
        private System.Windows.Forms.GroupBox OperatingModeGroupBox;
        private System.Windows.Forms.GroupBox ProgramAccessGroupBox;
        private System.Windows.Forms.Panel ExitPanel;
        private System.Windows.Forms.RadioButton ApplicationRadioButton;
        private System.Windows.Forms.Button LogoutButton;
        private System.Windows.Forms.Button ShutdownButton;
        private System.Windows.Forms.Button ExitSetupButton;
        private System.Windows.Forms.RadioButton DedicatedComputerRadioButton;
        private System.Windows.Forms.Button SetModeButton;
        private System.Windows.Forms.Button RemoveButton;
        private System.Windows.Forms.Panel ActivatePanel;
        private System.Windows.Forms.Button GrandAccessButton;
        private System.Windows.Forms.Button CancelGrantAccessButton;        
        private System.Windows.Forms.Label CompanyLoginLabel;
        private System.Windows.Forms.TextBox CompanyLoginTextBox;
        private System.Windows.Forms.TextBox PasswordTextBox;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.Button RebootButton;
        private System.Windows.Forms.Panel SetupPasswordPanel;
        private System.Windows.Forms.Label SetupPasswordLabel;
        private System.Windows.Forms.TextBox SetupPasswordTextBox;
        private System.Windows.Forms.Button SetupPasswordSetupButton;
        private System.Windows.Forms.Button SetupPasswordCancelGrantAccessButton;

        private WebView2 WebView2;
        private System.Windows.Forms.Label GrantAccessTitle;
        private System.Windows.Forms.ToolStripMenuItem AboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem StartupLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PrintStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PrintDialogToolStripMenuItem;
        private System.Windows.Forms.Label SetupPasswordTitleLabel;
        private System.Windows.Forms.LinkLabel LinkKeyCode;
    }
}
