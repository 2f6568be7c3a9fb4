/*
 * Shows the modal list of saved locations built from the Weather object's CachedData. Each row's
 * Tag holds its WeatherCacheItem, and row i stands for cache entry i. The constructor fills the
 * rows and selects Weather.SelectedIndex. Selection events then keep m_SelectedItem current, and
 * the caller reads SelectedItem once Select returns OK. Add runs FrmAddLocation and fetches data
 * through GetForecastData. Delete removes the same index from both the rows and the cache, which
 * keeps them aligned.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using net.ralvarix.StirlingWeather.Library;

namespace net.ralvarix.StirlingWeather.WM6
{
	public class FrmLocations : System.Windows.Forms.Form
	{
		private net.ralvarix.StirlingWeather.Library.Weather m_Weather;
		/// <summary>
		/// Index of the chosen row, set by SelectItem and by the list's selection events.
		/// </summary>
		private int m_SelectedItem;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemSelect;
		private System.Windows.Forms.MenuItem menuItemMenu;
		private System.Windows.Forms.MenuItem menuItemAddLocation;
		private System.Windows.Forms.MenuItem menuItemDelete;
		private System.Windows.Forms.MenuItem menuItemCancel;
		private System.Windows.Forms.ListView listViewLocations;
		private System.Windows.Forms.ColumnHeader columnHeaderLocation;
		private System.Windows.Forms.Label labelLocations;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The rows must be loaded before SelectItem, which ignores any index beyond the current
		/// row count.
		/// </summary>
		public FrmLocations(net.ralvarix.StirlingWeather.Library.Weather weather)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //
			// Set default dialogue result
			//
			this.DialogResult = DialogResult.Cancel;

			//
			// Store weather object
			//
			m_Weather = weather;

			//
			// Load cached location lists
			//
			LoadLocationsList();

			//
			// Select current location
			//
			SelectItem(m_Weather.SelectedIndex);
		}

		/// <summary>
		/// Clamps to the row range. With 3 rows and m_SelectedItem at 5, this returns 0.
		/// </summary>
		public int SelectedItem
		{
			get
			{
				if( m_SelectedItem >= 0 && m_SelectedItem < listViewLocations.Items.Count )
				{
					return m_SelectedItem;
				} else {
					return 0;
				}
			}
		}

		#region Event Handlers

		private void menuItemSelect_Click(object sender, System.EventArgs e)
		{
			// OK tells the caller to read SelectedItem.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Only an OK from the add dialog fetches data; Cancel and Abort do nothing. The add dialog
		/// is disposed after either outcome.
		/// </summary>
		private void menuItemAddLocation_Click(object sender, System.EventArgs e)
		{
			FrmAddLocation a = new FrmAddLocation(m_Weather);
			if(a.ShowDialog().Equals(DialogResult.OK))
			{
				try
				{
					Cursor.Current = Cursors.WaitCursor;
					WeatherCacheItem w = m_Weather.GetForecastData(a.SelectedStation.StationID, a.ZipCode, a.Zone);
					// With 3 cache entries and 3 rows, a new item at index 3 gets a row appended
					// and selected. An item already at index 1 adds no row, and row 1 is selected.
					ListViewItem lvi = new ListViewItem(w.Station.StationName + " - " + w.ZipCode);
					lvi.Tag = w;
					// A station that is saved already gives back its item, which has its row.
					if( m_Weather.CachedData.IndexOf(w) == listViewLocations.Items.Count )
						listViewLocations.Items.Add(lvi);
					// The item's row becomes the current selection.
					SelectItem(m_Weather.CachedData.IndexOf(w));
					Cursor.Current = Cursors.Default;
				} 
				catch
				{
					// A failure from the fetch or the list update leaves the rows as they were and
					// shows a message.
					Cursor.Current = Cursors.Default;
					MessageBox.Show("Unable to load data for new location.");
				}
			}
			a.Dispose();
		}

		private void menuItemDelete_Click(object sender, System.EventArgs e)
		{
			//
			// Only allow delete if there is more than one location
			//
			if( listViewLocations.Items.Count > 1 && listViewLocations.SelectedIndices.Count > 0 )
			{
				//
				// Check if current item
				//
				bool deletingCurrent = false;
				if( listViewLocations.SelectedIndices[0] == m_SelectedItem )
				{
					deletingCurrent = true;
				}

				//
				// Remove item from listview and cached data
				//
				int SelectedIndex = listViewLocations.SelectedIndices[0];
				// The same index is removed from both so that row i still matches cache entry i.
				// For example, with 3 entries, SelectedIndex at 2 and row 2 deleted, the count
				// becomes 2 and SelectedIndex becomes 1.
				listViewLocations.Items.RemoveAt(SelectedIndex);
				((ArrayList) m_Weather.CachedData).RemoveAt(SelectedIndex);
				// The shown location's index stays within the cache, also when the dialog is
				// cancelled.
				if( m_Weather.SelectedIndex >= m_Weather.CachedData.Count )
					m_Weather.SelectedIndex = m_Weather.CachedData.Count - 1;

				//
				// Reset current item
				//
				if(deletingCurrent)
				{
					// When the shown location was deleted, the first row becomes the selection.
					SelectItem( 0 );
				}
			}
		}

		private void menuItemCancel_Click(object sender, System.EventArgs e)
		{
			// The result stays Cancel, so the caller ignores SelectedItem.
			this.Close();		
		}

		private void FrmLocations_Resize(object sender, System.EventArgs e)
		{
			// The single column tracks the list width, less 10 pixels, so it fills the row.
			columnHeaderLocation.Width = ((Control) listViewLocations).Width - 10;		
		}

		#endregion

		#region Load Locations List

		/// <summary>
		/// Rebuilds the rows in cache order, each showing "station name - ZIP" with its cache item
		/// in Tag.
		/// </summary>
		private void LoadLocationsList()
		{
			//
			// Clear list view
			//
			listViewLocations.Items.Clear();

			//
			// Load cached locations
			//
			ListViewItem lvi;
			foreach(WeatherCacheItem w in (ArrayList) m_Weather.CachedData)
			{
				lvi = new ListViewItem(w.Station.StationName + " - " + w.ZipCode);
				lvi.Tag = w;
				listViewLocations.Items.Add(lvi);
			}
		}

		/// <summary>
		/// An index outside the rows is ignored and leaves m_SelectedItem unchanged.
		/// </summary>
		private void SelectItem( int idx )
		{
			//
			// If the index is within the list
			//
			if( idx >= 0 && idx < listViewLocations.Items.Count )
			{
				//
				// Select item
				//
				listViewLocations.Items[idx].Selected = true;
				
				//
				// Store index in SelectedItem
				//
				m_SelectedItem = idx;
			}
		}
		#endregion

		#region ListView Events
		private void listViewLocations_ItemActivate(object sender, System.EventArgs e)
		{
			if( this.listViewLocations.SelectedIndices.Count > 0 )
			{
				// Records the first selected row; with no selection the previous value is kept.
				m_SelectedItem = this.listViewLocations.SelectedIndices[0];
			}
		}

		private void listViewLocations_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( this.listViewLocations.SelectedIndices.Count > 0 )
			{
				// Same tracking as ItemActivate, so moving the highlight alone updates the choice.
				m_SelectedItem = this.listViewLocations.SelectedIndices[0];
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemSelect = new System.Windows.Forms.MenuItem();
			this.menuItemMenu = new System.Windows.Forms.MenuItem();
			this.menuItemAddLocation = new System.Windows.Forms.MenuItem();
			this.menuItemDelete = new System.Windows.Forms.MenuItem();
			this.menuItemCancel = new System.Windows.Forms.MenuItem();
			this.listViewLocations = new System.Windows.Forms.ListView();
			this.columnHeaderLocation = new System.Windows.Forms.ColumnHeader();
			this.labelLocations = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemSelect);
			this.mainMenu1.MenuItems.Add(this.menuItemMenu);
			// 
			// menuItemSelect
			// 
			this.menuItemSelect.Text = "Select";
			this.menuItemSelect.Click += new System.EventHandler(this.menuItemSelect_Click);
			// 
			// menuItemMenu
			// 
			this.menuItemMenu.MenuItems.Add(this.menuItemAddLocation);
			this.menuItemMenu.MenuItems.Add(this.menuItemDelete);
			this.menuItemMenu.MenuItems.Add(this.menuItemCancel);
			this.menuItemMenu.Text = "Menu";
			// 
			// menuItemAddLocation
			// 
			this.menuItemAddLocation.Text = "Add";
			this.menuItemAddLocation.Click += new System.EventHandler(this.menuItemAddLocation_Click);
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Text = "Delete Selected";
			this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
			// 
			// menuItemCancel
			// 
			this.menuItemCancel.Text = "Cancel";
			this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
			// 
			// listViewLocations
			// 
			this.listViewLocations.Columns.Add(this.columnHeaderLocation);
			this.listViewLocations.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewLocations.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Bold);
			this.listViewLocations.FullRowSelect = true;
			this.listViewLocations.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listViewLocations.Location = new System.Drawing.Point(0, 22);
			this.listViewLocations.Name = "listViewLocations";
			this.listViewLocations.Size = new System.Drawing.Size(176, 158);
			this.listViewLocations.TabIndex = 1;
			this.listViewLocations.View = System.Windows.Forms.View.Details;
			this.listViewLocations.ItemActivate += new System.EventHandler(this.listViewLocations_ItemActivate);
			this.listViewLocations.SelectedIndexChanged += new System.EventHandler(this.listViewLocations_SelectedIndexChanged);
			// 
			// columnHeaderLocation
			// 
			this.columnHeaderLocation.Text = "Location";
			this.columnHeaderLocation.Width = 60;
			// 
			// labelLocations
			// 
			this.labelLocations.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelLocations.Font = new System.Drawing.Font("Segoe Condensed", 9F, System.Drawing.FontStyle.Regular);
			this.labelLocations.Location = new System.Drawing.Point(0, 0);
			this.labelLocations.Name = "labelLocations";
			this.labelLocations.Size = new System.Drawing.Size(176, 22);
			this.labelLocations.Text = "Locations:";
			// 
			// FrmLocations
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(176, 180);
			this.Controls.Add(this.listViewLocations);
			this.Controls.Add(this.labelLocations);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "FrmLocations";
			this.Text = "Stirling Weather Locations";
			this.Resize += new System.EventHandler(this.FrmLocations_Resize);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
