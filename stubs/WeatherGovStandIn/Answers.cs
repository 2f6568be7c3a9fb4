// Stand-in for the weather.gov services: computes each answer from the request and
// StandInData.xml - the station index, current observations, the NDFD SOAP service (LatLonListZipCode,
// NDFDgenByDay, NDFDgenByDayLatLonList), the alert feeds and blank icon and radar images.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;

namespace WeatherGovStandIn
{
    public class Answer
    {
        public string Status;
        public string ContentType;
        public byte[] Body;

        public Answer(string status, string contentType, string body)
            : this(status, contentType, Encoding.UTF8.GetBytes(body))
        {
        }

        public Answer(string status, string contentType, byte[] body)
        {
            Status = status;
            ContentType = contentType;
            Body = body;
        }
    }

    public class Answers
    {
        private const string NdfdNamespace = "http://www.weather.gov/forecasts/xml/DWMLgen/wsdl/ndfdXML.wsdl";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        private readonly XmlDocument data;

        public Answers(XmlDocument data)
        {
            this.data = data;
        }

        public Answer Get(string method, Uri uri, string body)
        {
            string path = uri.AbsolutePath;
            string file = path.Substring(path.LastIndexOf('/') + 1);
            string name = Path.GetFileNameWithoutExtension(file);

            if (path.EndsWith("/current_obs/index.xml"))
                return Xml(StationIndex());
            if (path.Contains("/current_obs/") && file.EndsWith(".xml"))
            {
                XmlElement station = Find("station", "id", name.ToUpper());
                return station == null ? NotFound() : Xml(Observation(station));
            }
            if (path.EndsWith("/ndfdXMLserver.php") && method == "POST")
                return Soap(body);
            if (path.StartsWith("/alerts/") && file == "wwazrssget.php" && uri.Query.StartsWith("?zone="))
                return Xml(Alerts(uri.Query.Substring(6).ToUpper(), "@zone"));
            if (path.StartsWith("/alerts/") && file.EndsWith(".rss") && name.Length == 2)
                return Xml(Alerts(name.ToUpper(), "substring(@zone, 1, 2)"));
            if (path.Contains("/fcicons/") && KnownIcon(name.TrimEnd("0123456789".ToCharArray())))
                return Image(55, 58, ImageFormat.Jpeg, "image/jpeg");
            if (path.Contains("/RadarImg/") && (" " + data.SelectSingleNode("/standin/radar/@names").Value + " ").Contains(" " + file + " "))
                return Image(600, 550, ImageFormat.Gif, "image/gif");
            return NotFound();
        }

        private string StationIndex()
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<wx_station_index>\n");
            foreach (XmlElement s in data.SelectNodes("/standin/station"))
            {
                string id = s.GetAttribute("id");
                xml.Append("  <station>").Append(El("station_id", id)).Append(El("state", s.GetAttribute("state")))
                    .Append(El("station_name", s.GetAttribute("name"))).Append(El("latitude", s.GetAttribute("lat")))
                    .Append(El("longitude", s.GetAttribute("lon")))
                    .Append(El("html_url", "http://weather.noaa.gov/weather/current/" + id + ".html"))
                    .Append(El("rss_url", "http://www.weather.gov/xml/current_obs/" + id + ".rss"))
                    .Append(El("xml_url", "http://www.weather.gov/xml/current_obs/" + id + ".xml")).Append("</station>\n");
            }
            return xml.Append("</wx_station_index>\n").ToString();
        }

