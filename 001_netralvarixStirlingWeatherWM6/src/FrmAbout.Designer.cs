namespace net.ralvarix.StirlingWeather.WM6
{
    partial class FrmAbout
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAbout));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemClose = new System.Windows.Forms.MenuItem();
            this.menuItemToggle = new System.Windows.Forms.MenuItem();
            this.panelAbout = new System.Windows.Forms.Panel();
            this.pictureBoxAbout = new System.Windows.Forms.PictureBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.linkLabelHome = new System.Windows.Forms.LinkLabel();
            this.panelLegal = new System.Windows.Forms.Panel();
            this.webBrowserDisclaimer = new System.Windows.Forms.WebBrowser();
            this.labelWeatherData = new System.Windows.Forms.Label();
            this.pictureBoxNWS = new System.Windows.Forms.PictureBox();
            this.linkLabelNWSHome = new System.Windows.Forms.LinkLabel();
            this.linkLabelNWS = new System.Windows.Forms.LinkLabel();
            this.panelAbout.SuspendLayout();
            this.panelLegal.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemClose);
            this.mainMenu1.MenuItems.Add(this.menuItemToggle);
            // 
            // menuItemClose
            // 
            this.menuItemClose.Text = "Done";
            this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
            // 
            // menuItemToggle
            // 
            this.menuItemToggle.Text = "Legal";
            this.menuItemToggle.Click += new System.EventHandler(this.menuItemToggle_Click);
            // 
            // panelAbout
            // 
            this.panelAbout.Controls.Add(this.pictureBoxAbout);
            this.panelAbout.Controls.Add(this.labelTitle);
            this.panelAbout.Controls.Add(this.labelVersion);
            this.panelAbout.Controls.Add(this.labelCopyright);
            this.panelAbout.Controls.Add(this.linkLabelHome);
            this.panelAbout.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAbout.Location = new System.Drawing.Point(0, 0);
            this.panelAbout.Name = "panelAbout";
            this.panelAbout.Size = new System.Drawing.Size(310, 246);
            // 
            // pictureBoxAbout
            // 
            this.pictureBoxAbout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxAbout.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxAbout.Image")));
            this.pictureBoxAbout.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxAbout.Name = "pictureBoxAbout";
            this.pictureBoxAbout.Size = new System.Drawing.Size(310, 155);
            this.pictureBoxAbout.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // labelTitle
            // 
            this.labelTitle.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelTitle.Location = new System.Drawing.Point(0, 155);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(310, 25);
            this.labelTitle.Text = "Stirling Weather";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelVersion
            // 
            this.labelVersion.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelVersion.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
            this.labelVersion.Location = new System.Drawing.Point(0, 180);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(310, 22);
            this.labelVersion.Text = "Version";
            this.labelVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelCopyright
            // 
            this.labelCopyright.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelCopyright.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
            this.labelCopyright.Location = new System.Drawing.Point(0, 202);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(310, 22);
            this.labelCopyright.Text = "Copyright";
            this.labelCopyright.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // linkLabelHome
            // 
            this.linkLabelHome.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.linkLabelHome.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
            this.linkLabelHome.Location = new System.Drawing.Point(0, 224);
            this.linkLabelHome.Name = "linkLabelHome";
            this.linkLabelHome.Size = new System.Drawing.Size(310, 22);
            this.linkLabelHome.TabIndex = 0;
            this.linkLabelHome.Text = "http://www.weather-author.example";
            this.linkLabelHome.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkLabelHome.Click += new System.EventHandler(this.linkLabelHome_Click);
            // 
            // panelLegal
            // 
            this.panelLegal.Controls.Add(this.webBrowserDisclaimer);
            this.panelLegal.Controls.Add(this.labelWeatherData);
            this.panelLegal.Controls.Add(this.pictureBoxNWS);
            this.panelLegal.Controls.Add(this.linkLabelNWSHome);
            this.panelLegal.Controls.Add(this.linkLabelNWS);
            this.panelLegal.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLegal.Location = new System.Drawing.Point(0, 246);
            this.panelLegal.Name = "panelLegal";
            this.panelLegal.Size = new System.Drawing.Size(310, 246);
            this.panelLegal.Visible = false;
            // 
            // webBrowserDisclaimer
            // 
            this.webBrowserDisclaimer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserDisclaimer.Location = new System.Drawing.Point(0, 0);
            this.webBrowserDisclaimer.Name = "webBrowserDisclaimer";
            this.webBrowserDisclaimer.Size = new System.Drawing.Size(310, 125);
            // 
            // labelWeatherData
            // 
            this.labelWeatherData.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelWeatherData.Font = new System.Drawing.Font("Segoe Condensed", 7F, System.Drawing.FontStyle.Regular);
            this.labelWeatherData.Location = new System.Drawing.Point(0, 125);
            this.labelWeatherData.Name = "labelWeatherData";
            this.labelWeatherData.Size = new System.Drawing.Size(310, 20);
            this.labelWeatherData.Text = "Weather Data Provided By:";
            this.labelWeatherData.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pictureBoxNWS
            // 
            this.pictureBoxNWS.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pictureBoxNWS.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxNWS.Image")));
            this.pictureBoxNWS.Location = new System.Drawing.Point(0, 145);
            this.pictureBoxNWS.Name = "pictureBoxNWS";
            this.pictureBoxNWS.Size = new System.Drawing.Size(310, 61);
            this.pictureBoxNWS.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // linkLabelNWSHome
            // 
            this.linkLabelNWSHome.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.linkLabelNWSHome.Font = new System.Drawing.Font("Segoe Condensed", 7F, System.Drawing.FontStyle.Regular);
            this.linkLabelNWSHome.Location = new System.Drawing.Point(0, 206);
            this.linkLabelNWSHome.Name = "linkLabelNWSHome";
            this.linkLabelNWSHome.Size = new System.Drawing.Size(310, 20);
            this.linkLabelNWSHome.TabIndex = 2;
            this.linkLabelNWSHome.Text = "National Weather Service";
            this.linkLabelNWSHome.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkLabelNWSHome.Click += new System.EventHandler(this.linkLabelNWSHome_Click);
            // 
            // linkLabelNWS
            // 
            this.linkLabelNWS.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.linkLabelNWS.Font = new System.Drawing.Font("Segoe Condensed", 7F, System.Drawing.FontStyle.Regular);
            this.linkLabelNWS.Location = new System.Drawing.Point(0, 226);
            this.linkLabelNWS.Name = "linkLabelNWS";
            this.linkLabelNWS.Size = new System.Drawing.Size(310, 20);
            this.linkLabelNWS.TabIndex = 3;
            this.linkLabelNWS.Text = "National Weather Service Disclaimer";
            this.linkLabelNWS.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkLabelNWS.Click += new System.EventHandler(this.linkLabelNWS_Click);
            // 
            // FrmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(131F, 131F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(310, 186);
            this.Controls.Add(this.panelLegal);
            this.Controls.Add(this.panelAbout);
            this.Menu = this.mainMenu1;
            this.Name = "FrmAbout";
            this.Text = "About Stirling Weather";
            this.Resize += new System.EventHandler(this.FrmAbout_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmAbout_KeyDown);
            this.panelAbout.ResumeLayout(false);
            this.panelLegal.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MenuItem menuItemClose;
        private System.Windows.Forms.MenuItem menuItemToggle;
        private System.Windows.Forms.Panel panelAbout;
        private System.Windows.Forms.Panel panelLegal;
        private System.Windows.Forms.LinkLabel linkLabelHome;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.PictureBox pictureBoxAbout;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.LinkLabel linkLabelNWS;
        private System.Windows.Forms.PictureBox pictureBoxNWS;
        private System.Windows.Forms.Label labelWeatherData;
        private System.Windows.Forms.LinkLabel linkLabelNWSHome;
        private System.Windows.Forms.WebBrowser webBrowserDisclaimer;
    }
}
