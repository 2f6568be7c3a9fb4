/*
 * Shows the weather cached for one chosen location in three stacked panels (current conditions,
 * extended forecast and warnings), and the menu shows one panel at a time. The constructor builds
 * the shared Weather object from the program's directory. Load reads the configuration and, when
 * the cache is empty, asks for a location with FrmLocations; LoadData then fills all three panels
 * from the selected cache item and starts the one-minute timer. Each tick either fetches new
 * forecast data or, on minutes divisible by ten, refreshes warnings only. Closing stops the timer
 * and saves the configuration.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using gov.weather;

namespace net.ralvarix.StirlingWeather.WM6
{
	public class FrmMain : System.Windows.Forms.Form
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Methods

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			// Child components are disposed only on explicit disposal, not when called from a
			// finalizer.
			if( disposing )
				if(components != null)
					components.Dispose();

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemUpdate = new System.Windows.Forms.MenuItem();
			this.menuItemApplication = new System.Windows.Forms.MenuItem();
			this.menuItemChooseLocation = new System.Windows.Forms.MenuItem();
			this.menuItemClearCache = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemCurrent = new System.Windows.Forms.MenuItem();
			this.menuItemExtended = new System.Windows.Forms.MenuItem();
			this.menuItemWarnings = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.panelCurrent = new System.Windows.Forms.Panel();
			this.labelLastUpdated = new System.Windows.Forms.Label();
			this.labelVisibility = new System.Windows.Forms.Label();
			this.labelPressure = new System.Windows.Forms.Label();
			this.labelDewPoint = new System.Windows.Forms.Label();
			this.labelHumidity = new System.Windows.Forms.Label();
			this.labelWind = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelWindChillTemp = new System.Windows.Forms.Label();
			this.labelWindChill = new System.Windows.Forms.Label();
			this.labelCurrentTemp = new System.Windows.Forms.Label();
			this.labelCurrently = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
			this.labelConditions = new System.Windows.Forms.Label();
			this.labelLocation = new System.Windows.Forms.Label();
			this.panelExtended = new System.Windows.Forms.Panel();
			this.timerUpdate = new System.Windows.Forms.Timer();
			this.panelWarnings = new System.Windows.Forms.Panel();
			this.panelWarningLinks = new System.Windows.Forms.Panel();
			this.labelWarningsLastModified = new System.Windows.Forms.Label();
			this.panelCurrent.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panelWarnings.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemUpdate);
			this.mainMenu1.MenuItems.Add(this.menuItemApplication);
			// 
			// menuItemUpdate
			// 
			this.menuItemUpdate.Text = "Update";
			this.menuItemUpdate.Click += new System.EventHandler(this.menuItemUpdate_Click);
			// 
			// menuItemApplication
			// 
			this.menuItemApplication.MenuItems.Add(this.menuItemChooseLocation);
			this.menuItemApplication.MenuItems.Add(this.menuItemClearCache);
			this.menuItemApplication.MenuItems.Add(this.menuItem1);
			this.menuItemApplication.MenuItems.Add(this.menuItemCurrent);
			this.menuItemApplication.MenuItems.Add(this.menuItemExtended);
			this.menuItemApplication.MenuItems.Add(this.menuItemWarnings);
			this.menuItemApplication.MenuItems.Add(this.menuItem6);
			this.menuItemApplication.MenuItems.Add(this.menuItemAbout);
			this.menuItemApplication.MenuItems.Add(this.menuItem2);
			this.menuItemApplication.MenuItems.Add(this.menuItemExit);
			this.menuItemApplication.Text = "Application";
			// 
			// menuItemChooseLocation
			// 
			this.menuItemChooseLocation.Text = "Choose Location";
			this.menuItemChooseLocation.Click += new System.EventHandler(this.menuItemChooseLocation_Click);
			// 
			// menuItemClearCache
			// 
			this.menuItemClearCache.Text = "Clear Cache";
			this.menuItemClearCache.Click += new System.EventHandler(this.menuItemClearCache_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
			// 
			// menuItemCurrent
			// 
			this.menuItemCurrent.Text = "Current";
			this.menuItemCurrent.Click += new System.EventHandler(this.menuItemCurrent_Click);
			// 
			// menuItemExtended
			// 
			this.menuItemExtended.Text = "Extended";
			this.menuItemExtended.Click += new System.EventHandler(this.menuItemExtended_Click);
			// 
			// menuItemWarnings
			// 
			this.menuItemWarnings.Text = "&Warnings";
			this.menuItemWarnings.Click += new System.EventHandler(this.menuItemWarnings_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "-";
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Text = "About";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "-";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Text = "Exit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// panelCurrent
			// 
			this.panelCurrent.AutoScroll = true;
			this.panelCurrent.Controls.Add(this.labelLastUpdated);
			this.panelCurrent.Controls.Add(this.labelVisibility);
			this.panelCurrent.Controls.Add(this.labelPressure);
			this.panelCurrent.Controls.Add(this.labelDewPoint);
			this.panelCurrent.Controls.Add(this.labelHumidity);
			this.panelCurrent.Controls.Add(this.labelWind);
			this.panelCurrent.Controls.Add(this.panel1);
			this.panelCurrent.Controls.Add(this.labelLocation);
			this.panelCurrent.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelCurrent.Location = new System.Drawing.Point(0, 0);
			this.panelCurrent.Name = "panelCurrent";
			this.panelCurrent.Size = new System.Drawing.Size(169, 270);
			// 
			// labelLastUpdated
			// 
			this.labelLastUpdated.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelLastUpdated.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.labelLastUpdated.Location = new System.Drawing.Point(0, 242);
			this.labelLastUpdated.Name = "labelLastUpdated";
			this.labelLastUpdated.Size = new System.Drawing.Size(169, 22);
			// 
			// labelVisibility
			// 
			this.labelVisibility.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelVisibility.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.labelVisibility.Location = new System.Drawing.Point(0, 220);
			this.labelVisibility.Name = "labelVisibility";
			this.labelVisibility.Size = new System.Drawing.Size(169, 22);
			// 
			// labelPressure
			// 
			this.labelPressure.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelPressure.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.labelPressure.Location = new System.Drawing.Point(0, 198);
			this.labelPressure.Name = "labelPressure";
			this.labelPressure.Size = new System.Drawing.Size(169, 22);
			// 
			// labelDewPoint
			// 
			this.labelDewPoint.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelDewPoint.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.labelDewPoint.Location = new System.Drawing.Point(0, 176);
			this.labelDewPoint.Name = "labelDewPoint";
			this.labelDewPoint.Size = new System.Drawing.Size(169, 22);
			// 
			// labelHumidity
			// 
			this.labelHumidity.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelHumidity.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.labelHumidity.Location = new System.Drawing.Point(0, 154);
			this.labelHumidity.Name = "labelHumidity";
			this.labelHumidity.Size = new System.Drawing.Size(169, 22);
			// 
			// labelWind
			// 
			this.labelWind.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelWind.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.labelWind.Location = new System.Drawing.Point(0, 132);
			this.labelWind.Name = "labelWind";
			this.labelWind.Size = new System.Drawing.Size(169, 22);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.labelWindChillTemp);
			this.panel1.Controls.Add(this.labelWindChill);
			this.panel1.Controls.Add(this.labelCurrentTemp);
			this.panel1.Controls.Add(this.labelCurrently);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.labelConditions);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 22);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(169, 110);
			// 
			// labelWindChillTemp
			// 
			this.labelWindChillTemp.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelWindChillTemp.Location = new System.Drawing.Point(0, 66);
			this.labelWindChillTemp.Name = "labelWindChillTemp";
			this.labelWindChillTemp.Size = new System.Drawing.Size(104, 22);
			this.labelWindChillTemp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelWindChill
			// 
			this.labelWindChill.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelWindChill.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
			this.labelWindChill.Location = new System.Drawing.Point(0, 44);
			this.labelWindChill.Name = "labelWindChill";
			this.labelWindChill.Size = new System.Drawing.Size(104, 22);
			this.labelWindChill.Text = "Wind Chill:";
			// 
			// labelCurrentTemp
			// 
			this.labelCurrentTemp.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelCurrentTemp.Location = new System.Drawing.Point(0, 22);
			this.labelCurrentTemp.Name = "labelCurrentTemp";
			this.labelCurrentTemp.Size = new System.Drawing.Size(104, 22);
			this.labelCurrentTemp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelCurrently
			// 
			this.labelCurrently.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelCurrently.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
			this.labelCurrently.Location = new System.Drawing.Point(0, 0);
			this.labelCurrently.Name = "labelCurrently";
			this.labelCurrently.Size = new System.Drawing.Size(104, 22);
			this.labelCurrently.Text = "Currently:";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.pictureBoxIcon);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(104, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(65, 88);
			// 
			// pictureBoxIcon
			// 
			this.pictureBoxIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBoxIcon.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxIcon.Name = "pictureBoxIcon";
			this.pictureBoxIcon.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			// 
			// labelConditions
			// 
			this.labelConditions.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelConditions.Location = new System.Drawing.Point(0, 88);
			this.labelConditions.Name = "labelConditions";
			this.labelConditions.Size = new System.Drawing.Size(169, 22);
			this.labelConditions.Text = "Conditions";
			this.labelConditions.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelLocation
			// 
			this.labelLocation.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelLocation.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Bold);
			this.labelLocation.Location = new System.Drawing.Point(0, 0);
			this.labelLocation.Name = "labelLocation";
			this.labelLocation.Size = new System.Drawing.Size(169, 22);
			// 
			// panelExtended
			// 
			this.panelExtended.AutoScroll = true;
			this.panelExtended.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelExtended.Location = new System.Drawing.Point(0, 270);
			this.panelExtended.Name = "panelExtended";
			this.panelExtended.Size = new System.Drawing.Size(169, 180);
			this.panelExtended.Visible = false;
			// 
			// timerUpdate
			// 
			this.timerUpdate.Interval = 60000;
			this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
			// 
			// panelWarnings
			// 
			this.panelWarnings.AutoScroll = true;
			this.panelWarnings.Controls.Add(this.panelWarningLinks);
			this.panelWarnings.Controls.Add(this.labelWarningsLastModified);
			this.panelWarnings.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelWarnings.Location = new System.Drawing.Point(0, 450);
			this.panelWarnings.Name = "panelWarnings";
			this.panelWarnings.Size = new System.Drawing.Size(169, 180);
			this.panelWarnings.Visible = false;
			// 
			// panelWarningLinks
			// 
			this.panelWarningLinks.AutoScroll = true;
			this.panelWarningLinks.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelWarningLinks.Location = new System.Drawing.Point(0, 15);
			this.panelWarningLinks.Name = "panelWarningLinks";
			this.panelWarningLinks.Size = new System.Drawing.Size(169, 165);
			this.panelWarningLinks.GotFocus += new System.EventHandler(this.panelWarningLinks_GotFocus);
			// 
			// labelWarningsLastModified
			// 
			this.labelWarningsLastModified.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelWarningsLastModified.Font = new System.Drawing.Font("Segoe Condensed", 8F, System.Drawing.FontStyle.Regular);
			this.labelWarningsLastModified.Location = new System.Drawing.Point(0, 0);
			this.labelWarningsLastModified.Name = "labelWarningsLastModified";
			this.labelWarningsLastModified.Size = new System.Drawing.Size(169, 15);
			this.labelWarningsLastModified.Text = "Last Updated: ";
			// 
			// FrmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(169, 180);
			this.Controls.Add(this.panelWarnings);
			this.Controls.Add(this.panelExtended);
			this.Controls.Add(this.panelCurrent);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "FrmMain";
			this.Text = "Stirling Weather";
			this.Load += new System.EventHandler(this.FrmMain_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmMain_Closing);
			this.Resize += new System.EventHandler(this.FrmMain_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyDown);
			this.panelCurrent.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panelWarnings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		/// <summary>
		/// Holds the cache list and SelectedIndex that LoadData and the timer read, so both must be
		/// set before any panel is filled.
		/// </summary>
		private net.ralvarix.StirlingWeather.Library.Weather m_Weather;
		/// <summary>
		/// The directory of the running module, handed to Weather when it is built.
		/// </summary>
		private string m_Path;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemUpdate;
		private System.Windows.Forms.MenuItem menuItemApplication;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemChooseLocation;
		private System.Windows.Forms.MenuItem menuItemClearCache;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItemCurrent;
		private System.Windows.Forms.MenuItem menuItemExtended;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.Panel panelCurrent;
		private System.Windows.Forms.Panel panelExtended;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelCurrentTemp;
		private System.Windows.Forms.Label labelCurrently;
		private System.Windows.Forms.Label labelConditions;
		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.Label labelWindChill;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label labelWindChillTemp;
		private System.Windows.Forms.PictureBox pictureBoxIcon;
		private System.Windows.Forms.Label labelLastUpdated;
		private System.Windows.Forms.Label labelVisibility;
		private System.Windows.Forms.Label labelPressure;
		private System.Windows.Forms.Label labelDewPoint;
		private System.Windows.Forms.Label labelHumidity;
		private System.Windows.Forms.Label labelWind;
		private System.Windows.Forms.Timer timerUpdate;
		private System.Windows.Forms.Panel panelWarnings;
		private System.Windows.Forms.MenuItem menuItemWarnings;
		private System.Windows.Forms.Panel panelWarningLinks;
		private System.Windows.Forms.Label labelWarningsLastModified;

		public FrmMain()
		{
			InitializeComponent();
			// Takes the full file name of the first module, which GetDirectoryName below cuts down
			// to its folder.
			string sModulePath = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
			m_Path = System.IO.Path.GetDirectoryName(sModulePath);
			m_Weather = new net.ralvarix.StirlingWeather.Library.Weather(m_Path);
		}

		#region Load Data
		private void LoadCurrentConditions(CurrentConditions cc)
		{
			labelLocation.Text = cc.Location;
			labelCurrentTemp.Text = cc.Temperature;
			// The colour comes from the integer TempF, while the label shows the Temperature text.
			this.SetTemperatureColor(cc.TempF, labelCurrentTemp);
			labelWindChillTemp.Text = cc.WindChill;
			this.SetTemperatureColor(cc.WindChillF, labelWindChillTemp);
			labelWind.Text = "Wind: " + cc.Wind;
			labelConditions.Text = cc.Weather;
			labelHumidity.Text = "Humidity: " + cc.RelativeHumidity + "%";
			labelDewPoint.Text = "Dew Point: " + cc.DewPoint;
			labelLastUpdated.Text = "Last Updated: " + cc.ObservationTime;
			labelPressure.Text = "Pressure: " + cc.Pressure;
			labelVisibility.Text = "Visibility: " + cc.Visibility + " mi";
			// The icon image is obtained through m_Weather from the icon's name and base URL.
			pictureBoxIcon.Image = m_Weather.GetIcon(cc.IconURLName, cc.IconURLBase);
		}
		private void LoadExtendedForecast(ExtendedForecast ext)
		{
			// The old days are disposed, which frees their handles, before the panel is emptied.
			for(int i = panelExtended.Controls.Count - 1; i >= 0; i--)
				panelExtended.Controls[i].Dispose();
			panelExtended.Controls.Clear();
			// A control added later with Dock Top is placed above earlier ones, so adding the days
			// from last to first puts ext[0] on top; with three days the order of adding is 2, 1,
			// 0.
			for(int i = ext.Count - 1; i >= 0; i--)
			{
				ExtendedForecastDay day = ext[i] as ExtendedForecastDay;

				ExtendedForecastDayDisplay display = new ExtendedForecastDayDisplay(m_Weather, day);
				display.Dock = DockStyle.Top;
				panelExtended.Controls.Add(display);
			}
		}
		private void LoadWarnings(WarningList warnings)
		{
			labelWarningsLastModified.Text = "Last Updated: " + warnings.LastModified.ToLongDateString() +
											" " + warnings.LastModified.ToShortTimeString();

			for(int i = panelWarningLinks.Controls.Count - 1; i >= 0; i--)
				panelWarningLinks.Controls[i].Dispose();
			panelWarningLinks.Controls.Clear();
			// The bitmap exists only to supply a Graphics object for MeasureString.
			Font f = new Font("Segoe Condensed", 8F, FontStyle.Regular);
			Bitmap b = new Bitmap(panelWarningLinks.Width, panelWarningLinks.Height);
			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
			// Tab indexes count down from the number of warnings, so the last warning added, which
			// docks at the top, gets index 1.
			int iTabIndex = warnings.Count;
			foreach(Warning w in warnings)
			{
				SizeF size = g.MeasureString(w.Text, f);
				// Estimates wrapped lines from the one-line width: text 250 px wide in a 169 px
				// panel gives 250/169 = 1, and the remainder of 81 adds a line, making 2.
				int iLines = (int)size.Width / panelWarningLinks.Width;
				if(size.Width % panelWarningLinks.Width > 0)
					iLines++;
				LinkLabel lnk = new LinkLabel();
				lnk.Text = w.Text;
				// The link height is the single-line height times the line count.
				lnk.Height = (int)size.Height * iLines;
				lnk.Dock = DockStyle.Top;
				lnk.Font = f;
				// The Warning in Tag is how Warning_Click finds the link to open.
				lnk.Tag = w;
				lnk.Click += new EventHandler(Warning_Click);
				lnk.TabIndex = iTabIndex;
				iTabIndex--;
				panelWarningLinks.Controls.Add(lnk);
			}
			// The links keep the font; the bitmap and its Graphics are needed no more.
			g.Dispose();
			b.Dispose();
		}
		private void Warning_Click(object sender, EventArgs e)
		{
			// Senders that are not LinkLabels, and links whose Tag is not a Warning, are ignored.
			if(sender is LinkLabel)
			{
				LinkLabel lnk = sender as LinkLabel;
				Warning w = lnk.Tag as Warning;
				if(w != null)
				{
					this.LaunchIE(w.Link);
				}
			}
		}

		private void FrmMain_Load(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			m_Weather.LoadConfiguration();
			// An empty cache means no location has been chosen yet, so the location dialog is
			// shown first.
			if(m_Weather.CachedData.Count == 0)
			{
				FrmLocations frmLocations = new FrmLocations(m_Weather);
				frmLocations.ShowDialog();
				if(m_Weather.CachedData.Count == 0)
				{
					frmLocations.Dispose();
					MessageBox.Show("No locations found.  Stirling Weather will now close.");
					// Closed once Load returns: Mono fails on a main form closed inside its own Load.
					this.BeginInvoke(new MethodInvoker(this.Close));
					return;
				}
				// When the dialog returns -1, SelectedIndex keeps its loaded value.
				if(frmLocations.SelectedItem != -1)
					m_Weather.SelectedIndex = frmLocations.SelectedItem;
				frmLocations.Dispose();
			}

			// LoadData reports its own errors in a message box, so the timer is started even when
			// filling the panels failed.
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				this.LoadData();
				Cursor.Current = Cursors.Default;
				this.timerUpdate.Enabled = true;
			} catch(Exception ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message);
				this.Close();
			}
		}

		private void FrmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Any exception is swallowed, and Cancel is never set, so a failed save does not keep
			// the form open.
			try
			{
				timerUpdate.Enabled = false;
				m_Weather.SaveConfiguration();
			} catch
			{}
		}
		private void LoadData()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// An out-of-range SelectedIndex, such as -1, throws here and is shown by the catch
				// below.
				net.ralvarix.StirlingWeather.Library.WeatherCacheItem ci = m_Weather.CachedData[m_Weather.SelectedIndex] as net.ralvarix.StirlingWeather.Library.WeatherCacheItem;
				LoadCurrentConditions(ci.Current);
				LoadExtendedForecast(ci.Extended);
				LoadWarnings(ci.Warnings);
				Cursor.Current = Cursors.Default;
			} catch(Exception ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message);
			}
		}

		#endregion
		private void timerUpdate_Tick(object sender, EventArgs e)
		{
			bool bUpdated = false;
			// The timer is stopped while the tick works and restarted at its end, so the next tick
			// comes a full interval after this one finishes.
			this.timerUpdate.Enabled = false;
			// With locations cached but none selected, the first location is used.
			if(m_Weather.SelectedIndex == -1 && m_Weather.CachedData.Count > 0)
				m_Weather.SelectedIndex = 0;
			if(m_Weather.CachedData.Count > 0)
			{
				net.ralvarix.StirlingWeather.Library.WeatherCacheItem wi = (net.ralvarix.StirlingWeather.Library.WeatherCacheItem)m_Weather.CachedData[m_Weather.SelectedIndex];
				int iUpdateHour;
				try
				{
					// Parses the first two characters of SuggestedPickup; any failure, such as a
					// short or non-numeric string, gives 15.
					iUpdateHour = int.Parse(wi.Current.SuggestedPickup.Substring(0, 2));
				} catch
				{
					iUpdateHour = 15;
				}
				DateTime dt = DateTime.Now;
				// Forecast data is fetched only when the current minute equals that number; with
				// 15 this happens at 10:15, 11:15 and so on.
				if(dt.Minute.Equals(iUpdateHour))
				{
					m_Weather.GetForecastData(wi.Station.StationID, wi.ZipCode, wi.WarningZone);
					bUpdated = true;
				}
			}
			if(bUpdated)
			{
				this.LoadData();
				// LoadWarnings replaced the links, so when warnings are on screen, focus is put
				// back on the top link.
				if(this.panelWarnings.Visible)
				{
					panelWarningLinks.Focus();
					if(panelWarningLinks.Controls.Count > 0)
						panelWarningLinks.Controls[panelWarningLinks.Controls.Count - 1].Focus();
				}
			} else if(DateTime.Now.Minute % 10 == 0)
			{
				for(int i = 0; i < m_Weather.CachedData.Count; i++)
				{
					net.ralvarix.StirlingWeather.Library.WeatherCacheItem item = (net.ralvarix.StirlingWeather.Library.WeatherCacheItem)m_Weather.CachedData[i];
					m_Weather.UpdateWeatherItemWarnings(ref item);
				}
				net.ralvarix.StirlingWeather.Library.WeatherCacheItem ci = m_Weather.CachedData[m_Weather.SelectedIndex] as net.ralvarix.StirlingWeather.Library.WeatherCacheItem;
				this.LoadWarnings(ci.Warnings);
				if(this.panelWarnings.Visible)
				{
					panelWarningLinks.Focus();
					if(panelWarningLinks.Controls.Count > 0)
						panelWarningLinks.Controls[panelWarningLinks.Controls.Count - 1].Focus();
				}
			}
			this.timerUpdate.Enabled = true;
		}

		private void menuItemUpdate_Click(object sender, System.EventArgs e)
		{
			// The timer stays off during the manual update, so a tick cannot start in the middle
			// of it.
			this.timerUpdate.Enabled = false;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				m_Weather.UpdateCache(true);
				LoadData();
				Cursor.Current = Cursors.Default;
			} catch(Exception ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message);
			}
			this.timerUpdate.Enabled = true;
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuItemCurrent_Click(object sender, System.EventArgs e)
		{
			this.panelCurrent.Visible = true;
			this.panelCurrent.Focus();
			this.panelExtended.Visible = false;
			this.panelWarnings.Visible = false;
			// The current panel scrolls with the form itself, so the form's scroll position is
			// reset to the top.
			AutoScrollPosition = new Point(0, 0);
		}

		private void menuItemExtended_Click(object sender, System.EventArgs e)
		{
			this.panelCurrent.Visible = false;
			this.panelWarnings.Visible = false;
			this.panelExtended.Visible = true;
			this.panelExtended.Focus();
			AutoScrollPosition = new Point(0, 0);
			// The extended panel scrolls inside itself, because Resize makes it as tall as the
			// client area.
			panelExtended.AutoScrollPosition = new Point(0, 0);
		}

		private void menuItemWarnings_Click(object sender, System.EventArgs e)
		{
			panelCurrent.Visible = false;
			panelExtended.Visible = false;
			panelWarnings.Visible = true;
			panelWarningLinks.Focus();
			AutoScrollPosition = new Point(0, 0);
			panelWarnings.AutoScrollPosition = new Point(0, 0);
			panelWarningLinks.AutoScrollPosition = new Point(0, 0);
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			//Display the About form
			FrmAbout frm = new FrmAbout();
			frm.ShowDialog();
			frm.Dispose();
		}

		private void menuItemChooseLocation_Click(object sender, System.EventArgs e)
		{
			FrmLocations frm = new FrmLocations(m_Weather);
			// The choice is applied only on OK; OK with no selection still reloads the current
			// location.
			if(frm.ShowDialog().Equals(DialogResult.OK))
			{
				if(frm.SelectedItem != -1)
				{
					m_Weather.SelectedIndex = frm.SelectedItem;
					Cursor.Current = Cursors.WaitCursor;
					m_Weather.UpdateItem(m_Weather.SelectedIndex, false);
					Cursor.Current = Cursors.Default;
				}
				LoadData();
			}
			frm.Dispose();
		}

		private void menuItemClearCache_Click(object sender, System.EventArgs e)
		{
			// The cache is cleared whichever button is pressed; answering No closes the
			// application.
			DialogResult dr = MessageBox.Show("Clearing all cached locations...  Do you want to select a new location?", "Clear Cache", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			m_Weather.ClearCache();
			if(dr.Equals(DialogResult.Yes))
			{
				FrmLocations frmLocations = new FrmLocations(m_Weather);
				frmLocations.ShowDialog();
				if(m_Weather.CachedData.Count == 0)
				{
					frmLocations.Dispose();
					MessageBox.Show("No locations found.  Stirling Weather will now close.");
					this.Close();
					return;
				}
				// Unlike Load, a dialog result of -1 here selects the first location.
				if(frmLocations.SelectedItem != -1)
					m_Weather.SelectedIndex = frmLocations.SelectedItem;
				else
					m_Weather.SelectedIndex = 0;
				frmLocations.Dispose();

				try
				{
					Cursor.Current = Cursors.WaitCursor;
					this.LoadData();
					Cursor.Current = Cursors.Default;
				} catch(Exception ex)
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show(ex.Message);
					this.Close();
				}
			} else
			{
				this.Close();
			}
		}

		private void SetTemperatureColor(int iTemperature, Label lblTemp)
		{
			lblTemp.ForeColor = GetTemperatureColor(iTemperature);
		}
		private Color GetTemperatureColor(int iTemperature)
		{
			// int.MinValue marks a missing temperature and gives black; otherwise 32 gives blue,
			// 33 to 89 give black and 90 gives red.
			if(iTemperature.Equals(int.MinValue))
				return Color.Black;
			int iLow = 32;
			int iHigh = 90;
			if(iTemperature <= iLow)
				return Color.Blue;
			else if(iTemperature >= iHigh)
				return Color.Red;
			else
				return Color.Black;
		}
		private void LaunchIE(string sURL)
		{
			try
			{
				// Opens the link in iexplore; if the process cannot start, the URL is shown in an
				// error box.
				System.Diagnostics.Process.Start("iexplore", sURL);
			} catch
			{
				MessageBox.Show("Error loading " + sURL, "Stirling Weather Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
			}
		}

		private void FrmMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Current conditions scroll with the form and the extended forecast with its own
			// panel; while warnings are shown, sc stays null and the arrow keys do nothing here.
			ScrollableControl sc = null;
			if(panelCurrent.Visible)
				sc = this as ScrollableControl;
			else if(panelExtended.Visible)
				sc = this.panelExtended as ScrollableControl;
			switch(e.KeyCode)
			{
				case Keys.Down:
					// AutoScrollPosition reads back negative and is set with positive values,
					// hence the negation: a reading of (0,-32) sets (0,48), moving 16 pixels down.
					if(sc != null)
						sc.AutoScrollPosition = new Point(-sc.AutoScrollPosition.X, 
																-sc.AutoScrollPosition.Y + 16);
					break;
				case Keys.Up:
					if(sc != null)
						sc.AutoScrollPosition = new Point(-sc.AutoScrollPosition.X, 
							-sc.AutoScrollPosition.Y - 16);
					break;
			}
		}

		private void FrmMain_Resize(object sender, System.EventArgs e)
		{
			// Both panels take the full client height, so their content scrolls inside them.
			this.panelExtended.Height = this.ClientSize.Height;
			this.panelWarnings.Height = this.ClientSize.Height;
		}

		private void panelWarningLinks_GotFocus(object sender, System.EventArgs e)
		{
			// The last link added is the one docked at the top, so focus lands on the first
			// visible warning.
			if(panelWarningLinks.Controls.Count > 0)
				panelWarningLinks.Controls[panelWarningLinks.Controls.Count - 1].Focus();
		}
	}
}