        private string Observation(XmlElement s)
        {
            string id = s.GetAttribute("id");
            double t = Number(s, "temp_f");
            double rh = Number(s, "humidity");
            double wind = Number(s, "wind_mph");
            double pressure = Number(s, "pressure_in");
            string millibars = (pressure * 33.8639).ToString("0.0", inv);
            int degrees = (int)Number(s, "wind_deg");
            string direction = new string[] { "North", "Northeast", "East", "Southeast", "South", "Southwest", "West", "Northwest" }[(degrees + 22) % 360 / 45];

            // Dew point by the Magnus formula, from the temperature and the relative humidity.
            double tc = (t - 32) * 5 / 9;
            double gamma = Math.Log(rh / 100) + 17.625 * tc / (243.04 + tc);
            double dewpoint = 243.04 * gamma / (17.625 - gamma) * 9 / 5 + 32;
            // NWS wind chill, for 50 F or less and wind above 3 MPH.
            double? windchill = null;
            if (t <= 50 && wind > 3)
                windchill = 35.74 + 0.6215 * t - 35.75 * Math.Pow(wind, 0.16) + 0.4275 * t * Math.Pow(wind, 0.16);
            // NWS heat index (Rothfusz regression), for 80 F or more.
            double? heatIndex = null;
            if (t >= 80)
                heatIndex = -42.379 + 2.04901523 * t + 10.14333127 * rh - 0.22475541 * t * rh - 0.00683783 * t * t
                    - 0.05481717 * rh * rh + 0.00122874 * t * t * rh + 0.00085282 * t * rh * rh - 0.00000199 * t * t * rh * rh;

            // The observation is a few minutes old, in the station's own zone.
            DateTime utc = DateTime.UtcNow.AddMinutes(-7);
            TimeSpan offset = TimeSpan.FromHours(Number(s, "offset"));
            DateTimeOffset observed = new DateTimeOffset(utc.Year, utc.Month, utc.Day, utc.Hour, utc.Minute, 0, TimeSpan.Zero).ToOffset(offset);
            string zone = (offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString("hhmm");

            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\n<current_observation version=\"1.0\">\n");
            // The gust is always NA here, whereas the weather.gov feed gives a speed whenever a
            // gust was reported.
            xml.Append(El("credit", "NOAA's National Weather Service")).Append(El("credit_URL", "http://weather.gov/"))
                .Append(El("suggested_pickup", "15 minutes after the hour")).Append(El("suggested_pickup_period", "60"))
                .Append(El("location", s.GetAttribute("name") + ", " + s.GetAttribute("state"))).Append(El("station_id", id))
                .Append(El("latitude", s.GetAttribute("lat"))).Append(El("longitude", s.GetAttribute("lon")))
                .Append(El("observation_time", "Last Updated on " + observed.ToString("MMM d yyyy, h:mm ", inv) +
                    observed.ToString("tt", inv).ToLower() + " " + s.GetAttribute("tz")))
                .Append(El("observation_time_rfc822", observed.ToString("ddd, dd MMM yyyy HH:mm:ss ", inv) + zone))
                .Append(El("weather", s.GetAttribute("weather")))
                .Append(Temperatures("temperature_string", "temp_f", "temp_c", t))
                .Append(El("relative_humidity", rh.ToString(inv)))
                .Append(El("wind_string", wind == 0 ? "Calm" : "From the " + direction + " at " + wind.ToString(inv) + " MPH"))
                .Append(El("wind_dir", direction)).Append(El("wind_degrees", degrees.ToString(inv)))
                .Append(El("wind_mph", wind.ToString(inv))).Append(El("wind_gust_mph", "NA"))
                .Append(El("pressure_string", pressure.ToString("0.00", inv) + "\" (" + millibars + " mb)"))
                .Append(El("pressure_mb", millibars)).Append(El("pressure_in", pressure.ToString("0.00", inv)))
                .Append(Temperatures("dewpoint_string", "dewpoint_f", "dewpoint_c", dewpoint))
                .Append(Temperatures("heat_index_string", "heat_index_f", "heat_index_c", heatIndex))
                .Append(Temperatures("windchill_string", "windchill_f", "windchill_c", windchill))
                .Append(El("visibility_mi", s.GetAttribute("visibility")))
                .Append(El("icon_url_base", "http://weather.gov/weather/images/fcicons/")).Append(El("icon_url_name", s.GetAttribute("icon") + ".jpg"))
                .Append(El("two_day_history_url", "http://www.weather.gov/data/obhistory/" + id + ".html"))
                .Append(El("ob_url", "http://www.nws.noaa.gov/data/METAR/" + id + ".1.txt"))
                .Append(El("disclaimer_url", "http://weather.gov/disclaimer.html"))
                .Append(El("copyright_url", "http://weather.gov/disclaimer.html"))
                .Append(El("privacy_policy_url", "http://weather.gov/notice.html"));
            return xml.Append("</current_observation>\n").ToString();
        }

