/*
 * Runs xUnit tests of the gov.weather WeatherService calls and of the Library's Weather class
 * against a StandInServer running in this process. StandIn starts that server once and points the
 * process-wide default web proxy at it, so the tests' web requests go to it. Each test instance
 * sets the proxy again and gets its own temporary folder, which Dispose deletes afterwards. The
 * tests check parsed observations, forecasts and warnings, the half-hour cache in GetForecastData,
 * the icon and radar files written to disk, and that a failed lookup leaves nothing in the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using gov.weather;
using net.ralvarix.StirlingWeather.Library;
using WeatherGovStandIn;
using Xunit;

namespace StirlingWeather.Tests
{
    /// <summary>
    /// The weather.gov stand-in, hosted in this process, with the default proxy pointing at it as
    /// http_proxy does for the program.
    /// </summary>
    public static class StandIn
    {
        /// <summary>
        /// Initialized with the StandIn type, so the first call to Use starts the server and every
        /// later test shares that one instance.
        /// </summary>
        private static readonly StandInServer server = Start();

        private static StandInServer Start()
        {
            StandInServer s = new StandInServer();
            // The port is not fixed here, and the proxy address reads it back from server.Port
            // afterwards.
            s.Start(0);
            return s;
        }

        public static void Use()
        {
            // This replaces a process-wide setting, so every WebRequest without a proxy of its own
            // goes to the server, whichever test makes it.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Port + "/");
        }
    }

    /// <summary>
    /// gov.weather's calls and the Library's GetForecastData against the stand-in.
    /// </summary>
    public class StandInTests : IDisposable
    {
        private readonly WeatherService service = new WeatherService();
        /// <summary>
        /// The GUID in N format gives each test instance a folder name of its own.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "StirlingWeather.Tests." + Guid.NewGuid().ToString("N"));

        public StandInTests()
        {
            // The proxy must be set before any service call in the test body.
            StandIn.Use();
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Recursive, so the Icons and Radar subfolders that the downloads create are removed
            // too.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CurrentConditionsOfAListedStation()
        {
            StationList stations = service.GetAvailableStations();
            // The station list holds untyped items, hence the cast; the first Illinois station is
            // expected to be KORD.
            Station station = (Station)stations.GetStationsByState("IL")[0];

            CurrentConditions cc = service.GetCurrentConditionsByURL(station.XmlUrl);

            Assert.Equal("KORD", cc.StationID);
            Assert.Equal(40, cc.TempF);
            Assert.Equal("40 F (4 C)", cc.Temperature);
            // The observation time must fall within the last 15 minutes, so it is made at request
            // time rather than fixed.
            Assert.InRange(cc.ObservationDateTime, DateTime.Now.AddMinutes(-15), DateTime.Now);
        }

        [Fact]
        public void CurrentConditionsByStationId()
        {
            CurrentConditions cc = service.GetCurrentConditions("kphx");

            Assert.Equal("Phoenix Sky Harbor International Airport, AZ", cc.Location);
            Assert.Equal(90, cc.TempF);
            // A reading with no wind chill gives the text NA and int.MinValue as the number.
            Assert.Equal("NA", cc.WindChill);
            Assert.Equal(int.MinValue, cc.WindChillF);
        }

        [Fact]
        public void ForecastsByZipCode()
        {
            ExtendedForecast detroit = service.GetForecast("48174");
            // Comma-separated zip codes give one forecast per code, in the order given, which the
            // loop checks against separate calls.
            List<ExtendedForecast> both = service.GetForecasts("48174,60666");

            Assert.Equal(7, detroit.Count);
            Assert.Equal(2, both.Count);
            ExtendedForecast chicago = service.GetForecast("60666");
            for (int i = 0; i < 7; i++)
            {
                Assert.Equal(((ExtendedForecastDay)detroit[i]).High, ((ExtendedForecastDay)both[0][i]).High);
                Assert.Equal(((ExtendedForecastDay)chicago[i]).High, ((ExtendedForecastDay)both[1][i]).High);
            }
            // This keeps the loop's checks from passing only because both cities share the same
            // highs.
            Assert.NotEqual(((ExtendedForecastDay)detroit[0]).High, ((ExtendedForecastDay)chicago[0]).High);
        }

        [Fact]
        public void WarningsOfAStateAndOfAZone()
        {
            WarningList state = service.GetWarnings("mi");
            WarningList zone = service.GetWarnings("ilz014");

            // A two-letter state code and a zone ID are both accepted by GetWarnings.
            Assert.Equal(2, state.Count);
            Assert.Equal(1, zone.Count);
            foreach (Warning w in zone)
            {
                Assert.Equal("Wind Chill Advisory - Cook (Illinois)", w.Text);
                Assert.Equal("http://www.weather.gov/alerts/il.html#ILZ014.LOTWCYLOT.0900", w.Link);
            }
            // The feed is built now, and its time is read as local time.
            Assert.InRange(zone.LastModified, DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(2));
        }

        [Fact]
        public void GetForecastDataCachesANewLocationForHalfAnHour()
        {
            Weather weather = new Weather(dir);
            weather.LoadConfiguration();

            WeatherCacheItem item = weather.GetForecastData("KDTW", "48174", "MIZ076");
            WeatherCacheItem again = weather.GetForecastData("KDTW", "48174", "MIZ076");

            // Two calls for one location leave a single cache entry, which is the item returned.
            Assert.Same(item, Assert.Single(weather.CachedData));
            Assert.Equal("KDTW", item.Current.StationID);
            Assert.Equal(7, item.Extended.Count);
            Assert.Equal(1, item.Warnings.Count);
            // The same Current object shows the second call was served from the cache; passing
            // true fetches a new one.
            Assert.Same(item.Current, again.Current);
            Assert.NotSame(item.Current, weather.GetForecastData("KDTW", "48174", "MIZ076", true).Current);
        }

        [Fact]
        public void IconsAndRadarImagesAreDownloadedAndSaved()
        {
            Weather weather = new Weather(dir);
            string[] icons = { "sn.jpg", "sct10.jpg", "skc.jpg", "few.jpg" };
            string[] radars = { "alaska.gif", "hawaii.gif", "northeast.gif" };

            // Each download gives back its connection, or the third one waits for one until it times out.
            foreach (string icon in icons)
                Assert.Equal(new System.Drawing.Size(55, 58), weather.GetIcon(icon, "http://www.nws.noaa.gov/weather/images/fcicons/").Size);
            foreach (string radar in radars)
                Assert.Equal(new System.Drawing.Size(600, 550), weather.GetRadar(radar, "http://radar.weather.gov/Conus/RadarImg/").Size);

            // Downloads are saved under the Weather folder, in the Icons and Radar subfolders.
            Assert.All(icons, icon => Assert.True(File.Exists(Path.Combine(dir, "Icons", icon))));
            Assert.All(radars, radar => Assert.True(File.Exists(Path.Combine(dir, "Radar", radar))));
        }

        [Fact]
        public void GetForecastDataOfAnUnknownZipThrows()
        {
            Weather weather = new Weather(dir);
            weather.LoadConfiguration();

            Assert.ThrowsAny<Exception>(() => weather.GetForecastData("KGRR", "00000", "MI"));
            // A failed fetch must not leave a cache entry behind.
            Assert.Empty(weather.CachedData);
        }
    }
}
