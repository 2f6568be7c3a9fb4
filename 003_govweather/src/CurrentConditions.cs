/*
 * Turns one XML document of current weather readings into an object with a flat set of values. The
 * XML constructor loads the text and finds each element by tag name, taking the first match. It
 * passes that node to a typed helper, which returns the node's text converted to a string,
 * integer, float or date. A helper never throws: a missing element or unreadable text gives a
 * fixed fallback value instead. The properties simply read and write the stored fields, so callers
 * can also fill an instance by hand after using the empty constructor.
 */
using System;
using System.Xml;

namespace gov.weather
{
	public class CurrentConditions
	{
		/// <summary>
		/// Each field holds the value of the element with the matching tag. When the element is
		/// absent or its text does not parse, the field holds the helper's fallback value instead.
		/// </summary>
		private string suggested_pickup;
		private int suggested_pickup_period;
		private string location;
		private string station_id;
		private string latitude;
		private string longitude;
		private int elevation;
		private string observation_time;
		/// <summary>
		/// Comes from the observation_time_rfc822 element, while observation_time just above keeps
		/// the display text of a different element.
		/// </summary>
		private DateTime observation_datetime;
		private string weather;
		private string temperature_string;
		private int temp_f;
		private int temp_c;
		private int relative_humidity;
		private string wind_string;
		private string wind_dir;
		/// <summary>
		/// Unsigned, so a missing or bad value reads as 0, which looks the same as a real reading
		/// of 0.
		/// </summary>
		private uint wind_degrees;
		private float wind_mph;
		private float wind_gust_mph;
		private string pressure_string;
		private float pressure_mb;
		private float pressure_in;
		private string dewpoint_string;
		private int dewpoint_f;
		private int dewpoint_c;
		private string heat_index_string;
		private int heat_index_f;
		private int heat_index_c;
		private string windchill_string;
		private int windchill_f;
		private int windchill_c;
		private float visibility_mi;

		private string icon_url_base;
		private string icon_url_name;

		private string two_day_history_url;
		private string ob_url;
		private string disclaimer_url;
		private string copyright_url;
		private string privacy_policy_url;

		/// <summary>
		/// Leaves strings null and numbers 0, unlike the XML constructor, which gives missing
		/// values string.Empty or MinValue markers.
		/// </summary>
		public CurrentConditions()
		{

		}

