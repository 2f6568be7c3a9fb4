/*
 * Shows one day of an extended forecast as a small card: the constructor fills the day heading,
 * the high and low temperatures, the weather text and the icon from an ExtendedForecastDay, and
 * takes the icon image from the Weather object. A temperature equal to Int32.MinValue is treated
 * as missing and shown as "N/A". SetTemperatureColor then colours each temperature label by its
 * value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using gov.weather;
using net.ralvarix.StirlingWeather.Library;

namespace net.ralvarix.StirlingWeather.WM6
{
    public partial class ExtendedForecastDayDisplay : UserControl
    {
        public ExtendedForecastDayDisplay()
        {
            InitializeComponent();
        }
        public ExtendedForecastDayDisplay(Weather w, ExtendedForecastDay e)
        {
            InitializeComponent();
            // DateTime.Equals compares full ticks, so the "Today" and "Tomorrow" prefixes appear
            // only when ForecastDate has no time part. The label starts empty, so for tomorrow the
            // text becomes "Tomorrow - " followed by weekday, short month and day.
            if (e.ForecastDate.Equals(DateTime.Today))
            {
                this.labelDay.Text += "Today - ";
            }
            if (e.ForecastDate.Equals(DateTime.Today.AddDays(1)))
            {
                this.labelDay.Text += "Tomorrow - ";
            }
            this.labelDay.Text += e.ForecastDate.ToString("dddd MMM d");
            if (!e.High.Equals(Int32.MinValue))
                this.labelHighTemp.Text = e.High.ToString() + " F";
            else
                this.labelHighTemp.Text = "N/A";
            SetTemperatureColor(e.High, labelHighTemp);
            if (!e.Low.Equals(Int32.MinValue))
                this.labelLowTemp.Text = e.Low.ToString() + " F";
            else
                this.labelLowTemp.Text = "N/A";
            SetTemperatureColor(e.Low, labelLowTemp);
            this.lblWeather.Text = e.Weather;
            this.pictureBoxIcon.Image = w.GetIcon(e.IconName, e.IconBase);
        }
        /// <summary>
        /// A missing value (Int32.MinValue) is drawn black. Otherwise 32 or below is blue, 90 or
        /// above is red, and anything between is black. For example, 32 gives blue, 33 gives black
        /// and 90 gives red.
        /// </summary>
        private void SetTemperatureColor(int iTemperature, Label lblTemp)
        {
            if (iTemperature.Equals(Int32.MinValue))
            {
                lblTemp.ForeColor = Color.Black;
                return;
            }
            int iTempCold = 32;
            int iTempHot = 90;
            if (iTemperature <= iTempCold)
            {
                lblTemp.ForeColor = Color.Blue;
            }
            else if (iTemperature >= iTempHot)
            {
                lblTemp.ForeColor = Color.Red;
            }
            else
            {
                lblTemp.ForeColor = Color.Black;
            }
        }
    }
}
