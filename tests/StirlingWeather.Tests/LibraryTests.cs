/*
 * Exercises the Library's Weather class on a fresh temporary data folder. It checks the radar
 * configuration file written and read back, a cached location surviving a save and a load, icon
 * and radar images taken from a saved copy or else from a 65 by 65 placeholder, and the selected
 * index kept in the registry. xUnit builds a new instance for every test, so each test gets its
 * own folder from the constructor and Dispose.
 */
using System;
using System.Drawing;
using System.IO;
using gov.weather;
using net.ralvarix.StirlingWeather.Library;
using Xunit;

namespace StirlingWeather.Tests
{
    /// <summary>
    /// The Library's configuration, cache and image rules, each on a data folder of its own and
    /// without network: image addresses point at a port where nothing answers.
    /// </summary>
    public class LibraryTests : IDisposable
    {
        private const string Nowhere = "http://localhost:9/";
        /// <summary>
        /// A new GUID for each instance keeps the tests' folders apart.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "StirlingWeather.Tests." + Guid.NewGuid().ToString("N"));

        public LibraryTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Deleted recursively, because tests add the Icons and Radar subfolders and
            // configuration files.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The first load writes RadarImages.xml with twelve radars and no selection.
        /// SetSelectedRadar(4) is saved, so a second Weather on the same folder reads index 4 back
        /// with the same image file.
        /// </summary>
        [Fact]
        public void LoadConfigurationWritesTheDefaultRadarsAndKeepsTheSelectedOne()
        {
            Weather weather = new Weather(dir);
            weather.LoadConfiguration();

            Assert.True(File.Exists(Path.Combine(dir, "RadarImages.xml")));
            Assert.Equal(12, weather.Radars.Count);
            Assert.Equal("Central Great Lakes", weather.Radars.Get(4).Name);
            Assert.Equal(-1, weather.Radars.SelectedIndex);

            weather.SetSelectedRadar(4);
            Weather next = new Weather(dir);
            next.LoadConfiguration();

            Assert.Equal(4, next.Radars.SelectedIndex);
            Assert.Equal("centgrtlakes.gif", next.Radars.Get(4).ImageFile);
        }

        /// <summary>
        /// One cache item with a station, a zip, current conditions, a one-day forecast, warnings
        /// and a zone goes through SaveConfiguration and a fresh LoadConfiguration. Each part comes
        /// back, including the warnings' LastModified.
        /// </summary>
        [Fact]
        public void SaveConfigurationThenLoadConfigurationBringsBackTheCachedLocation()
        {
            Weather weather = new Weather(dir);
            weather.LoadConfiguration();
            Station station = new Station();
            station.StationID = "KDTW";
            station.StationName = "Detroit";
            CurrentConditions current = new CurrentConditions();
            current.Location = "Detroit, MI";
            current.ObservationDateTime = DateTime.Now;
            ExtendedForecast forecast = new ExtendedForecast();
            ExtendedForecastDay day = new ExtendedForecastDay();
            day.High = 31;
            forecast.Add(day);
            WarningList warnings = new WarningList();
            warnings.LastModified = new DateTime(2026, 12, 13, 10, 53, 0);
            warnings.Add(new Warning("Winter Storm Warning", "http://www.weather.gov/alerts/mi.html"));
            weather.CachedData.Add(new WeatherCacheItem(station, "48174", current, forecast, warnings, "MI"));
            weather.SaveConfiguration();
            // Saved as SaveConfiguration saves a station list that was loaded.
            Cache.CacheObject(Path.Combine(dir, "Stations.xml"), new StationList("<wx_station_index><station><station_id>KDTW</station_id>" +
                "<state>MI</state><station_name>Detroit</station_name></station></wx_station_index>"), new Type[] { typeof(Station) });

            Weather next = new Weather(dir);
            next.LoadConfiguration();

            WeatherCacheItem item = (WeatherCacheItem)Assert.Single(next.CachedData);
            Assert.Equal("Detroit", item.Station.StationName);
            Assert.Equal("48174", item.ZipCode);
            Assert.Equal("MI", item.WarningZone);
            Assert.Equal("Detroit, MI", item.Current.Location);
            Assert.Equal(31, ((ExtendedForecastDay)Assert.Single(item.Extended)).High);
            Assert.Equal(1, item.Warnings.Count);
            Assert.Equal(warnings.LastModified, item.Warnings.LastModified);
            // The station list comes from the Stations.xml written just above, not from the cache
            // item.
            Assert.Equal("Detroit", next.Stations.GetStation("KDTW").StationName);
        }

        /// <summary>
        /// A 10 by 12 JPEG saved in Icons is returned as it is. An icon with no saved copy, whose
        /// download fails, gives the 65 by 65 placeholder.
        /// </summary>
        [Fact]
        public void GetIconPrefersTheSavedCopyAndElseGivesThePlaceholder()
        {
            Directory.CreateDirectory(Path.Combine(dir, "Icons"));
            using (Bitmap saved = new Bitmap(10, 12))
                saved.Save(Path.Combine(dir, "Icons", "sct.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            Weather weather = new Weather(dir);

            Assert.Equal(new Size(10, 12), weather.GetIcon("sct.jpg", Nowhere).Size);
            Assert.Equal(new Size(65, 65), weather.GetIcon("ovc.jpg", Nowhere).Size);
        }

        /// <summary>
        /// Radar images follow the same order in the Radar folder: the saved 30 by 20 GIF first,
        /// then the 65 by 65 placeholder when the address fails.
        /// </summary>
        [Fact]
        public void GetRadarFallsBackToTheSavedCopyThenThePlaceholder()
        {
            Directory.CreateDirectory(Path.Combine(dir, "Radar"));
            using (Bitmap saved = new Bitmap(30, 20))
                saved.Save(Path.Combine(dir, "Radar", "northeast.gif"), System.Drawing.Imaging.ImageFormat.Gif);
            Weather weather = new Weather(dir);

            Assert.Equal(new Size(30, 20), weather.GetRadar("northeast.gif", Nowhere).Size);
            Assert.Equal(new Size(65, 65), weather.GetRadar("hawaii.gif", Nowhere).Size);
        }

        /// <summary>
        /// SelectedIndex is kept through RegistrySettings, not in the data folder, so a second
        /// Weather reads 3 back. The old value is restored in finally, because the registry
        /// outlives the test.
        /// </summary>
        [Fact]
        public void SelectedIndexIsKeptInTheRegistry()
        {
            int before = RegistrySettings.SelectedIndex;
            try
            {
                new Weather(dir).SelectedIndex = 3;
                Assert.Equal(3, new Weather(dir).SelectedIndex);
            }
            finally
            {
                RegistrySettings.SelectedIndex = before;
            }
        }
    }
}
