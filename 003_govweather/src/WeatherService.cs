using System;
using System.Web.Services;
using System.Xml;
using System.Net;
using System.IO;
using System.Collections.Generic;
using gov.weather.www;
using Rss;

namespace gov.weather
{
	/// <summary>
	/// This is the primary class for interacting with the weather.gov web service from a .NET 
	/// desktop or server-side application.
	/// </summary>
	public class WeatherService
	{
    /// <summary>
    /// Sets or gets the maximum amount of time (in milliseconds) to wait for a response from the 
    /// web service.  The default value is 100000 (1 minute and 40 seconds).  Increase this value
    /// to more than 100000 if you know that you're on a slow connection and you're seeing timeout
    /// errors occur often.
    /// </summary>
    public int Timeout
    {
      // Proxies the SOAP client's timeout, so one value governs both the SOAP calls and the plain
      // HTTP fetches in GetXMLResponse.
      get { return service.Timeout; }
      set { service.Timeout = value; }
    }

		/// <summary>
		/// Number of days of extended forecast to request (up to 7)
		/// </summary>
		private const string NUM_DAYS = "7"; //7 days should be the max allowed

    /// <summary>
    /// Instance of the actual client web service
    /// </summary>
    ndfdXML2 service;

    /// <summary>
    /// Creates a new WeatherService instance
    /// </summary>
    public WeatherService()
    {
      // The subclass is used instead of the base client so every SOAP request goes out as HTTP 1.0
      // without keep-alive.
      service = new ndfdXML2();
    }

    /// <summary>
    /// Retrieves a list of available stations
    /// </summary>
    /// <returns>Collection of available stations</returns>
		public StationList GetAvailableStations()
		{
			string url = "http://www.weather.gov/data/current_obs/index.xml";
			string xml = GetXMLResponse(url);
			StationList stations = new StationList(xml);
			return stations;
		}

		/// <summary>
		/// Retrieves the current weather conditions for a station
		/// </summary>
		/// <param name="station_id">National Weather Service Station Identifier</param>
		/// <returns>Current weather conditions for a given station</returns>
		public CurrentConditions GetCurrentConditions(string station_id)
		{
			// Station ids are upper-cased before being placed in the file name, so "kdtw" and
			// "KDTW" request the same document.
			string url = "http://www.weather.gov/data/current_obs/" + station_id.ToUpper() + ".xml";
			CurrentConditions cc = GetCurrentConditionsByURL(url);
			return cc;
		}

    /// <summary>
    /// Retrieves the current weather conditions for a station
    /// </summary>
    ///	<param name="StationXMLUrl">URL reference to XML document of station current conditions</param>
    ///	<returns>Current weather conditions for a given station</returns>
    public CurrentConditions GetCurrentConditionsByURL(string StationXMLUrl)
    {
      string xml = GetXMLResponse(StationXMLUrl);
      CurrentConditions cc = new CurrentConditions(xml);
      return cc;
    }

		/// <summary>
		/// Retrieves the extended forecast for a particular zipcode
		/// </summary>
		/// <param name="ZipCode">Zip Code to retrieve forecast for</param>
		/// <returns>Extended forecast for a given Zipcode</returns>
		public ExtendedForecast GetForecast(string ZipCode)
		{
      // A single zip code yields one coordinate pair, which is then forecast through the lat/long
      // overload.
      string latLonList = service.LatLonListZipCode(ZipCode);
      LatLong ll = new LatLong(latLonList);
			return GetForecast(ll.Latitude, ll.Longitude);
		}

		/// <summary>
		/// Retrieves the extended forecast for a particular lat/long
		/// </summary>
		/// <param name="latitude">Latitude of location to retrieve forecast for</param>
		/// <param name="longitude">Longitude of location to retrieve forecast for</param>
		/// <returns>Extended forecast for a given location</returns>
		/// <remarks>
		/// This method only appears to return the extended forecast for the first location it's given, so
		/// we'll make sure to only send one set of coordinates in at a time.
		/// </remarks>
    public ExtendedForecast GetForecast(decimal latitude, decimal longitude)
    {
      string forecast = service.NDFDgenByDay(latitude, longitude, DateTime.Now, NUM_DAYS, formatType.Item24hourly);
      // An empty location key is passed because this response holds one location only.
      ExtendedForecast ef = new ExtendedForecast(forecast, "");
      return ef;
    }

