/*
 * Main window of a weather viewer: it shows current conditions, an extended forecast, radar images
 * and a list of saved locations, all drawn from one Stirling.Weather object built on the program's
 * folder. Load reads the saved configuration, fills the location and radar lists, and only then
 * starts the one-minute refresh timer and the ten-minute radar timer. Selecting a location row
 * refreshes that entry and repaints the Current and Extended tabs. m_Weather.SelectedIndex is
 * state shared by the list handlers, the timer and the Update menu, and each of them uses it
 * directly as an index into CachedData and into the list rows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Reflection;
using gov.weather;
using net.ralvarix.StirlingWeather.WM6;

using Stirling = net.ralvarix.StirlingWeather.Library;


namespace net.ralvarix.StirlingWeather
{
	public class FrmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the configuration, the cached locations (CachedData), the radar list and the
		/// shared SelectedIndex.
		/// </summary>
		private Stirling.Weather m_Weather;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemApplication;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemUpdate;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageCurrent;
		private System.Windows.Forms.TabPage tabPageExtended;
		private System.Windows.Forms.PictureBox pictureBoxIcon;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelCurrentTemp;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelWeather;
		private System.Windows.Forms.Label labelWindChill;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelLocation;
		private System.Windows.Forms.Label labelWind;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label labelLastUpdate;
		private System.Windows.Forms.Label labelVisibility;
		private System.Windows.Forms.Label labelPressure;
		private System.Windows.Forms.Label labelDewPoint;
		private System.Windows.Forms.Label labelHumidity;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.MenuItem menuItemClearCache;
		private System.Windows.Forms.TabPage tabPageLocations;
		private System.Windows.Forms.Label labelLocations;
		private System.Windows.Forms.Button buttonAddLocation;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonDeleteLocation;
		private System.Windows.Forms.ListView listViewLocations;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItemDefault;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.TabPage tabPageRadar;
		private System.Windows.Forms.Panel panelRadar;
		private System.Windows.Forms.PictureBox pictureBoxRadar;
		private System.Windows.Forms.Button buttonZoom;
		private System.Windows.Forms.ComboBox comboBoxRadar;
		private System.Windows.Forms.Label labelRegion;
		private System.Windows.Forms.Timer timerRadar;
		/// <summary>
		/// Folder of the running executable, given to the Weather constructor as its base path.
		/// </summary>
		private string m_Path;
		/// <summary>
		/// True shows the radar at its own pixel size inside the scrolling panel; false scales it
		/// to fit the panel. buttonZoom toggles it.
		/// </summary>
		private bool m_IsRadarZoomed;
		public FrmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The first module's FullyQualifiedName is the executable's full path, and its
			// directory becomes the base folder.
			string sAssemblyPath = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
			m_Path = Path.GetDirectoryName(sAssemblyPath);
			m_Weather = new Stirling.Weather(m_Path);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. The tab order is Current 0, Extended 1, Radar 2, Locations 3, and other
		/// handlers jump to the Locations tab by the hard-coded index 3, so reordering tabs must
		/// keep that in step. timer1 ticks every 60000 ms (one minute) and timerRadar every 600000
		/// ms (ten minutes).
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemApplication = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.menuItemClearCache = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemUpdate = new System.Windows.Forms.MenuItem();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageCurrent = new System.Windows.Forms.TabPage();
			this.labelLastUpdate = new System.Windows.Forms.Label();
			this.labelVisibility = new System.Windows.Forms.Label();
			this.labelPressure = new System.Windows.Forms.Label();
			this.labelDewPoint = new System.Windows.Forms.Label();
			this.labelHumidity = new System.Windows.Forms.Label();
			this.labelWind = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.labelWeather = new System.Windows.Forms.Label();
			this.labelWindChill = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.labelLocation = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labelCurrentTemp = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
			this.tabPageExtended = new System.Windows.Forms.TabPage();
			this.tabPageRadar = new System.Windows.Forms.TabPage();
			this.panelRadar = new System.Windows.Forms.Panel();
			this.pictureBoxRadar = new System.Windows.Forms.PictureBox();
			this.buttonZoom = new System.Windows.Forms.Button();
			this.comboBoxRadar = new System.Windows.Forms.ComboBox();
			this.labelRegion = new System.Windows.Forms.Label();
			this.tabPageLocations = new System.Windows.Forms.TabPage();
			this.listViewLocations = new System.Windows.Forms.ListView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonDeleteLocation = new System.Windows.Forms.Button();
			this.buttonAddLocation = new System.Windows.Forms.Button();
			this.labelLocations = new System.Windows.Forms.Label();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItemDefault = new System.Windows.Forms.MenuItem();
			this.timer1 = new System.Windows.Forms.Timer();
			this.timerRadar = new System.Windows.Forms.Timer();
			this.tabControl1.SuspendLayout();
			this.tabPageCurrent.SuspendLayout();
			this.tabPageRadar.SuspendLayout();
			this.panelRadar.SuspendLayout();
			this.tabPageLocations.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			// mainMenu1
			//
			this.mainMenu1.MenuItems.Add(this.menuItemUpdate);
			this.mainMenu1.MenuItems.Add(this.menuItemApplication);
			//
			// menuItemApplication
			//
			this.menuItemApplication.MenuItems.Add(this.menuItemAbout);
			this.menuItemApplication.MenuItems.Add(this.menuItemClearCache);
			this.menuItemApplication.MenuItems.Add(this.menuItemExit);
			this.menuItemApplication.Text = "Application";
			//
			// menuItemAbout
			//
			this.menuItemAbout.Text = "&About";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			//
			// menuItemClearCache
			//
			this.menuItemClearCache.Text = "&Clear Cache";
			this.menuItemClearCache.Click += new System.EventHandler(this.menuItemClearCache_Click);
			//
			// menuItemExit
			//
			this.menuItemExit.Text = "E&xit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			//
			// menuItemUpdate
			//
			this.menuItemUpdate.Text = "Update";
			this.menuItemUpdate.Click += new System.EventHandler(this.menuItemUpdate_Click);
			//
			// tabControl1
			//
			this.tabControl1.Controls.Add(this.tabPageCurrent);
			this.tabControl1.Controls.Add(this.tabPageExtended);
			this.tabControl1.Controls.Add(this.tabPageRadar);
			this.tabControl1.Controls.Add(this.tabPageLocations);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(240, 268);
			this.tabControl1.TabIndex = 0;
			//
			// tabPageCurrent
			//
			this.tabPageCurrent.AutoScroll = true;
			this.tabPageCurrent.Controls.Add(this.labelLastUpdate);
			this.tabPageCurrent.Controls.Add(this.labelVisibility);
			this.tabPageCurrent.Controls.Add(this.labelPressure);
			this.tabPageCurrent.Controls.Add(this.labelDewPoint);
			this.tabPageCurrent.Controls.Add(this.labelHumidity);
			this.tabPageCurrent.Controls.Add(this.labelWind);
			this.tabPageCurrent.Controls.Add(this.label8);
			this.tabPageCurrent.Controls.Add(this.label7);
			this.tabPageCurrent.Controls.Add(this.label6);
			this.tabPageCurrent.Controls.Add(this.label5);
			this.tabPageCurrent.Controls.Add(this.label4);
			this.tabPageCurrent.Controls.Add(this.labelWeather);
			this.tabPageCurrent.Controls.Add(this.labelWindChill);
			this.tabPageCurrent.Controls.Add(this.label3);
			this.tabPageCurrent.Controls.Add(this.labelLocation);
			this.tabPageCurrent.Controls.Add(this.label2);
			this.tabPageCurrent.Controls.Add(this.labelCurrentTemp);
			this.tabPageCurrent.Controls.Add(this.label1);
			this.tabPageCurrent.Controls.Add(this.pictureBoxIcon);
			this.tabPageCurrent.Location = new System.Drawing.Point(0, 0);
			this.tabPageCurrent.Name = "tabPageCurrent";
			this.tabPageCurrent.Size = new System.Drawing.Size(240, 245);
			this.tabPageCurrent.Text = "Current";
			//
			// labelLastUpdate
			//
			this.labelLastUpdate.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.labelLastUpdate.Location = new System.Drawing.Point(3, 233);
			this.labelLastUpdate.Name = "labelLastUpdate";
			this.labelLastUpdate.Size = new System.Drawing.Size(218, 12);
			//
			// labelVisibility
			//
			this.labelVisibility.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelVisibility.Location = new System.Drawing.Point(64, 216);
			this.labelVisibility.Name = "labelVisibility";
			this.labelVisibility.Size = new System.Drawing.Size(157, 16);
			//
			// labelPressure
			//
			this.labelPressure.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelPressure.Location = new System.Drawing.Point(64, 199);
			this.labelPressure.Name = "labelPressure";
			this.labelPressure.Size = new System.Drawing.Size(157, 15);
			//
			// labelDewPoint
			//
			this.labelDewPoint.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelDewPoint.Location = new System.Drawing.Point(64, 182);
			this.labelDewPoint.Name = "labelDewPoint";
			this.labelDewPoint.Size = new System.Drawing.Size(157, 17);
			//
			// labelHumidity
			//
			this.labelHumidity.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelHumidity.Location = new System.Drawing.Point(64, 165);
			this.labelHumidity.Name = "labelHumidity";
			this.labelHumidity.Size = new System.Drawing.Size(157, 17);
			//
			// labelWind
			//
			this.labelWind.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.labelWind.Location = new System.Drawing.Point(64, 131);
			this.labelWind.Name = "labelWind";
			this.labelWind.Size = new System.Drawing.Size(157, 34);
			//
			// label8
			//
			this.label8.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label8.Location = new System.Drawing.Point(3, 216);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(63, 17);
			this.label8.Text = "Visibility:";
			//
			// label7
			//
			this.label7.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label7.Location = new System.Drawing.Point(3, 199);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(63, 17);
			this.label7.Text = "Pressure:";
			//
			// label6
			//
			this.label6.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label6.Location = new System.Drawing.Point(3, 182);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(63, 17);
			this.label6.Text = "Dew Point:";
			//
			// label5
			//
			this.label5.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label5.Location = new System.Drawing.Point(3, 165);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(63, 17);
			this.label5.Text = "Humidity:";
			//
			// label4
			//
			this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label4.Location = new System.Drawing.Point(3, 131);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(63, 17);
			this.label4.Text = "Wind:";
			//
			// labelWeather
			//
			this.labelWeather.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.labelWeather.Location = new System.Drawing.Point(139, 96);
			this.labelWeather.Name = "labelWeather";
			this.labelWeather.Size = new System.Drawing.Size(82, 35);
			this.labelWeather.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// labelWindChill
			//
			this.labelWindChill.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.labelWindChill.Location = new System.Drawing.Point(3, 98);
			this.labelWindChill.Name = "labelWindChill";
			this.labelWindChill.Size = new System.Drawing.Size(130, 20);
			this.labelWindChill.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(3, 74);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.Text = "Wind Chill:";
			//
			// labelLocation
			//
			this.labelLocation.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.labelLocation.Location = new System.Drawing.Point(64, 0);
			this.labelLocation.Name = "labelLocation";
			this.labelLocation.Size = new System.Drawing.Size(157, 26);
			//
			// label2
			//
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label2.Location = new System.Drawing.Point(3, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 20);
			this.label2.Text = "Location:";
			//
			// labelCurrentTemp
			//
			this.labelCurrentTemp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.labelCurrentTemp.Location = new System.Drawing.Point(3, 50);
			this.labelCurrentTemp.Name = "labelCurrentTemp";
			this.labelCurrentTemp.Size = new System.Drawing.Size(130, 20);
			this.labelCurrentTemp.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(3, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(130, 20);
			this.label1.Text = "Currently:";
			//
			// pictureBoxIcon
			//
			this.pictureBoxIcon.Location = new System.Drawing.Point(148, 29);
			this.pictureBoxIcon.Name = "pictureBoxIcon";
			this.pictureBoxIcon.Size = new System.Drawing.Size(65, 65);
			this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			//
			// tabPageExtended
			//
			this.tabPageExtended.AutoScroll = true;
			this.tabPageExtended.Location = new System.Drawing.Point(0, 0);
			this.tabPageExtended.Name = "tabPageExtended";
			this.tabPageExtended.Size = new System.Drawing.Size(232, 242);
			this.tabPageExtended.Text = "Extended";
			//
			// tabPageRadar
			//
			this.tabPageRadar.Controls.Add(this.panelRadar);
			this.tabPageRadar.Controls.Add(this.buttonZoom);
			this.tabPageRadar.Controls.Add(this.comboBoxRadar);
			this.tabPageRadar.Controls.Add(this.labelRegion);
			this.tabPageRadar.Location = new System.Drawing.Point(0, 0);
			this.tabPageRadar.Name = "tabPageRadar";
			this.tabPageRadar.Size = new System.Drawing.Size(240, 245);
			this.tabPageRadar.Text = "Radar";
			//
			// panelRadar
			//
			this.panelRadar.AutoScroll = true;
			this.panelRadar.Controls.Add(this.pictureBoxRadar);
			this.panelRadar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelRadar.Location = new System.Drawing.Point(0, 42);
			this.panelRadar.Name = "panelRadar";
			this.panelRadar.Size = new System.Drawing.Size(240, 183);
			//
			// pictureBoxRadar
			//
			this.pictureBoxRadar.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxRadar.Name = "pictureBoxRadar";
			this.pictureBoxRadar.Size = new System.Drawing.Size(100, 50);
			this.pictureBoxRadar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			//
			// buttonZoom
			//
			this.buttonZoom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonZoom.Location = new System.Drawing.Point(0, 225);
			this.buttonZoom.Name = "buttonZoom";
			this.buttonZoom.Size = new System.Drawing.Size(240, 20);
			this.buttonZoom.TabIndex = 2;
			this.buttonZoom.Text = "Zoom";
			this.buttonZoom.Click += new System.EventHandler(this.buttonZoom_Click);
			//
			// comboBoxRadar
			//
			this.comboBoxRadar.Dock = System.Windows.Forms.DockStyle.Top;
			this.comboBoxRadar.Location = new System.Drawing.Point(0, 20);
			this.comboBoxRadar.Name = "comboBoxRadar";
			this.comboBoxRadar.Size = new System.Drawing.Size(240, 22);
			this.comboBoxRadar.TabIndex = 1;
			this.comboBoxRadar.SelectedIndexChanged += new System.EventHandler(this.comboBoxRadar_SelectedIndexChanged);
			//
			// labelRegion
			//
			this.labelRegion.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelRegion.Location = new System.Drawing.Point(0, 0);
			this.labelRegion.Name = "labelRegion";
			this.labelRegion.Size = new System.Drawing.Size(240, 20);
			this.labelRegion.Text = "Region:";
			//
			// tabPageLocations
			//
			this.tabPageLocations.AutoScroll = true;
			this.tabPageLocations.Controls.Add(this.listViewLocations);
			this.tabPageLocations.Controls.Add(this.panel1);
			this.tabPageLocations.Controls.Add(this.labelLocations);
			this.tabPageLocations.Location = new System.Drawing.Point(0, 0);
			this.tabPageLocations.Name = "tabPageLocations";
			this.tabPageLocations.Size = new System.Drawing.Size(232, 242);
			this.tabPageLocations.Text = "Locations";
			//
			// listViewLocations
			//
			this.listViewLocations.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewLocations.FullRowSelect = true;
			this.listViewLocations.Location = new System.Drawing.Point(0, 20);
			this.listViewLocations.Name = "listViewLocations";
			this.listViewLocations.Size = new System.Drawing.Size(232, 202);
			this.listViewLocations.TabIndex = 4;
			this.listViewLocations.View = System.Windows.Forms.View.List;
			this.listViewLocations.SelectedIndexChanged += new System.EventHandler(this.listViewLocations_SelectedIndexChanged);
			//
			// panel1
			//
			this.panel1.Controls.Add(this.buttonDeleteLocation);
			this.panel1.Controls.Add(this.buttonAddLocation);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 222);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(232, 20);
			//
			// buttonDeleteLocation
			//
			this.buttonDeleteLocation.Dock = System.Windows.Forms.DockStyle.Right;
			this.buttonDeleteLocation.Location = new System.Drawing.Point(127, 0);
			this.buttonDeleteLocation.Name = "buttonDeleteLocation";
			this.buttonDeleteLocation.Size = new System.Drawing.Size(105, 20);
			this.buttonDeleteLocation.TabIndex = 3;
			this.buttonDeleteLocation.Text = "Delete Location";
			this.buttonDeleteLocation.Click += new System.EventHandler(this.buttonDeleteLocation_Click);
			//
			// buttonAddLocation
			//
			this.buttonAddLocation.Dock = System.Windows.Forms.DockStyle.Left;
			this.buttonAddLocation.Location = new System.Drawing.Point(0, 0);
			this.buttonAddLocation.Name = "buttonAddLocation";
			this.buttonAddLocation.Size = new System.Drawing.Size(105, 20);
			this.buttonAddLocation.TabIndex = 2;
			this.buttonAddLocation.Text = "Add Location";
			this.buttonAddLocation.Click += new System.EventHandler(this.buttonAddLocation_Click);
			//
			// labelLocations
			//
			this.labelLocations.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelLocations.Location = new System.Drawing.Point(0, 0);
			this.labelLocations.Name = "labelLocations";
			this.labelLocations.Size = new System.Drawing.Size(232, 20);
			this.labelLocations.Text = "Available Locations:";
			//
			// contextMenu1
			//
			this.contextMenu1.MenuItems.Add(this.menuItemDefault);
			//
			// menuItemDefault
			//
			this.menuItemDefault.Text = "Set As Default";
			this.menuItemDefault.Click += new System.EventHandler(this.menuItemDefault_Click);
			//
			// timer1
			//
			this.timer1.Interval = 60000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//
			// timerRadar
			//
			this.timerRadar.Interval = 600000;
			this.timerRadar.Tick += new System.EventHandler(this.timerRadar_Tick);
			//
			// FrmMain
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "FrmMain";
			this.Text = "Stirling Weather";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmMain_Closing);
			this.Load += new System.EventHandler(this.FrmMain_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPageCurrent.ResumeLayout(false);
			this.tabPageRadar.ResumeLayout(false);
			this.panelRadar.ResumeLayout(false);
			this.tabPageLocations.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Copies the reading into the Current tab. The three temperatures are coloured from their
		/// integer Fahrenheit fields, humidity gets a "%" suffix, visibility gets " mi", and the
		/// icon comes from m_Weather.GetIcon.
		/// </summary>
		private void LoadCurrentConditions(CurrentConditions cc)
		{
			labelLocation.Text = cc.Location;
			labelCurrentTemp.Text = cc.Temperature;
			SetTemperatureColor(cc.TempF,labelCurrentTemp);
			labelWindChill.Text = cc.WindChill;
			SetTemperatureColor(cc.WindChillF,labelWindChill);
			labelWind.Text = cc.Wind;
			labelWeather.Text = cc.Weather;
			labelHumidity.Text = cc.RelativeHumidity.ToString()+"%";
			labelDewPoint.Text = cc.DewPoint;
			SetTemperatureColor(cc.DewPointF,labelDewPoint);
			labelLastUpdate.Text = cc.ObservationTime;
			labelPressure.Text = cc.Pressure;
			labelVisibility.Text = cc.Visibility.ToString()+" mi";
			pictureBoxIcon.Image = m_Weather.GetIcon(cc.IconURLName,cc.IconURLBase);
		}
		/// <summary>
		/// Rebuilds the Extended tab with one display control per forecast day.
		/// </summary>
		private void LoadExtendedForecast(ExtendedForecast ext)
		{
			// The old days are disposed, which frees their handles, before the tab is emptied.
			for(int i=tabPageExtended.Controls.Count-1;i>=0;i--)
				tabPageExtended.Controls[i].Dispose();
			tabPageExtended.Controls.Clear();
			// Days are added from last to first. With DockStyle.Top the order of adding sets the
			// vertical order, so reversing this loop reverses the days on screen.
			for(int i=ext.Count-1;i>=0;i--)
			{
				ExtendedForecastDay d = ext[i] as ExtendedForecastDay;
				ExtendedForecastDayDisplay display = new ExtendedForecastDayDisplay(m_Weather,d);
				display.Dock = DockStyle.Top;
				this.tabPageExtended.Controls.Add(display);
			}
		}
		private void FrmMain_Load(object sender, System.EventArgs e)
		{
			//read configuration information
			Cursor.Current = Cursors.WaitCursor;
			// Configuration must be loaded before the lists are filled, since both lists read from
			// m_Weather.
			m_Weather.LoadConfiguration();
			LoadLocationsList();
			if(listViewLocations.Items.Count>0)
			{
				if(m_Weather.SelectedIndex.Equals(-1))
				{
					listViewLocations.Items[0].Selected = true;
					m_Weather.SelectedIndex = 0;
				}
				else
				{
					listViewLocations.Items[m_Weather.SelectedIndex].Selected = true;
				}
			}
			else
			{
				// With no saved locations, the form opens on the Locations tab (index 3) so one
				// can be added.
				tabControl1.SelectedIndex = 3;
			}
			// Selecting the stored radar in the combo raises its change handler, which loads the
			// first image.
			LoadRadarList();
			Cursor.Current = Cursors.Default;
			timer1.Enabled = true;
			timerRadar.Enabled = true;
		}

		private void FrmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// The minute timer is stopped so a tick cannot run while the configuration is
				// saved. Any error is swallowed so that closing goes ahead.
				timer1.Enabled = false;
				m_Weather.SaveConfiguration();
			}
			catch
			{}
		}
		private void SetTemperatureColor(int iTemperature, Label lblTemp)
		{
			lblTemp.ForeColor = GetTemperatureColor(iTemperature);
		}
		/// <summary>
		/// int.MinValue marks a missing reading and gives black. Otherwise 32 or below is blue, 90
		/// or above is red, and 33 to 89 is black.
		/// </summary>
		private Color GetTemperatureColor(int iTemperature)
		{
			if(iTemperature.Equals(int.MinValue))
				return Color.Black;

			int iCold = 32;
			int iHot = 90;
			if(iTemperature<=iCold) return Color.Blue;
			if(iTemperature>=iHot) return Color.Red;
			return Color.Black;
		}
		/// <summary>
		/// Each row reads "station - zip" and carries its cache item in Tag. Rows are added in
		/// CachedData order, so a row index equals a CachedData index, and the other handlers rely
		/// on this.
		/// </summary>
		private void LoadLocationsList()
		{
			listViewLocations.Items.Clear();
			foreach(Stirling.WeatherCacheItem item in m_Weather.CachedData)
			{
				ListViewItem lvItem = new ListViewItem(item.Station.StationName + " - "+item.ZipCode);
				lvItem.Tag = item;
				listViewLocations.Items.Add(lvItem);
			}
		}

		private void buttonDeleteLocation_Click(object sender, System.EventArgs e)
		{
			if(listViewLocations.SelectedIndices.Count>0)
			{
				// The items are found through the rows' Tags before the list is rebuilt, since
				// indices into the old rows are meaningless afterwards.
				for(int i=0;i<listViewLocations.SelectedIndices.Count;i++)
				{
					Stirling.WeatherCacheItem item = (Stirling.WeatherCacheItem)listViewLocations.Items[listViewLocations.SelectedIndices[i]].Tag;
					m_Weather.CachedData.Remove(item);
				}
			}
			LoadLocationsList();
			// The selected index stays within the list, so that the timer does not read past its end.
			if(m_Weather.SelectedIndex >= m_Weather.CachedData.Count)
				m_Weather.SelectedIndex = m_Weather.CachedData.Count-1;
		}

		private void buttonAddLocation_Click(object sender, System.EventArgs e)
		{
			// The modal dialog keeps pumping messages, so the timer is stopped to keep a tick from
			// refreshing data while it is open. It is restarted whether or not a location was
			// added.
			timer1.Enabled = false;
			FrmAddLocation addLocation = new FrmAddLocation(m_Weather);
			if(addLocation.ShowDialog().Equals(DialogResult.OK))
			{
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					// Fetches the forecast for the chosen station and zip code and returns its
					// cache entry.
					Stirling.WeatherCacheItem item = m_Weather.GetForecastData(addLocation.SelectedStation.StationID, addLocation.ZipCode,"");
					LoadLocationsList();
					// A new location is added at the end of CachedData, and a station that is saved
					// already keeps its row; the rows follow CachedData's order.
					listViewLocations.Items[m_Weather.CachedData.IndexOf(item)].Selected = true;
					m_Weather.SelectedIndex = m_Weather.CachedData.IndexOf(item);
					Cursor.Current = Cursors.Default;
				}
				catch
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show("Failed to retrieve forecast data for new location.");
				}
			}
			timer1.Enabled = true;
		}

		private void listViewLocations_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The caller's cursor is saved and put back, so a wait cursor set by an outer handler
			// is not reset to the default.
			Cursor c = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			if(listViewLocations.SelectedIndices.Count>0)
			{
				Stirling.WeatherCacheItem item = (Stirling.WeatherCacheItem)listViewLocations.Items[listViewLocations.SelectedIndices[0]].Tag;
				// Only the first selected row counts.
				m_Weather.SelectedIndex = listViewLocations.SelectedIndices[0];
				m_Weather.UpdateItem(m_Weather.SelectedIndex,false);
				// The entry is read again from CachedData after UpdateItem, so the display shows
				// whatever is stored at that index after the update.
				item = (Stirling.WeatherCacheItem)m_Weather.CachedData[m_Weather.SelectedIndex];
				LoadCurrentConditions(item.Current);
				LoadExtendedForecast(item.Extended);
			}
			Cursor.Current = c;
		}
		private void LoadRadarList()
		{
			comboBoxRadar.Items.Clear();
			for(int i=0;i<m_Weather.Radars.Count;i++)
			{
				// The combo holds the RadarImage objects themselves, so SelectedItem later gives
				// back the image's file and base URL.
				Stirling.RadarImage image = m_Weather.Radars.Get(i) as Stirling.RadarImage;
				comboBoxRadar.Items.Add(image);
				if(i.Equals(m_Weather.Radars.SelectedIndex))
				{
					comboBoxRadar.SelectedIndex = i;
				}
			}
		}

		private void comboBoxRadar_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_Weather.SetSelectedRadar(comboBoxRadar.SelectedIndex);
			UpdateRadarImage();
		}

		private void timerRadar_Tick(object sender, System.EventArgs e)
		{
			UpdateRadarImage();
		}
		private void UpdateRadarImage()
		{
			Cursor.Current = Cursors.WaitCursor;
			// -1 means no radar is chosen, and nothing is fetched.
			if(!comboBoxRadar.SelectedIndex.Equals(-1))
			{
				Stirling.RadarImage image = comboBoxRadar.SelectedItem as Stirling.RadarImage;
				Bitmap bmp = m_Weather.GetRadar(image.ImageFile,image.UrlBase);
				// The old bitmap is disposed only after the new one is assigned, so the picture
				// box never shows a disposed image.
				Image old = pictureBoxRadar.Image;
				pictureBoxRadar.Image = bmp;
				if(old != null)
					old.Dispose();
				SetRadarSize();
			}
			Cursor.Current = Cursors.Default;
		}
		/// <summary>
		/// Fit mode scales to the panel width, then to the height if that overflows. For a 600x550
		/// image in a 240x183 panel: w=240, h=550*(240/600)=220 &gt; 183, so h=183 and
		/// w=600*(183/550)=199.6, cast to 199. Floats keep the ratio from being cut to zero by
		/// integer division.
		/// </summary>
		private void SetRadarSize()
		{
			if(pictureBoxRadar.Image == null)
				return;
			if(m_IsRadarZoomed)
			{
				pictureBoxRadar.Height = pictureBoxRadar.Image.Height;
				pictureBoxRadar.Width = pictureBoxRadar.Image.Width;
			}
			else
			{
				float w = this.panelRadar.Width;
				float h = pictureBoxRadar.Image.Height * (w/pictureBoxRadar.Image.Width);
				if(h>this.panelRadar.Height)
				{
					h = this.panelRadar.Height;
					w = pictureBoxRadar.Image.Width * (h/pictureBoxRadar.Image.Height);
				}
				pictureBoxRadar.Height = (int)h;
				pictureBoxRadar.Width = (int)w;
			}
		}

		private void buttonZoom_Click(object sender, System.EventArgs e)
		{
			m_IsRadarZoomed = !m_IsRadarZoomed;
			SetRadarSize();
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			FrmAbout about = new FrmAbout();
			about.ShowDialog();
		}

		private void menuItemDefault_Click(object sender, System.EventArgs e)
		{}

		private void menuItemClearCache_Click(object sender, System.EventArgs e)
		{
			// Clears the stored data and the list rows, then opens the Locations tab (index 3).
			m_Weather.ClearCache();
			listViewLocations.Items.Clear();
			this.tabControl1.SelectedIndex = 3;
		}

		/// <summary>
		/// Runs each minute but fetches only the selected location, and only when the current
		/// minute equals the first two characters of SuggestedPickup read as a number. For a value
		/// starting with "20", the fetch happens at xx:20. If parsing fails, minute 15 is used. The
		/// timer is off during the work and is turned back on at the end.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			bool bRefresh = false;
			timer1.Enabled = false;
			//select the first location in the list
			if(m_Weather.SelectedIndex.Equals(-1) && m_Weather.CachedData.Count>0)
			{
				m_Weather.SelectedIndex = 0;
			}
			if(m_Weather.CachedData.Count>0)
			{
				Stirling.WeatherCacheItem item = (Stirling.WeatherCacheItem)m_Weather.CachedData[m_Weather.SelectedIndex];
				int i = 0;
				try
				{
					i = int.Parse(item.Current.SuggestedPickup.Substring(0,2));
				}
				catch
				{
					i = 15;
				}
				//make sure we are in the right minute range to request data.
				if(DateTime.Now.Minute.Equals(i))
				{
					m_Weather.GetForecastData(item.Station.StationID, item.ZipCode,"");
					bRefresh=true;
				}
			}
			if(bRefresh)
			{
				// After a refresh the list is rebuilt and the row is selected again, which raises
				// the selection handler and redraws both forecast tabs.
				LoadLocationsList();
				if(m_Weather.SelectedIndex.Equals(-1))
				{
					listViewLocations.Items[0].Selected = true;
					m_Weather.SelectedIndex = 0;
				}
				else
				{
					listViewLocations.Items[m_Weather.SelectedIndex].Selected = true;
				}
			}
			//update every minute
			timer1.Enabled = true;
		}

		private void menuItemUpdate_Click(object sender, System.EventArgs e)
		{
			// The timer is restarted after either path, because the catch shows the message and
			// does not rethrow.
			this.timer1.Enabled = false;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Refreshes every cached location, and then the radar image, in one go.
				m_Weather.UpdateCache();
				LoadLocationsList();
				if(m_Weather.SelectedIndex==-1)
				{
					listViewLocations.Items[0].Selected = true;
					m_Weather.SelectedIndex = 0;
				}
				else
				{
					listViewLocations.Items[m_Weather.SelectedIndex].Selected = true;
				}
				this.UpdateRadarImage();
				Cursor.Current = Cursors.Default;
			}
			catch(Exception ex)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(ex.Message);
			}
			this.timer1.Enabled = true;
		}

		private void notifyIcon1_Click(object sender, System.EventArgs e)
		{
			this.Activate();
		}

	}
}
