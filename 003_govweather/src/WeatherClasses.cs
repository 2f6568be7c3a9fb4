using System;
using System.Web.Services;
using System.Net;

namespace gov.weather
{
  /// <summary>
  /// Plain holder for one day of an extended forecast. It does no parsing or validation.
  /// </summary>
  public class ExtendedForecastDay
  {
    #region Constructor
    
    /// <summary>
    /// Creates a new ExtendedForecastDay instance
    /// </summary>
    public ExtendedForecastDay()
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Forecast date
    /// </summary>
    private DateTime forecastDate;
    public DateTime ForecastDate
    {
      get { return forecastDate; }
      set { forecastDate = value; }
    }

    /// <summary>
    /// Forecasted high temp (Fahrenheit)
    /// </summary>
    private int high;
    /// <summary>
    /// Fahrenheit, as the field comment states; nothing here converts or checks the range.
    /// </summary>
    public int High
    {
      get { return high; }
      set { high = value; }
    }

    /// <summary>
    /// Forecasted low temp (Fahrenheit)
    /// </summary>
    private int low;
    public int Low
    {
      get { return low; }
      set { low = value; }
    }

    /// <summary>
    /// Chance of precipitation (0-100)
    /// </summary>
    private int precip;
    /// <summary>
    /// Expected range is 0 to 100, but the setter accepts any int.
    /// </summary>
    public int PrecipProbability
    {
      get { return precip; }
      set { precip = value; }
    }

    /// <summary>
    /// Weather forecast for this day
    /// </summary>
    private string weather;
    public string Weather
    {
      get { return this.weather; }
      set { this.weather = value; }
    }

    /// <summary>
    /// Base for predefined icon image (day or night....)
    /// </summary>
    private string iconBase;
    /// <summary>
    /// IconBase and IconName are stored separately so the caller can combine them into an icon
    /// path.
    /// </summary>
    public string IconBase
    {
      get { return iconBase; }
      set { iconBase = value; }
    }

    /// <summary>
    /// Additional detail to be added to the base for the icon
    /// </summary>
    private string iconName;
    public string IconName
    {
      get { return iconName; }
      set { iconName = value; }
    }

    #endregion
  }
}


namespace gov.weather.www
{
  /// <summary>
  /// Extends the ndfdXML class with a custom GetWebRequest method
  /// </summary>
  /// <remarks>
  /// The purpose of this is to eliminate the automatic inclusion of a KeepAlive
  /// header as well as HTTP 1.1 from the WebRequest because it's causing problems
  /// for our server.  We only want the server to send back a packet for this
  /// request and not keep the connection open at all.
  /// <para>
  /// Yes, connection pooling would be nice, but that'd also require us to keep one
  /// object around all the time, which we'd like to be able to make calls when we
  /// feel like and have it close immediately after.
  /// </para>
  /// </remarks>
  public class ndfdXML2 : ndfdXML
  {
    protected override WebRequest GetWebRequest(Uri uri)
    {
      // The cast assumes the base client builds an HttpWebRequest; any other request type throws
      // InvalidCastException.
      HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(uri);
      request.ProtocolVersion = System.Net.HttpVersion.Version10;
      request.KeepAlive = false;
      // A new random connection group per request stops the request from sharing a pooled
      // connection, so each SOAP call gets its own connection that closes when the call ends.
      request.ConnectionGroupName = Guid.NewGuid().ToString();

      return request;
    }
  }
}
