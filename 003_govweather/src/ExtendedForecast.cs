using System;
using System.Xml;
using System.Collections;

namespace gov.weather
{

	/// <summary>
	/// A forecast is a list of ExtendedForecastDay items, one per start-valid-time of the first
	/// time layout, in document order.
	/// </summary>
	public class ExtendedForecast : ArrayList
	{
		public ExtendedForecast()
		{
		}

		/// <summary>
		/// A null location is treated as empty, which makes every lookup take the first matching
		/// parameters block instead of filtering by applicable-location. Malformed XML throws from
		/// LoadXml.
		/// </summary>
		public ExtendedForecast(string sXML, string applicableLocation)
		{
			string strAppLocation = ""; //applicable location to parse for
			if (applicableLocation != null)
			{
				strAppLocation = applicableLocation;
			}

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(sXML);

			//get dates
			System.Collections.Generic.List<TimeLayout> timeLayoutList = GetDates(doc, strAppLocation);
			// Only the first time layout drives the day count; other layouts are read but unused,
			// and an XML with no time-layout throws here.
			System.Collections.Generic.List<DateTime> forecastDates = timeLayoutList[0].Dates;

			//get max temps
			ArrayList arrMaxTemps = GetMaxTemps(doc, strAppLocation);

			//get min temps
			ArrayList arrMinTemps = GetMinTemps(doc, strAppLocation);

			//get pop
			ArrayList arrPoPs = GetPoPs(doc, strAppLocation);

			//weather desc
			ArrayList arrWeather = GetWeather(doc, strAppLocation);

			//icon links
			ArrayList arrIcons = GetIcons(doc, strAppLocation);

			// Each value list is indexed by the day number, so a day whose entry is missing or not
			// an int is dropped by the outer catch rather than failing the whole forecast.
			for (int ii = 0; ii < forecastDates.Count; ii++)
			{
				try
				{
					//create a new day
					ExtendedForecastDay day = new ExtendedForecastDay();

					//set date
					day.ForecastDate = forecastDates[ii];

					//set the max
					day.High = (int)arrMaxTemps[ii];

					//set min
					day.Low = (int)arrMinTemps[ii];

					//set pop
					day.PrecipProbability = (int)arrPoPs[ii * 2];

					//set weather desc
					try
					{
						day.Weather = arrWeather[ii].ToString();
					}
					catch
					{

					}

					//set icon link
					try
					{
						// The icon link is split at its last slash: "a/b/c.jpg" gives base "a/b/"
						// and name "c.jpg". A link with no slash gives an empty base and the whole
						// link as name.
						day.IconBase = arrIcons[ii].ToString().Substring(0, arrIcons[ii].ToString().LastIndexOf('/') + 1);
					}
					catch
					{
					}
					try
					{
						day.IconName = arrIcons[ii].ToString().Substring(arrIcons[ii].ToString().LastIndexOf('/') + 1);
					}
					catch
					{

					}

					//add to the list
					this.Add(day);
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Builds one TimeLayout per time-layout element; the location argument is not used for
		/// dates.
		/// </summary>
		private System.Collections.Generic.List<TimeLayout> GetDates(XmlDocument doc, string applicableLocation)
		{
			//create a new list, we are going to find all possible
			System.Collections.Generic.List<TimeLayout> timeLayoutList = new System.Collections.Generic.List<TimeLayout>();

			//find all time layouts
			XmlNodeList arrParamNodes = doc.SelectNodes("/dwml/data/time-layout");

			foreach (XmlNode nbdParams in arrParamNodes)
			{
				//create a new layout
				TimeLayout layout = new TimeLayout();

				//set layout key
				XmlNode layoutKeyNode = nbdParams.SelectSingleNode("layout-key");
				// A time layout without a layout-key child throws and aborts the whole
				// constructor.
				layout.Key = layoutKeyNode.InnerText;

				for (int ii = 0; ii < nbdParams.ChildNodes.Count; ii++)
				{
					//if these are start dates, add to the array
					if (nbdParams.ChildNodes[ii].Name.Equals("start-valid-time"))
					{

						// The text after the last '-' is cut off and 'T' becomes a space before
						// parsing, so "2010-05-01T06:00:00-05:00" becomes "2010-05-01 06:00:00". A
						// date that fails to parse is kept as DateTime.MinValue so later positions
						// still line up.
						try
						{
							//add to the list
							layout.Dates.Add(DateTime.Parse(nbdParams.ChildNodes[ii].InnerText.Replace("T", " ").Substring(0, nbdParams.ChildNodes[ii].InnerText.LastIndexOf("-"))));
						}
						catch
						{
							layout.Dates.Add(DateTime.MinValue);
						}
					}
				}

				//add the timelayout
				timeLayoutList.Add(layout);
			}

			//return the array
			return timeLayoutList;
		}

		/// <summary>
		/// Collects every value child of the maximum temperature element in order. A missing
		/// element throws, since the loop uses the selected node without a null check.
		/// </summary>
		private ArrayList GetMaxTemps(XmlDocument doc, string applicableLocation)
		{
			//create a new array list
			ArrayList arrMaxTemps = new ArrayList();

			//we want to find the maximum temps
			string strTemperatures = "/dwml/data/parameters/temperature[@type='maximum']";

			if (!applicableLocation.Equals(""))
			{
				strTemperatures = "/dwml/data/parameters[@applicable-location=" + XPathLiteral(applicableLocation) + "]/temperature[@type='maximum']";
			}

			//find the parameter, we want to get the max temps
			XmlNode arrParamNodes = doc.SelectSingleNode(strTemperatures);

			//get all values
			for (int jj = 0; jj < arrParamNodes.ChildNodes.Count; jj++)
			{
				//if this is a value
				if (arrParamNodes.ChildNodes[jj].Name.Equals("value"))
				{
					try
					{
						//parse and add to the list
						arrMaxTemps.Add(int.Parse(arrParamNodes.ChildNodes[jj].InnerText));
					}
					catch
					{
						// An unparseable value becomes int.MinValue instead of being skipped, so
						// positions keep matching the dates.
						arrMaxTemps.Add(int.MinValue);
					}
				}
			}

			//return the list
			return arrMaxTemps;
		}

		private ArrayList GetMinTemps(XmlDocument doc, string applicableLocation)
		{
			//create a new array list
			ArrayList arrMinTemps = new ArrayList();

			//we want to find the minimum temps
			string strTemperatures = "/dwml/data/parameters/temperature[@type='minimum']";

			if (!applicableLocation.Equals(""))
			{
				strTemperatures = "/dwml/data/parameters[@applicable-location=" + XPathLiteral(applicableLocation) + "]/temperature[@type='minimum']";
			}

			//find the parameter, we want to get the min temps
			XmlNode arrParamNodes = doc.SelectSingleNode(strTemperatures);

			//get all values
			for (int jj = 0; jj < arrParamNodes.ChildNodes.Count; jj++)
			{
				//if this is a value
				if (arrParamNodes.ChildNodes[jj].Name.Equals("value"))
				{
					try
					{
						//parse and add to the list
						arrMinTemps.Add(int.Parse(arrParamNodes.ChildNodes[jj].InnerText));
					}
					catch
					{
						// int.MinValue placeholder keeps this list aligned with the dates.
						arrMinTemps.Add(int.MinValue);
					}
				}
			}

			//return the list
			return arrMinTemps;
		}

		private ArrayList GetPoPs(XmlDocument doc, string applicableLocation)
		{
			//create a new array list
			ArrayList arrPoPs = new ArrayList();

			//we want to find the probability of precip
			string strPoPs = "/dwml/data/parameters/probability-of-precipitation";
			if (!applicableLocation.Equals(""))
			{
				strPoPs = "/dwml/data/parameters[@applicable-location=" + XPathLiteral(applicableLocation) + "]/probability-of-precipitation";
			}

			//find the parameter, we want to get the probabilities
			XmlNode arrParamNodes = doc.SelectSingleNode(strPoPs);

			//get all values
			for (int jj = 0; jj < arrParamNodes.ChildNodes.Count; jj++)
			{
				//if this is a value
				if (arrParamNodes.ChildNodes[jj].Name.Equals("value"))
				{
					try
					{
						//parse and add to the list
						arrPoPs.Add(int.Parse(arrParamNodes.ChildNodes[jj].InnerText));
					}
					catch
					{
						// int.MinValue placeholder keeps the paired positions aligned.
						arrPoPs.Add(int.MinValue);
					}
				}
			}

			//return the list
			return arrPoPs;
		}

		/// <summary>
		/// Unlike the temperature readers, a missing weather element yields an empty list instead
		/// of throwing.
		/// </summary>
		private ArrayList GetWeather(XmlDocument doc, string applicableLocation)
		{
			//create a new array list
			ArrayList arrWeathers = new ArrayList();

			try
			{

				//we want to find the weather conditions
				string strWeather = "/dwml/data/parameters/weather";
				if (!applicableLocation.Equals(""))
				{
					strWeather = "/dwml/data/parameters[@applicable-location=" + XPathLiteral(applicableLocation) + "]/weather";
				}

				//find the parameter
				XmlNode arrParamNodes = doc.SelectSingleNode(strWeather);

				//get all values
				for (int jj = 0; jj < arrParamNodes.ChildNodes.Count; jj++)
				{
					//if these are weather conditions
					if (arrParamNodes.ChildNodes[jj].Name.Equals("weather-conditions"))
					{
						try
						{
							//parse and add to the list
							arrWeathers.Add(arrParamNodes.ChildNodes[jj].Attributes["weather-summary"].InnerText);
						}
						catch
						{
							// A condition without a weather-summary attribute gets an empty
							// string, keeping positions aligned.
							arrWeathers.Add("");
						}
					}
				}
			}
			catch
			{
			}

			//return the list
			return arrWeathers;
		}

		/// <summary>
		/// A missing conditions-icon element yields an empty list; days then have no icon fields
		/// set.
		/// </summary>
		private ArrayList GetIcons(XmlDocument doc, string applicableLocation)
		{
			//create a new array list
			ArrayList arrIcons = new ArrayList();

			try
			{

				//we want to find the condition icons
				string strIcons = "/dwml/data/parameters/conditions-icon";
				if (!applicableLocation.Equals(""))
				{
					strIcons = "/dwml/data/parameters[@applicable-location=" + XPathLiteral(applicableLocation) + "]/conditions-icon";
				}

				//find the parameter
				XmlNode arrParamNodes = doc.SelectSingleNode(strIcons);

				//get all values
				for (int jj = 0; jj < arrParamNodes.ChildNodes.Count; jj++)
				{
					//if this is an icon link
					if (arrParamNodes.ChildNodes[jj].Name.Equals("icon-link"))
					{
						//parse and add to the list
						arrIcons.Add(arrParamNodes.ChildNodes[jj].InnerText);
					}
				}
			}
			catch
			{
			}

			//return the list
			return arrIcons;
		}

		/// <summary>
		/// Returns the value as an XPath string literal. XPath has no escape character, so a value
		/// holding both quote kinds is built with concat, putting each single quote in double
		/// quotes: a'b"c becomes concat('a', "'", 'b"c').
		/// </summary>
		private static string XPathLiteral(string value)
		{
			//quote the value so it can be used safely inside an XPath expression
			if (value.IndexOf('\'') < 0)
			{
				return "'" + value + "'";
			}

			if (value.IndexOf('"') < 0)
			{
				return "\"" + value + "\"";
			}

			return "concat('" + value.Replace("'", "', \"'\", '") + "')";
		}
	}
}
