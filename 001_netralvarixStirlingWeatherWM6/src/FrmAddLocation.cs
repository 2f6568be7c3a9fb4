/*
 * Runs the modal dialog for adding a location, with controls for state, station, ZIP code and
 * optional zone. On Load, the state list is filled from the shared Weather object's Stations. Each
 * state change refills the station list. DialogResult starts as Cancel and only Done sets OK.
 * Closing then turns an OK away while the ZIP code is shorter than five characters. After
 * ShowDialog returns OK, the caller reads SelectedStation, ZipCode and Zone.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using net.ralvarix.StirlingWeather.Library;
using Microsoft.WindowsCE.Forms;

namespace net.ralvarix.StirlingWeather.WM6
{
	public class FrmAddLocation : System.Windows.Forms.Form
	{
		/// <summary>
		/// Weather object handed in by the caller; its Stations supply both combo boxes.
		/// </summary>
		private net.ralvarix.StirlingWeather.Library.Weather m_Weather;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label labelState;
		private System.Windows.Forms.ComboBox comboBoxState;
		private System.Windows.Forms.Label labelStation;
		private System.Windows.Forms.ComboBox comboBoxStation;
		private System.Windows.Forms.MenuItem menuItemCancel;
		private System.Windows.Forms.Label labelZipCode;
		private System.Windows.Forms.TextBox textBoxZipCode;
		private System.Windows.Forms.MenuItem menuItemOk;
		private System.Windows.Forms.LinkLabel linkLabelZone;
		private System.Windows.Forms.TextBox textBoxZone;
		private System.Windows.Forms.Label labelBlank;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Cancel is the default result, so any close other than Done reports Cancel and skips the
		/// ZIP check in Closing.
		/// </summary>
		public FrmAddLocation(net.ralvarix.StirlingWeather.Library.Weather weather)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Store Weather
			//
			m_Weather = weather;

			//
			// Set as default cancel
			//
			this.DialogResult = DialogResult.Cancel;

			//
			// Set input mode
			//
			InputModeEditor.SetInputMode( this.textBoxZipCode, InputMode.Numeric );
		}

		/// <summary>
		/// DialogResult is still Cancel from the constructor, so Closing lets this close through.
		/// </summary>
		private void menuItemCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();		
		}

		private void menuItemOk_Click(object sender, System.EventArgs e)
		{
			// Setting the result closes the modal dialog; a Close after it would close it under Mono
			// even when Closing kept it open for the ZIP code.
			this.DialogResult = DialogResult.OK;
		}

		private void FrmAddLocation_Load(object sender, System.EventArgs e)
		{

			// Wait cursor while the state and station lists are filled.
			Cursor.Current = Cursors.WaitCursor;
			if (m_Weather.Stations != null)
			{
				foreach(String s in m_Weather.Stations.States)
				{
					comboBoxState.Items.Add(s);
				}
				comboBoxState.SelectedIndex = 0;
				// Called so the station combo holds the first state's stations before the form is
				// shown.
				comboBoxState_SelectedIndexChanged(sender, e);
			}
			else
			{
				// The cursor is reset before the message box so the box is not shown under a wait
				// cursor.
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Could not load list of available stations.  Check your network connection.");
				// Abort is not OK, so Closing skips its check, and FrmLocations, which acts only
				// on OK, adds nothing.
				this.DialogResult = DialogResult.Abort;
				this.Close();
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Refills the station combo with Station objects rather than strings, so SelectedStation
		/// can cast SelectedItem back. The first station becomes the default choice.
		/// </summary>
		private void comboBoxState_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//
			// Clear Combo Box
			//
			comboBoxStation.Items.Clear();

			//
			// Load Stations for State
			//
			ArrayList stations = m_Weather.Stations.GetStationsByState(comboBoxState.SelectedItem.ToString());
			foreach(gov.weather.Station s in stations)
			{
				comboBoxStation.Items.Add(s);
			}
			comboBoxStation.SelectedIndex = 0;
		}

		private void FrmAddLocation_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// OK is set only by Done, so the check runs only on Done. Cancelling keeps the form
			// open for correction. Only the trimmed length is checked: "123 " fails, while "12345"
			// passes.
			if( this.DialogResult.Equals( DialogResult.OK ) && this.ZipCode.Length < 5 )
			{
				MessageBox.Show("ZIP Code is a required field.");
				e.Cancel = true;
			}
		}

		#region Properties
		/// <summary>
		/// Cast of the chosen combo item; null when no station is selected.
		/// </summary>
		public gov.weather.Station SelectedStation
		{
			get
			{
				return (gov.weather.Station) comboBoxStation.SelectedItem;
			}
		}

		/// <summary>
		/// Trimmed ZIP text; the Closing check and the caller both read this value.
		/// </summary>
		public string ZipCode
		{
			get
			{
				return this.textBoxZipCode.Text.Trim();
			}
		}

		/// <summary>
		/// Zone text that is trimmed and upper-cased, or the selected state upper-cased when the
		/// box is blank, as the "leave blank for entire state" label says. For example, " x1 "
		/// gives "X1".
		/// </summary>
		public string Zone
		{
			get
			{
				if( this.textBoxZone.Text.Trim().Length > 0 )
				{
					return this.textBoxZone.Text.Trim().ToUpper();
				} else {
					return comboBoxState.SelectedItem.ToString().ToUpper();
				}
			}
		}
		#endregion

		#region Helper Functions

		/// <summary>
		/// Starts iexplore with the URL. Any exception from Process.Start is caught and shown as an
		/// error box naming the URL, and the form stays open.
		/// </summary>
		private void LaunchIE(string sURL)
		{
			try 
			{
				System.Diagnostics.Process.Start("iexplore", sURL);
			}
			catch 
			{
				System.Windows.Forms.MessageBox.Show( 
					"Error loading " + sURL, 
					"Stirling Weather Error", 
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Hand,
					System.Windows.Forms.MessageBoxDefaultButton.Button1 );
			}
		}
		#endregion

		private void linkLabelZone_Click(object sender, System.EventArgs e)
		{
			// The zone link opens this page in the browser.
			LaunchIE("http://www.weather.gov/alerts/");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not from a finalizer.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemOk = new System.Windows.Forms.MenuItem();
			this.menuItemCancel = new System.Windows.Forms.MenuItem();
			this.labelState = new System.Windows.Forms.Label();
			this.comboBoxState = new System.Windows.Forms.ComboBox();
			this.labelStation = new System.Windows.Forms.Label();
			this.comboBoxStation = new System.Windows.Forms.ComboBox();
			this.labelZipCode = new System.Windows.Forms.Label();
			this.textBoxZipCode = new System.Windows.Forms.TextBox();
			this.linkLabelZone = new System.Windows.Forms.LinkLabel();
			this.textBoxZone = new System.Windows.Forms.TextBox();
			this.labelBlank = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemOk);
			this.mainMenu1.MenuItems.Add(this.menuItemCancel);
			// 
			// menuItemOk
			// 
			this.menuItemOk.Text = "Done";
			this.menuItemOk.Click += new System.EventHandler(this.menuItemOk_Click);
			// 
			// menuItemCancel
			// 
			this.menuItemCancel.Text = "Cancel";
			this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
			// 
			// labelState
			// 
			this.labelState.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelState.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
			this.labelState.Location = new System.Drawing.Point(0, 0);
			this.labelState.Name = "labelState";
			this.labelState.Size = new System.Drawing.Size(176, 22);
			this.labelState.Text = "State:";
			// 
			// comboBoxState
			// 
			this.comboBoxState.Dock = System.Windows.Forms.DockStyle.Top;
			this.comboBoxState.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
			this.comboBoxState.Location = new System.Drawing.Point(0, 22);
			this.comboBoxState.Name = "comboBoxState";
			this.comboBoxState.Size = new System.Drawing.Size(176, 20);
			this.comboBoxState.TabIndex = 1;
			this.comboBoxState.SelectedIndexChanged += new System.EventHandler(this.comboBoxState_SelectedIndexChanged);
			// 
			// labelStation
			// 
			this.labelStation.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelStation.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
			this.labelStation.Location = new System.Drawing.Point(0, 42);
			this.labelStation.Name = "labelStation";
			this.labelStation.Size = new System.Drawing.Size(176, 22);
			this.labelStation.Text = "Current Conditions Station:";
			// 
			// comboBoxStation
			// 
			this.comboBoxStation.Dock = System.Windows.Forms.DockStyle.Top;
			this.comboBoxStation.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
			this.comboBoxStation.Location = new System.Drawing.Point(0, 64);
			this.comboBoxStation.Name = "comboBoxStation";
			this.comboBoxStation.Size = new System.Drawing.Size(176, 20);
			this.comboBoxStation.TabIndex = 3;
			// 
			// labelZipCode
			// 
			this.labelZipCode.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelZipCode.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
			this.labelZipCode.Location = new System.Drawing.Point(0, 84);
			this.labelZipCode.Name = "labelZipCode";
			this.labelZipCode.Size = new System.Drawing.Size(176, 22);
			this.labelZipCode.Text = "Extended Forecast ZIP Code:";
			// 
			// textBoxZipCode
			// 
			this.textBoxZipCode.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxZipCode.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
			this.textBoxZipCode.Location = new System.Drawing.Point(0, 106);
			this.textBoxZipCode.Name = "textBoxZipCode";
			this.textBoxZipCode.Size = new System.Drawing.Size(176, 20);
			this.textBoxZipCode.TabIndex = 5;
			// 
			// linkLabelZone
			// 
			this.linkLabelZone.Dock = System.Windows.Forms.DockStyle.Top;
			this.linkLabelZone.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Underline);
			this.linkLabelZone.Location = new System.Drawing.Point(0, 126);
			this.linkLabelZone.Name = "linkLabelZone";
			this.linkLabelZone.Size = new System.Drawing.Size(176, 17);
			this.linkLabelZone.TabIndex = 9;
			this.linkLabelZone.Text = "NWS Forecast Zone:";
			this.linkLabelZone.Click += new System.EventHandler(this.linkLabelZone_Click);
			// 
			// textBoxZone
			// 
			this.textBoxZone.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxZone.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
			this.textBoxZone.Location = new System.Drawing.Point(0, 154);
			this.textBoxZone.Name = "textBoxZone";
			this.textBoxZone.Size = new System.Drawing.Size(176, 20);
			this.textBoxZone.TabIndex = 10;
			// 
			// labelBlank
			// 
			this.labelBlank.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelBlank.Font = new System.Drawing.Font("Segoe Condensed", 7F, System.Drawing.FontStyle.Italic);
			this.labelBlank.Location = new System.Drawing.Point(0, 143);
			this.labelBlank.Name = "labelBlank";
			this.labelBlank.Size = new System.Drawing.Size(176, 11);
			this.labelBlank.Text = "leave blank for entire state";
			// 
			// FrmAddLocation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.textBoxZone);
			this.Controls.Add(this.labelBlank);
			this.Controls.Add(this.linkLabelZone);
			this.Controls.Add(this.textBoxZipCode);
			this.Controls.Add(this.labelZipCode);
			this.Controls.Add(this.comboBoxStation);
			this.Controls.Add(this.labelStation);
			this.Controls.Add(this.comboBoxState);
			this.Controls.Add(this.labelState);
			this.Menu = this.mainMenu1;
			this.Name = "FrmAddLocation";
			this.Text = "Stirling Weather Add Location";
			this.Load += new System.EventHandler(this.FrmAddLocation_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmAddLocation_Closing);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
