using System;
using System.Xml;

namespace gov.weather
{
	/// <summary>
	/// One station of the weather.gov station index, with the state it is listed under.
	/// </summary>
	public class Station
	{
		private string station_id;
		private string state;
		private string station_name;
		private string xml_url;

		public Station()
		{
		}

		/// <summary>
		/// Reads one station element of the index; a missing child leaves its field empty.
		/// </summary>
		public Station(XmlNode node)
		{
			this.station_id = GetXMLString(node, "station_id");
			this.state = GetXMLString(node, "state");
			this.station_name = GetXMLString(node, "station_name");
			this.xml_url = GetXMLString(node, "xml_url");
		}

		public string StationID
		{
			get { return station_id; }
			set { station_id = value; }
		}

		public string State
		{
			get { return state; }
			set { state = value; }
		}

		public string StationName
		{
			get { return station_name; }
			set { station_name = value; }
		}

		public string XmlUrl
		{
			get { return xml_url; }
			set { xml_url = value; }
		}

		/// <summary>
		/// Returns the station name, so list controls show it directly.
		/// </summary>
		public override string ToString()
		{
			return StationName;
		}

		private static string GetXMLString(XmlNode node, string name)
		{
			XmlNode child = node.SelectSingleNode(name);
			return child == null ? string.Empty : child.InnerText.Trim();
		}
	}
}
