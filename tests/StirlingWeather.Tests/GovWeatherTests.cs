/*
 * Checks the gov.weather readers on documents written inline: the station index, a current
 * observation (also read under a culture that writes decimal commas), a forecast document with two
 * locations, a coordinate list, a warning list written to a cache file and read back, and a
 * warnings request for an empty zone. The assembly attribute runs every test in this assembly one
 * at a time, because tests change shared state such as the default web proxy, a registry value and
 * the program's own folder, and a parallel test would see those changes.
 */
using System;
using System.IO;
using gov.weather;
using net.ralvarix.StirlingWeather.Library;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StirlingWeather.Tests
{
    /// <summary>
    /// gov.weather's reading of the service documents, each on a small document written here.
    /// </summary>
    public class GovWeatherTests
    {
        /// <summary>
        /// Three stations in two states. States holds each state once, so the two MI stations give
        /// a single MI entry. GetStationsByState gives one state's stations as their ToString shows
        /// them, here their names, in the order the index lists them.
        /// </summary>
        [Fact]
        public void StationListReadsStatesAndStationsFromTheIndex()
        {
            StationList list = new StationList(
                "<wx_station_index>" +
                "<station><station_id>KORD</station_id><state>IL</state><station_name>Chicago</station_name><xml_url>http://x/KORD.xml</xml_url></station>" +
                "<station><station_id>KDTW</station_id><state>MI</state><station_name>Detroit</station_name><xml_url>http://x/KDTW.xml</xml_url></station>" +
                "<station><station_id>KGRR</station_id><state>MI</state><station_name>Grand Rapids</station_name><xml_url>http://x/KGRR.xml</xml_url></station>" +
                "</wx_station_index>");

            Assert.Equal(new[] { "IL", "MI" }, list.States.ToArray());
            Assert.Equal(new[] { "Detroit", "Grand Rapids" }, Array.ConvertAll(list.GetStationsByState("MI").ToArray(), s => s.ToString()));
            // Each station keeps its own xml_url, so the lookup by id returns the right row and
            // not just the first row of its state.
            Assert.Equal("http://x/KDTW.xml", list.GetStation("KDTW").XmlUrl);
            // An id missing from the index gives null, not an exception.
            Assert.Null(list.GetStation("KXXX"));
        }

        /// <summary>
        /// A number the feed writes as n/a and an element it leaves out both read as int.MinValue.
        /// The observation time comes from the RFC 822 element, not from the free-text one, whose
        /// time of day differs.
        /// </summary>
        [Fact]
        public void CurrentConditionsMarksMissingNumbersAndTakesTheRfc822Time()
        {
            CurrentConditions cc = new CurrentConditions(
                "<current_observation><temp_f>30</temp_f><relative_humidity>n/a</relative_humidity>" +
                "<observation_time>Last Updated on Dec 13 2026, 9:00 am EST</observation_time>" +
                "<observation_time_rfc822>Sun, 13 Dec 2026 10:53:00 -0500</observation_time_rfc822></current_observation>");

            Assert.Equal(30, cc.TempF);
            Assert.Equal(int.MinValue, cc.RelativeHumidity);
            Assert.Equal(int.MinValue, cc.WindChillF);
            // The -0500 offset is applied and the result converted to the machine's local time, so
            // the comparison holds in any time zone.
            Assert.Equal(new DateTimeOffset(2026, 12, 13, 10, 53, 0, TimeSpan.FromHours(-5)).LocalDateTime, cc.ObservationDateTime);

            // The feed's decimal points, read where the culture writes a comma.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under de-DE the dot is the group separator, so a culture-bound parse of 29.98 would
            // give 2998. These asserts show the reading ignores the thread culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                cc = new CurrentConditions(
                    "<current_observation><wind_mph>8.1</wind_mph><pressure_in>29.98</pressure_in><visibility_mi>10.00</visibility_mi></current_observation>");

                Assert.Equal(8.1f, cc.WindMPH);
                Assert.Equal(29.98f, cc.PressureIn);
                Assert.Equal(10f, cc.Visibility);
            }
            finally
            {
                // Restored in finally, so a failed assert does not leave de-DE on this thread for
                // later tests.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Two time layouts and two parameter sets. The 24-hour layout has two starts and the
        /// 12-hour one has three. point1's second minimum is xsi:nil, its precipitation has four
        /// 12-hour values, and only point1 has weather and icons.
        /// </summary>
        private const string Dwml =
            "<dwml xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'><data>" +
            "<time-layout><layout-key>k-p24h-n2-1</layout-key>" +
            "<start-valid-time>2026-12-13T06:00:00-05:00</start-valid-time><start-valid-time>2026-12-14T06:00:00-05:00</start-valid-time></time-layout>" +
            "<time-layout><layout-key>k-p12h-n4-2</layout-key><start-valid-time>2026-12-13T06:00:00-05:00</start-valid-time>" +
            "<start-valid-time>2026-12-13T18:00:00-05:00</start-valid-time><start-valid-time>2026-12-14T06:00:00-05:00</start-valid-time></time-layout>" +
            "<parameters applicable-location='point1'>" +
            "<temperature type='maximum'><value>31</value><value>35</value></temperature>" +
            "<temperature type='minimum'><value>20</value><value xsi:nil='true'/></temperature>" +
            "<probability-of-precipitation><value>60</value><value>30</value><value>10</value><value>0</value></probability-of-precipitation>" +
            "<weather><weather-conditions weather-summary='Snow Showers'/><weather-conditions weather-summary='Sunny'/></weather>" +
            "<conditions-icon><icon-link>http://www.nws.noaa.gov/weather/images/fcicons/sn60.jpg</icon-link><icon-link>http://www.nws.noaa.gov/weather/images/fcicons/skc.jpg</icon-link></conditions-icon>" +
            "</parameters>" +
            "<parameters applicable-location='point2'>" +
            "<temperature type='maximum'><value>90</value><value>91</value></temperature>" +
            "<temperature type='minimum'><value>70</value><value>71</value></temperature>" +
            "<probability-of-precipitation><value>0</value><value>0</value><value>0</value><value>0</value></probability-of-precipitation>" +
            "</parameters></data></dwml>";

        /// <summary>
        /// The days follow the first time layout, the 24-hour one with two starts, not the 12-hour
        /// one with three. Day n takes precipitation value 2n, so day 0 gets 60 and day 1 gets the
        /// third value, 10, not the second, 30. The nil minimum reads as int.MinValue. The icon
        /// address is split at its last slash into a base and a file name.
        /// </summary>
        [Fact]
        public void ExtendedForecastReadsTheDaysOfTheFirstTimeLayout()
        {
            ExtendedForecast forecast = new ExtendedForecast(Dwml, "point1");

            Assert.Equal(2, forecast.Count);
            ExtendedForecastDay first = (ExtendedForecastDay)forecast[0];
            ExtendedForecastDay second = (ExtendedForecastDay)forecast[1];
            // 06:00 at -05:00 equals a plain 06:00, so the clock time is kept as written. The RFC
            // 822 time above, by contrast, is converted.
            Assert.Equal(new DateTime(2026, 12, 13, 6, 0, 0), first.ForecastDate);
            Assert.Equal(new DateTime(2026, 12, 14, 6, 0, 0), second.ForecastDate);
            Assert.Equal(31, first.High);
            Assert.Equal(20, first.Low);
            Assert.Equal(int.MinValue, second.Low);
            Assert.Equal(60, first.PrecipProbability);
            Assert.Equal(10, second.PrecipProbability);
            Assert.Equal("Snow Showers", first.Weather);
            Assert.Equal("http://www.nws.noaa.gov/weather/images/fcicons/", first.IconBase);
            Assert.Equal("sn60.jpg", first.IconName);
        }

        /// <summary>
        /// point2 gives its own values on the same layout. With no weather element of its own,
        /// Weather stays null.
        /// </summary>
        [Fact]
        public void ExtendedForecastPicksTheParametersOfItsLocation()
        {
            ExtendedForecast forecast = new ExtendedForecast(Dwml, "point2");

            Assert.Equal(2, forecast.Count);
            Assert.Equal(90, ((ExtendedForecastDay)forecast[0]).High);
            Assert.Equal(71, ((ExtendedForecastDay)forecast[1]).Low);
            Assert.Null(((ExtendedForecastDay)forecast[0]).Weather);
        }

        [Fact]
        public void LatLongReadsTheFirstPair()
        {
            // Only the first of the space-separated pairs is read, and it is read as decimals.
            LatLong ll = new LatLong("<dwml><latLonList>42.23,-83.33 41.98,-87.90</latLonList></dwml>");

            Assert.Equal(42.23m, ll.Latitude);
            Assert.Equal(-83.33m, ll.Longitude);
        }

        /// <summary>
        /// The list and its LastModified go out through Cache.CacheObject and come back from
        /// Cache.LoadObject. Each call is given the Type array it needs for the list's items.
        /// </summary>
        [Fact]
        public void WarningListSurvivesTheCacheFile()
        {
            WarningList warnings = new WarningList();
            warnings.LastModified = new DateTime(2026, 12, 13, 10, 53, 0);
            warnings.Add(new Warning("Winter Storm Warning", "http://www.weather.gov/alerts/mi.html#MIZ076"));
            string file = Path.GetTempFileName();

            Cache.CacheObject(file, warnings, new Type[] { typeof(WarningList), typeof(Warning) });
            WarningList read = (WarningList)Cache.LoadObject(file, typeof(WarningList), new Type[] { typeof(Warning) });
            // Deleted before the asserts, so a failing assert leaves no temporary file behind.
            File.Delete(file);

            // LastModified is a separate property from the items, so it must survive the round
            // trip by itself.
            Assert.Equal(warnings.LastModified, read.LastModified);
            Assert.Equal(1, read.Count);
            foreach (Warning w in read)
            {
                Assert.Equal("Winter Storm Warning", w.Text);
                Assert.Equal("http://www.weather.gov/alerts/mi.html#MIZ076", w.Link);
            }
        }

        /// <summary>
        /// GetWarnings with an empty zone gives an empty list. Passing with the proxy below shows
        /// that no request was made.
        /// </summary>
        [Fact]
        public void GetWarningsOfNoZoneIsEmptyWithoutARequest()
        {
            // No server answers at this proxy, so any request would throw.
            System.Net.IWebProxy proxy = System.Net.WebRequest.DefaultWebProxy;
            System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy("http://localhost:9/");
            try
            {
                Assert.Equal(0, new WeatherService().GetWarnings("").Count);
            }
            finally
            {
                // DefaultWebProxy is process-wide, so the old proxy is put back even when the
                // assert fails.
                System.Net.WebRequest.DefaultWebProxy = proxy;
            }
        }
    }
}