        /// <summary>
        /// "30 F (-1 C)" with its F and C elements, or "NA" in all three where there is no value.
        /// </summary>
        private static string Temperatures(string text, string f, string c, double? fahrenheit)
        {
            if (fahrenheit == null)
                return El(text, "NA") + El(f, "NA") + El(c, "NA");
            long tf = (long)Math.Round(fahrenheit.Value, MidpointRounding.AwayFromZero);
            long tc = (long)Math.Round((fahrenheit.Value - 32) * 5 / 9, MidpointRounding.AwayFromZero);
            return El(text, tf + " F (" + tc + " C)") + El(f, tf.ToString(inv)) + El(c, tc.ToString(inv));
        }

        private string Alerts(string code, string match)
        {
            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<rss version=\"2.0\">\n<channel>\n");
            // lastBuildDate is always the time of the request here, not the time the alerts were
            // last built as in the weather.gov feed, and the items come only from the data's alert
            // elements that match the code.
            xml.Append(El("title", "Current Watches, Warnings and Advisories for " + code + " Issued by the National Weather Service"))
                .Append(El("link", "http://www.weather.gov/alerts/"))
                .Append(El("lastBuildDate", DateTime.UtcNow.ToString("ddd, dd MMM yyyy HH:mm:ss", inv) + " GMT")).Append("\n");
            foreach (XmlElement a in data.SelectNodes("/standin/alert[" + match + "='" + code.Replace("'", "") + "']"))
            {
                xml.Append("<item>").Append(El("title", a.GetAttribute("title"))).Append(El("link", a.GetAttribute("link"))).Append("</item>\n");
            }
            return xml.Append("</channel>\n</rss>\n").ToString();
        }

        private Answer Soap(string body)
        {
            XmlDocument request = new XmlDocument();
            request.LoadXml(body);
            XmlNode call = request.GetElementsByTagName("Body", SoapNamespace)[0].SelectSingleNode("*");
            try
            {
                switch (call.LocalName)
                {
                    case "LatLonListZipCode":
                        StringBuilder list = new StringBuilder();
                        foreach (string zip in Param(call, "zipCodeList").Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            XmlElement z = Find("zip", "code", zip);
                            if (z == null)
                                throw new ArgumentException("Unknown ZIP code " + zip + ".");
                            list.Append(list.Length > 0 ? " " : "").Append(z.GetAttribute("lat")).Append(",").Append(z.GetAttribute("lon"));
                        }
                        return SoapResult(call.LocalName, "listLatLonOut", "<?xml version='1.0'?><dwml version='1.0'><latLonList>" + list + "</latLonList></dwml>");
                    case "NDFDgenByDay":
                        return SoapResult(call.LocalName, "dwmlByDayOut", Forecast(Param(call, "latitude") + "," + Param(call, "longitude"), call));
                    case "NDFDgenByDayLatLonList":
                        return SoapResult(call.LocalName, "dwmlByDayOut", Forecast(Param(call, "listLatLon"), call));
                    default:
                        throw new ArgumentException("Unknown operation " + call.LocalName + ".");
                }
            }
            catch (Exception ex)
            {
                return new Answer("500 Internal Server Error", "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                    "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"" + SoapNamespace + "\"><SOAP-ENV:Body><SOAP-ENV:Fault>" +
                    El("faultcode", "SOAP-ENV:Server") + El("faultstring", ex.Message) + "</SOAP-ENV:Fault></SOAP-ENV:Body></SOAP-ENV:Envelope>");
            }
        }

        private static Answer SoapResult(string operation, string part, string result)
        {
            return new Answer("200 OK", "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"" + SoapNamespace + "\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
                "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" SOAP-ENV:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" +
                "<SOAP-ENV:Body><ns1:" + operation + "Response xmlns:ns1=\"" + NdfdNamespace + "\"><" + part + " xsi:type=\"xsd:string\">" +
                SecurityElement.Escape(result) + "</" + part + "></ns1:" + operation + "Response></SOAP-ENV:Body></SOAP-ENV:Envelope>");
        }

        /// <summary>
        /// DWML by day, numDays days from startDate, one location for each "lat,lon" point of the
        /// space separated list, each forecast from the station nearest to it. The time layouts,
        /// 24-hourly then 12-hourly, are in the zone of the first point's station.
        /// </summary>
        private string Forecast(string points, XmlNode call)
        {
            DateTime start = DateTime.ParseExact(Param(call, "startDate").Substring(0, 10), "yyyy-MM-dd", inv);
            int days = int.Parse(Param(call, "numDays"), inv);
            List<XmlElement> stations = new List<XmlElement>();
            StringBuilder locations = new StringBuilder();
            foreach (string point in points.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] latLon = point.Split(',');
                stations.Add(Nearest(double.Parse(latLon[0], inv), double.Parse(latLon[1], inv)));
                locations.Append("<location><location-key>point" + stations.Count + "</location-key><point latitude=\"" + latLon[0] +
                    "\" longitude=\"" + latLon[1] + "\"/></location>\n");
            }

            TimeSpan offset = TimeSpan.FromHours(Number(stations[0], "offset"));
            StringBuilder daily = new StringBuilder("<time-layout time-coordinate=\"local\" summarization=\"24hourly\"><layout-key>k-p24h-n" + days + "-1</layout-key>");
            StringBuilder halfDaily = new StringBuilder("<time-layout time-coordinate=\"local\" summarization=\"12hourly\"><layout-key>k-p12h-n" + (days * 2) + "-2</layout-key>");
            for (int i = 0; i < days; i++)
            {
                daily.Append(Period(start.AddDays(i).AddHours(6), 24, offset));
                halfDaily.Append(Period(start.AddDays(i).AddHours(6), 12, offset)).Append(Period(start.AddDays(i).AddHours(18), 12, offset));
            }

            StringBuilder xml = new StringBuilder("<?xml version=\"1.0\"?>\n<dwml version=\"1.0\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\n<data>\n");
            xml.Append(locations).Append(daily).Append("</time-layout>\n").Append(halfDaily).Append("</time-layout>\n");
            for (int p = 0; p < stations.Count; p++)
            {
                string[] outlook = stations[p].GetAttribute("outlook").Split(';');
                double temperature = Number(stations[p], "temp_f");
                StringBuilder highs = new StringBuilder(), lows = new StringBuilder(), pops = new StringBuilder();
                StringBuilder weather = new StringBuilder(), icons = new StringBuilder();
                for (int i = 0; i < days; i++)
                {
                    string[] day = outlook[i % outlook.Length].Split(':');
                    // The highs are made up from the station's current temperature rather than
                    // forecast as NDFD does: for temp_f 40, days 0 to 4 give 38, 41, 44, 40, 43,
                    // and the outlook entries repeat from the first once the days outnumber them.
                    int high = (int)temperature + (i * 3) % 7 - 2;
                    int pop = int.Parse(day[2], inv);
                    highs.Append(El("value", high.ToString(inv)));
                    // The last night lies past the end of the forecast, so its low is missing.
                    lows.Append(i == days - 1 ? "<value xsi:nil=\"true\"/>" : El("value", (high - 10 - i % 3).ToString(inv)));
                    // The second 12-hour chance is derived with integer division instead of
                    // forecast on its own, so a pop of 45 gives 45 for the day and 20 for the
                    // night.
                    pops.Append(El("value", pop.ToString(inv))).Append(El("value", (pop / 20 * 10).ToString(inv)));
                    weather.Append("<weather-conditions weather-summary=\"" + SecurityElement.Escape(day[0]) + "\"/>");
                    icons.Append(El("icon-link", "http://www.nws.noaa.gov/weather/images/fcicons/" + day[1] + (pop > 0 ? day[2] : "") + ".jpg"));
                }
                xml.Append("<parameters applicable-location=\"point" + (p + 1) + "\">\n")
                    .Append("<temperature type=\"maximum\" units=\"Fahrenheit\" time-layout=\"k-p24h-n" + days + "-1\"><name>Daily Maximum Temperature</name>" + highs + "</temperature>\n")
                    .Append("<temperature type=\"minimum\" units=\"Fahrenheit\" time-layout=\"k-p24h-n" + days + "-1\"><name>Daily Minimum Temperature</name>" + lows + "</temperature>\n")
                    .Append("<probability-of-precipitation type=\"12 hour\" units=\"percent\" time-layout=\"k-p12h-n" + (days * 2) + "-2\"><name>12 Hourly Probability of Precipitation</name>" + pops + "</probability-of-precipitation>\n")
                    .Append("<weather time-layout=\"k-p24h-n" + days + "-1\"><name>Weather Type, Coverage, and Intensity</name>" + weather + "</weather>\n")
                    .Append("<conditions-icon type=\"forecast-NWS\" time-layout=\"k-p24h-n" + days + "-1\"><name>Conditions Icons</name>" + icons + "</conditions-icon>\n")
                    .Append("</parameters>\n");
            }
            return xml.Append("</data>\n</dwml>\n").ToString();
        }

        private static string Period(DateTime start, int hours, TimeSpan offset)
        {
            string zone = (offset < TimeSpan.Zero ? "-" : "+") + offset.Duration().ToString("hh\\:mm");
            return El("start-valid-time", start.ToString("yyyy-MM-dd'T'HH:mm:ss", inv) + zone) +
                El("end-valid-time", start.AddHours(hours).ToString("yyyy-MM-dd'T'HH:mm:ss", inv) + zone);
        }

        private XmlElement Nearest(double lat, double lon)
        {
            XmlElement nearest = null;
            double best = double.MaxValue;
            foreach (XmlElement s in data.SelectNodes("/standin/station"))
            {
                // NDFD answers for the grid point itself, while here a point takes the whole
                // forecast of one station, the first in data order when two are equally close.
                double d = Math.Pow(Number(s, "lat") - lat, 2) + Math.Pow(Number(s, "lon") - lon, 2);
                if (d < best)
                {
                    best = d;
                    nearest = s;
                }
            }
            return nearest;
        }

        /// <summary>
        /// An icon that a station shows now or in its outlook.
        /// </summary>
        private bool KnownIcon(string icon)
        {
            foreach (XmlElement s in data.SelectNodes("/standin/station"))
            {
                if (s.GetAttribute("icon") == icon || s.GetAttribute("outlook").Contains(":" + icon + ":"))
                    return true;
            }
            return false;
        }

        private XmlElement Find(string element, string attribute, string value)
        {
            foreach (XmlElement e in data.SelectNodes("/standin/" + element))
            {
                if (e.GetAttribute(attribute) == value)
                    return e;
            }
            return null;
        }

        private static string Param(XmlNode call, string name)
        {
            XmlNode node = call.SelectSingleNode("*[local-name()='" + name + "']");
            if (node == null)
                throw new ArgumentException("Missing parameter " + name + ".");
            return node.InnerText.Trim();
        }

        private static double Number(XmlElement e, string attribute)
        {
            return double.Parse(e.GetAttribute(attribute), inv);
        }

        private static string El(string name, string value)
        {
            return "<" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">";
        }

        private static Answer Xml(string body)
        {
            return new Answer("200 OK", "text/xml", body);
        }

        private static Answer NotFound()
        {
            return new Answer("404 Not Found", "text/html", "<html><body>Not Found</body></html>");
        }

        /// <summary>
        /// A blank placeholder image.
        /// </summary>
        private static Answer Image(int width, int height, ImageFormat format, string contentType)
        {
            using (Bitmap bmp = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.White);
                bmp.Save(ms, format);
                return new Answer("200 OK", contentType, ms.ToArray());
            }
        }
    }
}