		/// <summary>
		/// Each lookup searches the whole document in document order and uses index [0]. When no
		/// element has the tag, the indexer yields null, and the helper's catch turns that into the
		/// fallback value.
		/// </summary>
		public CurrentConditions(string sXML)
		{
			XmlDocument doc = new XmlDocument();
			// Malformed XML throws here and is not caught, so the constructor fails instead of
			// returning a half-filled object.
			doc.LoadXml(sXML);

			//get the suggested pick up
			this.suggested_pickup = this.GetXMLString(doc.GetElementsByTagName("suggested_pickup")[0]);

			//get the suggested pick up period
			this.suggested_pickup_period = this.GetXMLInt(doc.GetElementsByTagName("suggested_pickup_period")[0]);

			//get the location
			this.location = this.GetXMLString(doc.GetElementsByTagName("location")[0]);

			//get the station id
			this.station_id = this.GetXMLString(doc.GetElementsByTagName("station_id")[0]);

			//get the latitude
			this.latitude = this.GetXMLString(doc.GetElementsByTagName("latitude")[0]);

			//get the longitude
			this.longitude = this.GetXMLString(doc.GetElementsByTagName("longitude")[0]);

			//get the elevation
			this.elevation = this.GetXMLInt(doc.GetElementsByTagName("elevation")[0]);

			//get the observation date/time
			this.observation_time = this.GetXMLString(doc.GetElementsByTagName("observation_time")[0]);

			// A failed or missing date leaves DateTime.MinValue, which callers can test to see
			// that no time was read.
			this.observation_datetime = this.GetXMLDate(doc.GetElementsByTagName("observation_time_rfc822")[0]);

			//get the weather
			this.weather = this.GetXMLString(doc.GetElementsByTagName("weather")[0]);

			//get the temperature string
			this.temperature_string = this.GetXMLString(doc.GetElementsByTagName("temperature_string")[0]);

			//get the temp f
			this.temp_f = this.GetXMLInt(doc.GetElementsByTagName("temp_f")[0]);

			//get the temp c
			this.temp_c = this.GetXMLInt(doc.GetElementsByTagName("temp_c")[0]);

			//get the relative humidity
			this.relative_humidity = this.GetXMLInt(doc.GetElementsByTagName("relative_humidity")[0]);

			//get the wind string
			this.wind_string = this.GetXMLString(doc.GetElementsByTagName("wind_string")[0]);

			//get the wind direction
			this.wind_dir = this.GetXMLString(doc.GetElementsByTagName("wind_dir")[0]);

			//get the degrees
			this.wind_degrees = this.GetXMLUInt(doc.GetElementsByTagName("wind_degrees")[0]);

			//get the mph
			this.wind_mph = this.GetXMLFloat(doc.GetElementsByTagName("wind_mph")[0]);

			//get the gust mph
			this.wind_gust_mph = this.GetXMLFloat(doc.GetElementsByTagName("wind_gust_mph")[0]);

			//get the pressure string
			this.pressure_string = this.GetXMLString(doc.GetElementsByTagName("pressure_string")[0]);

			//get the pressure
			this.pressure_mb = this.GetXMLFloat(doc.GetElementsByTagName("pressure_mb")[0]);

			//get the pressure
			this.pressure_in = this.GetXMLFloat(doc.GetElementsByTagName("pressure_in")[0]);

			//get the dewpoint
			this.dewpoint_string = this.GetXMLString(doc.GetElementsByTagName("dewpoint_string")[0]);

			//get the temperature (F)
			this.dewpoint_f = this.GetXMLInt(doc.GetElementsByTagName("dewpoint_f")[0]);

			//get the temperature (C)
			this.dewpoint_c = this.GetXMLInt(doc.GetElementsByTagName("dewpoint_c")[0]);

			//get the heat index
			this.heat_index_string = this.GetXMLString(doc.GetElementsByTagName("heat_index_string")[0]);

			//get the temperature (F)
			this.heat_index_f = this.GetXMLInt(doc.GetElementsByTagName("heat_index_f")[0]);

			//get the temperature (C)
			this.heat_index_c = this.GetXMLInt(doc.GetElementsByTagName("heat_index_c")[0]);

			//get the wind chill
			this.windchill_string = this.GetXMLString(doc.GetElementsByTagName("windchill_string")[0]);

			//get the temperature (F)
			this.windchill_f = this.GetXMLInt(doc.GetElementsByTagName("windchill_f")[0]);

			//get the temperature (C)
			this.windchill_c = this.GetXMLInt(doc.GetElementsByTagName("windchill_c")[0]);

			//get the visibility
			this.visibility_mi = this.GetXMLFloat(doc.GetElementsByTagName("visibility_mi")[0]);


			//icon base
			this.icon_url_base = this.GetXMLString(doc.GetElementsByTagName("icon_url_base")[0]);

			//icon name
			this.icon_url_name = this.GetXMLString(doc.GetElementsByTagName("icon_url_name")[0]);

			//get the specific urls
			this.two_day_history_url = this.GetXMLString(doc.GetElementsByTagName("two_day_history_url")[0]);
			// Missing link elements become string.Empty, not null, so callers can concatenate them
			// without checking.
			this.ob_url = this.GetXMLString(doc.GetElementsByTagName("ob_url")[0]);
			this.disclaimer_url = this.GetXMLString(doc.GetElementsByTagName("disclaimer_url")[0]);
			this.copyright_url = this.GetXMLString(doc.GetElementsByTagName("copyright_url")[0]);
			this.privacy_policy_url = this.GetXMLString(doc.GetElementsByTagName("privacy_policy_url")[0]);
		}

		#region Properties
		/// <summary>
		/// Setters store values without checks, so fallback markers such as int.MinValue pass
		/// straight through to callers.
		/// </summary>
		public string SuggestedPickup
		{
			get { return suggested_pickup; }
			set { suggested_pickup = value; }
		}

		public int SuggestedPickupPeriod
		{
			get { return suggested_pickup_period; }
			set { suggested_pickup_period = value; }
		}

		public string Location
		{
			get { return location; }
			set { location = value; }
		}

		public string StationID
		{
			get { return station_id; }
			set { station_id = value; }
		}

		public string Latitude
		{
			get { return latitude; }
			set { latitude = value; }
		}

		public string Longitude
		{
			get { return longitude; }
			set { longitude = value; }
		}

		public int Elevation
		{
			get { return elevation; }
			set { elevation = value; }
		}

		public string ObservationTime
		{
			get { return observation_time; }
			set { observation_time = value; }
		}

		/// <summary>
		/// Holds the local time from GetXMLDate when the first parse path succeeds.
		/// </summary>
		public DateTime ObservationDateTime
		{
			get { return observation_datetime; }
			set { observation_datetime = value; }
		}

		public string Weather
		{
			get { return weather; }
			set { weather = value; }
		}

		public string Temperature
		{
			get { return temperature_string; }
			set { temperature_string = value; }
		}

		public int TempF
		{
			get { return temp_f; }
			set { temp_f = value; }
		}

		public int TempC
		{
			get { return temp_c; }
			set { temp_c = value; }
		}

		public int RelativeHumidity
		{
			get { return relative_humidity; }
			set { relative_humidity = value; }
		}

		public string Wind
		{
			get { return wind_string; }
			set { wind_string = value; }
		}

		public string WindDirection
		{
			get { return wind_dir; }
			set { wind_dir = value; }
		}

		public uint WindDegrees
		{
			get { return wind_degrees; }
			set { wind_degrees = value; }
		}

