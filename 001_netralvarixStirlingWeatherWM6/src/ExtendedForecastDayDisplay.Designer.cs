using System.Drawing;
using gov.weather;
using net.ralvarix.StirlingWeather.Library;
namespace net.ralvarix.StirlingWeather.WM6
{
    partial class ExtendedForecastDayDisplay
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.lblWeather = new System.Windows.Forms.Label();
            this.labelDay = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.labelHigh = new System.Windows.Forms.Label();
            this.labelLow = new System.Windows.Forms.Label();
            this.labelLowTemp = new System.Windows.Forms.Label();
            this.labelHighTemp = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxIcon.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(51, 57);
            this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // lblWeather
            // 
            this.lblWeather.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblWeather.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblWeather.Location = new System.Drawing.Point(0, 75);
            this.lblWeather.Name = "lblWeather";
            this.lblWeather.Size = new System.Drawing.Size(224, 18);
            this.lblWeather.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelDay
            // 
            this.labelDay.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelDay.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.labelDay.Location = new System.Drawing.Point(0, 0);
            this.labelDay.Name = "labelDay";
            this.labelDay.Size = new System.Drawing.Size(224, 18);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.pictureBoxIcon);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(224, 57);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.labelHigh);
            this.panel3.Controls.Add(this.labelLow);
            this.panel3.Controls.Add(this.labelLowTemp);
            this.panel3.Controls.Add(this.labelHighTemp);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(51, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(173, 57);
            // 
            // labelHigh
            // 
            this.labelHigh.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelHigh.Location = new System.Drawing.Point(6, 13);
            this.labelHigh.Name = "labelHigh";
            this.labelHigh.Size = new System.Drawing.Size(51, 15);
            this.labelHigh.Text = "High:";
            // 
            // labelLow
            // 
            this.labelLow.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelLow.Location = new System.Drawing.Point(6, 28);
            this.labelLow.Name = "labelLow";
            this.labelLow.Size = new System.Drawing.Size(51, 15);
            this.labelLow.Text = "Low:";
            // 
            // labelLowTemp
            // 
            this.labelLowTemp.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelLowTemp.Location = new System.Drawing.Point(64, 28);
            this.labelLowTemp.Name = "labelLowTemp";
            this.labelLowTemp.Size = new System.Drawing.Size(100, 15);
            this.labelLowTemp.Text = "Low";
            // 
            // labelHighTemp
            // 
            this.labelHighTemp.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.labelHighTemp.Location = new System.Drawing.Point(64, 13);
            this.labelHighTemp.Name = "labelHighTemp";
            this.labelHighTemp.Size = new System.Drawing.Size(100, 15);
            this.labelHighTemp.Text = "High";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 93);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(224, 1);
            // 
            // ExtendedForecastDayDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelDay);
            this.Controls.Add(this.lblWeather);
            this.Controls.Add(this.panel2);
            this.Name = "ExtendedForecastDayDisplay";
            this.Size = new System.Drawing.Size(224, 94);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxIcon;
        private System.Windows.Forms.Label lblWeather;
        private System.Windows.Forms.Label labelDay;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelLow;
        private System.Windows.Forms.Label labelHigh;
        private System.Windows.Forms.Label labelLowTemp;
        private System.Windows.Forms.Label labelHighTemp;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
    }
}
