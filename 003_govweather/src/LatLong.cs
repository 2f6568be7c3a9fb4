/*
 * Reads the first "lat,lon" pair of a DWML latLonList answer into two decimals, parsed with the
 * invariant culture so the point is taken as the decimal separator in any locale.
 */
using System;
using System.Xml;
using System.Globalization;

namespace gov.weather
{
	/// <summary>
	/// The first coordinate pair of a LatLonListZipCode answer,
	/// &lt;dwml&gt;&lt;latLonList&gt;lat,lon ...&lt;/latLonList&gt;&lt;/dwml&gt;.
	/// </summary>
	public class LatLong
	{
		private decimal latitude;
		private decimal longitude;

		public LatLong(string sXML)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(sXML);

			// Text "42.2,-83.4 41.9,-87.6" gives pair {"42.2", "-83.4"}.
			string[] pair = doc.SelectSingleNode("/dwml/latLonList").InnerText.Trim().Split(' ')[0].Split(',');
			this.latitude = decimal.Parse(pair[0], CultureInfo.InvariantCulture);
			this.longitude = decimal.Parse(pair[1], CultureInfo.InvariantCulture);
		}

		public decimal Latitude
		{
			get { return latitude; }
		}

		public decimal Longitude
		{
			get { return longitude; }
		}
	}
}