		public float WindMPH
		{
			get { return wind_mph; }
			set { wind_mph = value; }
		}

		public float WindGustMPG
		{
			get { return wind_gust_mph; }
			set { wind_gust_mph = value; }
		}

		public string Pressure
		{
			get { return pressure_string; }
			set { pressure_string = value; }
		}

		public float PressureMB
		{
			get { return pressure_mb; }
			set { pressure_mb = value; }
		}

		public float PressureIn
		{
			get { return pressure_in; }
			set { pressure_in = value; }
		}

		public string DewPoint
		{
			get { return dewpoint_string; }
			set { dewpoint_string = value; }
		}

		public int DewPointF
		{
			get { return dewpoint_f; }
			set { dewpoint_f = value; }
		}

		public int DewPointC
		{
			get { return dewpoint_c; }
			set { dewpoint_c = value; }
		}

		public string HeatIndex
		{
			get { return heat_index_string; }
			set { heat_index_string = value; }
		}

		public int HeatIndexF
		{
			get { return heat_index_f; }
			set { heat_index_f = value; }
		}

		public int HeatIndexC
		{
			get { return heat_index_c; }
			set { heat_index_c = value; }
		}

		public string WindChill
		{
			get { return windchill_string; }
			set { windchill_string = value; }
		}

		public int WindChillF
		{
			get { return windchill_f; }
			set { windchill_f = value; }
		}

		public int WindChillC
		{
			get { return windchill_c; }
			set { windchill_c = value; }
		}

		public float Visibility
		{
			get { return visibility_mi; }
			set { visibility_mi = value; }
		}

		public string IconURLBase
		{
			get { return this.icon_url_base; }
			set { this.icon_url_base = value; }
		}

		public string IconURLName
		{
			get { return this.icon_url_name; }
			set { this.icon_url_name = value; }
		}

		public string TwoDayHistoryURL
		{
			get { return this.two_day_history_url; }
			set { this.two_day_history_url = value; }
		}

		public string ObservationURL
		{
			get { return this.ob_url; }
			set { this.ob_url = value; }
		}

		public string DisclaimerURL
		{
			get { return this.disclaimer_url; }
			set { this.disclaimer_url = value; }
		}

		public string CopyrightURL
		{
			get { return this.copyright_url; }
			set { this.copyright_url = value; }
		}

		public string PrivacyPolicyURL
		{
			get { return this.privacy_policy_url; }
			set { this.privacy_policy_url = value; }
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// A null node makes InnerText throw NullReferenceException, which is caught, so a missing
		/// element gives string.Empty.
		/// </summary>
		private string GetXMLString(XmlNode node)
		{
			string val = string.Empty;

			try
			{
				val = node.InnerText;
			}
			catch
			{
			}

			return val;
		}

		private int GetXMLInt(XmlNode node)
		{
			// int.MinValue marks "no value" because a real reading is unlikely to reach it. For
			// example, text "12.5" or "NA" fails int.Parse and leaves this value. int.Parse also
			// uses the current culture.
			int val = int.MinValue;

			try
			{
				val = int.Parse(node.InnerText);
			}
			catch
			{
			}

			return val;
		}

		private uint GetXMLUInt(XmlNode node)
		{
			// A uint has no negative marker, so 0 serves as the fallback. Negative text such as
			// "-5" also fails here and gives 0.
			uint val = 0;

			try
			{
				val = uint.Parse(node.InnerText);
			}
			catch
			{
			}

			return val;
		}

		/// <summary>
		/// Returns float.MinValue when the node is missing or not a number. The feed writes a
		/// period as the decimal point whatever the machine's culture.
		/// </summary>
		private float GetXMLFloat(XmlNode node)
		{
			float val = float.MinValue;

			try
			{
				val = float.Parse(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch
			{

			}

			return val;
		}

		private decimal GetXMLDecimal(XmlNode node)
		{
			// Uses -1 as the fallback. Unlike the other helpers, that is a value a real reading
			// could also have.
			decimal val = -1;

			try
			{
				val = decimal.Parse(node.InnerText, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch
			{
			}

			return val;
		}


		private DateTime GetXMLDate(XmlNode node)
		{
			DateTime val = DateTime.MinValue;

			try
			{
				// Cuts the text at its last space and parses the left part. For example, "a b c"
				// becomes "a b". With no space, LastIndexOf returns -1 and Substring throws, which
				// sends control to the fallback below.
				val = W3CDateTime.Parse(node.InnerText.Substring(0, node.InnerText.LastIndexOf(" "))).LocalTime;
			}
			catch
			{
				try
				{
					// Second attempt: parses the full text with the current culture's rules. The
					// result is not converted with LocalTime the way the first path's result is.
					val = DateTime.Parse(node.InnerText);
				}
				catch
				{
				}
			}

			// DateTime.MinValue here means both parse attempts failed or the node was missing.
			return val;
		}
		#endregion
	}
}