    /// <summary>
    /// Returns extended forecasts for each of the provided zip codes
    /// </summary>
    /// <param name="ZipCodes">Comma separated string of zip codes to retrieve forecasts for</param>
    /// <returns>List of ExtendedForecasts for each zip code</returns>
    /// <remarks>
    /// For some reason, only the first forecast in the returned XML has valid lat/long values.
    /// The rest are set to 0.  We currently just pass 0's through to the ExtendedForecast instances
    /// and don't do anything with them.
    /// </remarks>
    public List<ExtendedForecast> GetForecasts(string ZipCodes)
    {
      List<ExtendedForecast> lst = new List<ExtendedForecast>();

      //Next get the latitude and longitudes for the zip codes
      string latLonList = service.LatLonListZipCode(ZipCodes);

      //Next read in the latitudes and longitudes into our lat/lon string
      XmlDocument doc = new XmlDocument();
      doc.LoadXml(latLonList);

      // Throws a NullReferenceException if the response has no latLonList element, for example
      // when no zip code resolves.
      XmlNode node = doc.SelectSingleNode("/dwml/latLonList");
      string latlon = node.InnerText;

      //Next get the extended forecasts for the zip codes
      string forecast = service.NDFDgenByDayLatLonList(latlon, DateTime.Now, NUM_DAYS, formatType.Item24hourly);
      XmlDocument doc2 = new XmlDocument();
      doc2.LoadXml(forecast);

      //Read in each location
      XmlNodeList location_keys = doc2.SelectNodes("/dwml/data/location/location-key");
			for (int i=0; i < location_keys.Count; i++)
			{
				// Every forecast is built from the full response document and selects its own
				// location by key, so list order follows the location-key order in that document.
				lst.Add(new ExtendedForecast(forecast, location_keys[i].InnerText));
			}

			return lst;
		}

    /// <summary>
    /// Returns all the weather warnings currently available for the zone specified
    /// For example, if zone = MI, you will get back all the warnings for the state of michigan (all zones)
    /// </summary>
    /// <param name="zone">Zone or county code </param>
    /// <returns>List of Warnings</returns>
    public WarningList GetWarnings(string zone)
		{
			WarningList wl = new WarningList();

      // An empty zone returns an empty list without any request; a null zone throws here.
      if (!zone.Equals(""))
      {
        string sURL = "";
        // A two-character zone is taken as a state code and uses the lower-case state feed;
        // anything longer is sent as an upper-case zone or county code.
        if (zone.Length == 2)
        {
          sURL = "http://weather.gov/alerts/" + zone.ToLower() + ".rss";
        }
        else
        {
          sURL = "http://weather.gov/alerts/wwazrssget.php?zone=" + zone.ToUpper();
        } //if

        string sFeedXml = GetXMLResponse(sURL);
        StringReader sr = new StringReader(sFeedXml);
        RssFeed rssFeed = RssFeed.Read(sr);
        // Assumes the feed has at least one channel; only the first channel is read.
        DateTime lastBuild = rssFeed.Channels[0].LastBuildDate;

        //The time that comes back form NWS server is in GMT, so it is turned into local time.
        wl.LastModified = lastBuild.ToLocalTime();

        foreach (RssItem ri in rssFeed.Channels[0].Items)
        {
          // Throws if an item has no link.
          Warning w = new Warning(ri.Title, ri.Link.AbsoluteUri);
          wl.Add(w);
        } //foreach
      } //if

			return wl;
		}

		/// <summary>
		/// Returns the text response from the webrequest
		/// </summary>
    /// <param name="sURL">URL to retrieve response from</param>
    /// <returns>Text response from url sent</returns>
    private string GetXMLResponse(string sURL)
    {
      HttpWebRequest req = (HttpWebRequest)WebRequest.Create(sURL);
      // Uses the same timeout as the SOAP client.
      req.Timeout = Timeout;
      WebResponse resp = req.GetResponse();
      string sResponse;
      try
      {
        Stream stream = resp.GetResponseStream();
        // The body is decoded as UTF-8, which reads ASCII text unchanged.
        System.Text.Encoding encode = System.Text.Encoding.UTF8;
        StreamReader sr = new StreamReader(stream, encode);

        sResponse = sr.ReadToEnd();
        sr.Close();
        stream.Close();
      }
      finally
      {
        // The response is closed also when reading fails, so that its connection is released.
        resp.Close();
      }

      return sResponse;
    }
	}
}
