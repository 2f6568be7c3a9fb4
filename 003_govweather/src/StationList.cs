using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

namespace gov.weather
{
	/// <summary>
	/// The stations of the weather.gov station index, in document order.
	/// </summary>
	public class StationList : ArrayList
	{
		public StationList()
		{
		}

		public StationList(string sXML)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(sXML);

			foreach (XmlNode node in doc.SelectNodes("/wx_station_index/station"))
			{
				this.Add(new Station(node));
			}
		}

		/// <summary>
		/// The distinct state codes of the stations, sorted.
		/// </summary>
		public List<string> States
		{
			get
			{
				List<string> states = new List<string>();
				foreach (Station s in this)
				{
					if (!states.Contains(s.State))
					{
						states.Add(s.State);
					}
				}
				states.Sort(StringComparer.Ordinal);
				return states;
			}
		}

		public ArrayList GetStationsByState(string state)
		{
			ArrayList stations = new ArrayList();
			foreach (Station s in this)
			{
				if (s.State.Equals(state))
				{
					stations.Add(s);
				}
			}
			return stations;
		}

		/// <summary>
		/// Returns the station with this id, or null if there is none.
		/// </summary>
		public Station GetStation(string stationId)
		{
			foreach (Station s in this)
			{
				if (s.StationID.Equals(stationId))
				{
					return s;
				}
			}
			return null;
		}
	}
}
