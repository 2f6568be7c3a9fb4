/*
 * Fetches and caches weather data for the stations a user follows, plus icon and radar images,
 * keeping every file under one data folder. LoadConfiguration is meant to run first: until then
 * Radars is null and the cache is empty. GetForecastData serves each station from the cache and
 * calls the web service only when the entry is over half an hour old or a refresh is forced.
 * SaveConfiguration writes the cache and, when due, the station list back to disk, and images are
 * stored under Icons or Radar subfolders with a bundled placeholder when nothing can be had.
 */
using System;
using System.Net;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using net.ralvarix.StirlingWeather.Library;


namespace net.ralvarix.StirlingWeather.Library
{
    public class Weather
    {
        /// <summary>
        /// Milliseconds, so 20 seconds, used for both the web service and the image requests.
        /// </summary>
        private const int TIMEOUT = 20000;

        /// <summary>
        /// Always ends in a directory separator after the constructor, so file names can be
        /// appended directly.
        /// </summary>
        private string m_BasePath;
        private gov.weather.WeatherService m_WeatherService;
        private WeatherCache m_Cache;
        /// <summary>
        /// Filled lazily by the Stations getter and null until first asked for; SaveConfiguration
        /// only writes it once it has been loaded.
        /// </summary>
        private gov.weather.StationList stations = null;
        private RadarImageList radars;

        /// <summary>
        /// For example, a dataPath of data becomes data followed by the platform's separator; the
        /// cache starts empty until LoadConfiguration replaces it.
        /// </summary>
        public Weather(string dataPath)
        {
            m_BasePath = dataPath;
            if (!m_BasePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                m_BasePath = m_BasePath + System.IO.Path.DirectorySeparatorChar;
            }
            InitializeWebServices();
            m_Cache = new WeatherCache();
        }

        private void InitializeWebServices()
        {
            m_WeatherService = new gov.weather.WeatherService();

            m_WeatherService.Timeout = TIMEOUT;
        }

        public void LoadConfiguration()
        {
            
            // Load the list of Radar Images
            if(System.IO.File.Exists(m_BasePath + "RadarImages.xml"))
            {
                // LoadObject returns null for a file it cannot read or parse, which falls through
                // to the built-in list below.
                radars = (RadarImageList)Library.Cache.LoadObject(m_BasePath + "RadarImages.xml", typeof(RadarImageList),new Type[]{typeof(System.Collections.ArrayList),typeof(RadarImage)});
            }

            if(radars == null)
            {
                // Fill the radar list
                radars = new RadarImageList();

                // Every default entry shares one base URL and differs only in the image file name.
                radars.Add(new RadarImage("Alaska", "http://radar.weather.gov/Conus/RadarImg/","alaska.gif"));
                radars.Add(new RadarImage("Pacific Northwest","http://radar.weather.gov/Conus/RadarImg/", "pacnorthwest.gif"));
                radars.Add(new RadarImage("Northern Rockies", "http://radar.weather.gov/Conus/RadarImg/", "northrockies.gif"));
                radars.Add(new RadarImage("Upper Mississippi Valley", "http://radar.weather.gov/Conus/RadarImg/", "uppermissvly.gif"));
                radars.Add(new RadarImage("Central Great Lakes", "http://radar.weather.gov/Conus/RadarImg/", "centgrtlakes.gif"));
                radars.Add(new RadarImage("Northeast", "http://radar.weather.gov/Conus/RadarImg/", "northeast.gif"));
                radars.Add(new RadarImage("Hawaii", "http://radar.weather.gov/Conus/RadarImg/", "hawaii.gif"));
                radars.Add(new RadarImage("Pacific Southwest", "http://radar.weather.gov/Conus/RadarImg/", "pacsouthwest.gif"));
                radars.Add(new RadarImage("Southern Rockies", "http://radar.weather.gov/Conus/RadarImg/", "southrockies.gif"));
                radars.Add(new RadarImage("Southern Plains", "http://radar.weather.gov/Conus/RadarImg/", "southplains.gif"));
                radars.Add(new RadarImage("Southern Mississippi Valley", "http://radar.weather.gov/Conus/RadarImg/", "southmissvly.gif"));
                radars.Add(new RadarImage("Southeast", "http://radar.weather.gov/Conus/RadarImg/", "southeast.gif"));


                // Written back at once so the next start finds the file; a write failure throws
                // out of LoadConfiguration, since CacheObject rethrows.
                Cache.CacheObject(m_BasePath + "RadarImages.xml", radars,new Type[]{typeof(System.Collections.ArrayList),typeof(RadarImage)});
            }

            // Load the cache
            if (File.Exists(m_BasePath + "WeatherCache2.xml"))
            {
                // The extra types list the classes reachable from the cache's untyped items so
                // XmlSerializer can rebuild them; a failed read gives null, which is handled after
                // this block.
                m_Cache = (WeatherCache)Library.Cache.LoadObject(m_BasePath + "WeatherCache2.xml", typeof(WeatherCache), new Type[]{typeof(WeatherCacheItem),typeof(gov.weather.Station),typeof(gov.weather.CurrentConditions),typeof(gov.weather.ExtendedForecast),typeof(gov.weather.ExtendedForecastDay),typeof(gov.weather.WarningList),typeof(gov.weather.Warning)});
                
                // With a non-empty cache and no saved choice, the first entry becomes selected and
                // that choice is written to the registry.
                if (this.SelectedIndex == -1 && m_Cache != null && m_Cache.Count > 0)
                {
                    this.SelectedIndex = 0;
                }

                try
                {
                    // Refreshes just the selected station; an index of -1 or past the end, or a
                    // null cache, throws inside UpdateItem and is swallowed there.
                    UpdateItem(this.SelectedIndex,false);
                }
                catch { }
            }

            // Only reached when the cache file existed but could not be read, since the
            // constructor already made an empty cache.
            if (m_Cache == null)
            {
                m_Cache = new WeatherCache();
            }
        }
        
        public void SaveConfiguration()
        {
            // Starts true and is cleared when the saved copy is under a week old or no list was
            // loaded, so a loaded list is written only when the file is missing or at least seven
            // days old.
            bool StationsUpdated = true;
            
            // Save the list of weather stations if it has not been updated in the last week
            if (File.Exists(m_BasePath + "Stations.xml"))
            {
                // Example: a file written three days ago has a write time later than now minus
                // seven days, so it is left alone.
                if (File.GetLastWriteTime(m_BasePath + "Stations.xml") > DateTime.Now.AddDays(-7))
                {
                    StationsUpdated = false;
                }
            }

            if (this.stations == null)
            {
                StationsUpdated = false;
            }

            if (StationsUpdated)
            {
                Cache.CacheObject(m_BasePath + "Stations.xml", this.stations, new Type[] { typeof(gov.weather.Station) });
                
            }

            // Save the WeatherCache
            Cache.CacheObject(m_BasePath + "WeatherCache2.xml", m_Cache, new Type[]{typeof(WeatherCache),typeof(WeatherCacheItem),typeof(gov.weather.Station),typeof(gov.weather.CurrentConditions),typeof(gov.weather.ExtendedForecast),typeof(gov.weather.ExtendedForecastDay),typeof(gov.weather.WarningList),typeof(gov.weather.Warning)});
        }

        /// <summary>
        /// Tries the saved file first and asks the web service only when there is no readable copy;
        /// the result stays in memory, so later reads make no calls, and a failing service call
        /// throws out of this getter.
        /// </summary>
        public gov.weather.StationList Stations
        {
            get
            {
                if (this.stations == null)
                {
                    if (File.Exists(m_BasePath + "Stations.xml"))
                    {
                        this.stations = (gov.weather.StationList)Library.Cache.LoadObject(m_BasePath + "Stations.xml", typeof(gov.weather.StationList), new Type[] { typeof(gov.weather.Station) });
                    }

                    if (this.stations == null)
                    {
                        this.stations = m_WeatherService.GetAvailableStations();
                    }
                }
                return this.stations;
            }
        }

        public WeatherCache CachedData
        {
            get
            {
                return m_Cache;
            }
        }

        public RadarImageList Radars
        {
            get
            {
                return this.radars;
            }
        }

        /// <summary>
        /// Nothing is held in memory: every get and set goes through RegistrySettings, so the
        /// choice survives restarts and reads -1 when never saved.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return RegistrySettings.SelectedIndex;
            }
            set
            {
                RegistrySettings.SelectedIndex = value;
            }
        }

        public WeatherCacheItem GetForecastData(string StationCode, string ZipCode, string Zone)
        {
            return GetForecastData(StationCode, ZipCode, Zone, false);
        }

        /// <summary>
        /// Entries are matched by station code only; the zip code and zone given here are used just
        /// when a new entry is created, and refreshes reuse the values stored in the entry.
        /// </summary>
        public WeatherCacheItem GetForecastData(string StationCode, string ZipCode, string Zone, bool ForceUpdate)
        {
            WeatherCacheItem ReturnItem;

            ReturnItem = m_Cache.GetItemByStation(StationCode);

            // The age check uses the observation time against local now: at 14:00 an observation
            // from 13:40 is served from the cache, one from 13:20 is fetched again.
            if (ReturnItem != null)
            {
                // if the cache item is less than 30 minutes old then just return it
                if(ReturnItem.Current.ObservationDateTime >= DateTime.Now.AddHours(-.5) && !ForceUpdate)
                    return ReturnItem;
            }

            // If the cache item was not found or was out of date get new information
            try
            {
                if (ReturnItem == null)
                {
                    // The lookup and the three service calls run in order, and any failure among
                    // them adds nothing to the cache and, with no entry to fall back on, reaches
                    // the caller.
                    gov.weather.Station s = this.Stations.GetStation(StationCode);
                    gov.weather.CurrentConditions c = this.m_WeatherService.GetCurrentConditionsByURL(s.XmlUrl);
                    gov.weather.ExtendedForecast e = this.m_WeatherService.GetForecast(ZipCode);
                    gov.weather.WarningList w = this.m_WeatherService.GetWarnings(Zone);

                    ReturnItem = new WeatherCacheItem(s, ZipCode, c, e, w, Zone);
                    // New entries are appended, so their cache index follows the order in which
                    // they were first fetched.
                    m_Cache.Add(ReturnItem);
                }
                else
                {
                    // Each field is replaced as its call succeeds, so when a later call fails the
                    // entry can hold new current conditions next to an older forecast and
                    // warnings.
                    ReturnItem.Current = this.m_WeatherService.GetCurrentConditionsByURL(ReturnItem.Station.XmlUrl);
                    ReturnItem.Extended = this.m_WeatherService.GetForecast(ReturnItem.ZipCode);
                    ReturnItem.Warnings = this.m_WeatherService.GetWarnings(ReturnItem.WarningZone);
                }
            }
            catch (Exception ex)
            {
                // With an existing entry the error is dropped and the older data returned; only
                // its observation time shows that the refresh failed.
                if (ReturnItem == null)
                {
                    // If a previous cache doesn't exist then rethrow the exception since no information can be returned
                    throw ex;
                }
            }
            return ReturnItem;
        }

        /// <summary>
        /// Replaces only the item's warnings, in place; on any failure the old warnings stay.
        /// </summary>
        public void UpdateWeatherItemWarnings(ref WeatherCacheItem item)
        {
            try
            {
                item.Warnings = this.m_WeatherService.GetWarnings(item.WarningZone);
            }
            catch { }
        }

        /// <summary>
        /// Looks first for a saved copy under Icons; only when that is missing or unreadable is the
        /// icon downloaded, saved there in a format chosen from its extension, and returned, with
        /// the embedded placeholder returned if the download path fails.
        /// </summary>
        public Bitmap GetIcon(string iconName, string iconBaseUrl)
        {
            Bitmap bmp,bmpResize;
            string ext;
            ImageFormat imageType;
            HttpWebRequest request;
            WebResponse response = null;
            Bitmap tempImage;
            Stream fileStream;

            try
            {
                if (File.Exists(m_BasePath + "Icons" + Path.DirectorySeparatorChar + iconName))
                {
                    try
                    {
                        // A Bitmap built from a path keeps that file open for as long as the
                        // bitmap lives.
                        bmp = new Bitmap(m_BasePath + "Icons" + Path.DirectorySeparatorChar + iconName);
                        
                        return bmp;
                    }
                    catch { }
                }

                ext = System.IO.Path.GetExtension(iconName);
                // GIF is the default for extensions not listed below, such as .jpeg or none at
                // all.
                imageType = ImageFormat.Gif;
                switch (ext.ToLower())
                {
                    case ".jpg":
                        imageType = ImageFormat.Jpeg;
                        break;
                    case ".gif":
                        imageType = ImageFormat.Gif;
                        break;
                    case ".png":
                        imageType = ImageFormat.Png;
                        break;
                    case ".bmp":
                        imageType = ImageFormat.Bmp;
                        break;
                }
                request = (HttpWebRequest)HttpWebRequest.Create(iconBaseUrl + iconName);
                request.Timeout = TIMEOUT;
                response = request.GetResponse();

                // The image is decoded before anything is written, so a download that cannot be
                // decoded leaves any saved copy untouched.
                tempImage = new Bitmap(response.GetResponseStream());

                if (!Directory.Exists(m_BasePath + "Icons" + Path.DirectorySeparatorChar))
                {
                    Directory.CreateDirectory(m_BasePath + "Icons" + Path.DirectorySeparatorChar);
                }
                if (File.Exists(m_BasePath + "Icons" + Path.DirectorySeparatorChar + iconName))
                {
                    File.Delete(m_BasePath + "Icons" + Path.DirectorySeparatorChar + iconName);
                }
                fileStream = File.Create(m_BasePath + "Icons" + Path.DirectorySeparatorChar + iconName);
                // Re-encodes the decoded image in the chosen format rather than copying the
                // downloaded bytes.
                tempImage.Save(fileStream, imageType);
                fileStream.Close();
                // An open response keeps its connection, and the next downloads wait for one.
                response.Close();

                bmpResize = tempImage;
            }
            catch (Exception)
            {
                // A response that could not be read or saved is closed too, releasing its connection.
                if (response != null)
                    response.Close();
                // This line sits in the catch, outside any try, so a failure to load the
                // placeholder reaches the caller.
                bmpResize = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("net.ralvarix.StirlingWeather.Library.na.jpg"));
            }

            return bmpResize;
        }

        /// <summary>
        /// Always tries a fresh download first, unlike GetIcon, and keeps the last good copy under
        /// Radar; the fallbacks run fresh image, then saved image, then embedded placeholder.
        /// </summary>
        public Bitmap GetRadar(string imageName, string imageBaseUrl)
        {
            string ext;
            ImageFormat imageType;
            HttpWebRequest request;
            HttpWebResponse response = null;
            Bitmap tempImage;
            Stream fileStream;

            try
            {
                ext = System.IO.Path.GetExtension(imageName);
                imageType = ImageFormat.Gif;
                switch (ext.ToLower())
                {
                    case ".jpg":
                        imageType = ImageFormat.Jpeg;
                        break;
                    case ".gif":
                        imageType = ImageFormat.Gif;
                        break;
                    case ".png":
                        imageType = ImageFormat.Png;
                        break;
                    case ".bmp":
                        imageType = ImageFormat.Bmp;
                        break;
                }
                request = (HttpWebRequest)HttpWebRequest.Create(imageBaseUrl + imageName);
                request.Timeout = TIMEOUT;
                response = (HttpWebResponse)request.GetResponse();

                tempImage = new Bitmap(response.GetResponseStream());

                if (!Directory.Exists(m_BasePath + "Radar" + Path.DirectorySeparatorChar))
                {
                    Directory.CreateDirectory(m_BasePath + "Radar" + Path.DirectorySeparatorChar);
                }
                if (File.Exists(m_BasePath + "Radar" + Path.DirectorySeparatorChar + imageName))
                {
                    File.Delete(m_BasePath + "Radar" + Path.DirectorySeparatorChar + imageName);
                }
                fileStream = File.Create(m_BasePath + "Radar" + Path.DirectorySeparatorChar + imageName);
                tempImage.Save(fileStream, imageType);
                fileStream.Close();
                response.Close();

                return tempImage;
            }
            catch (System.Exception)
            {
                if (response != null)
                    response.Close();

                // Try to load a saved image
                if (File.Exists(this.m_BasePath + "Radar" + Path.DirectorySeparatorChar + imageName))
                {
                    try
                    {
                        // A saved file that cannot be read as an image falls to the placeholder in
                        // the catch below.
                        Bitmap b = new Bitmap(m_BasePath + "Radar" + Path.DirectorySeparatorChar + imageName);

                        return b;
                    }
                    catch
                    {
                        return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("net.ralvarix.StirlingWeather.Library.na.jpg"));
                    }
                }
                else
                {
                    return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("net.ralvarix.StirlingWeather.Library.na.jpg"));
                }
            }
        }

        /// <summary>
        /// Refreshes every cached station under the half-hour age rule, using each entry's stored
        /// zip code and zone.
        /// </summary>
        public void UpdateCache()
        {
            UpdateCache(false);
        }

        /// <summary>
        /// Refreshes one entry by position; any error, such as an index outside the cache, is
        /// ignored.
        /// </summary>
        public void UpdateItem(int index, bool forceUpdate)
        {
            try
            {
                WeatherCacheItem item = (WeatherCacheItem)m_Cache[index];
                GetForecastData(item.Station.StationID, item.ZipCode, item.WarningZone, forceUpdate);
            }
            catch
            {
                // Don't update the cache
            }
        }

        /// <summary>
        /// Each item comes from the cache, so GetForecastData finds it and updates it in place
        /// instead of adding, which keeps the ArrayList enumerator valid; nothing is caught here,
        /// so an entry with no current conditions throws out of the loop.
        /// </summary>
        public void UpdateCache(bool ForceUpdate)
        {
            foreach (WeatherCacheItem item in m_Cache)
            {
                GetForecastData(item.Station.StationID, item.ZipCode, item.WarningZone, ForceUpdate);
            }
        }

        /// <summary>
        /// Empties only the in-memory cache; the saved file changes at the next SaveConfiguration.
        /// </summary>
        public void ClearCache()
        {
            m_Cache.Clear();
        }

        /// <summary>
        /// Stores the choice and rewrites the whole radar list file at once, so the selection
        /// persists without SaveConfiguration; NewIndex is not range checked, and calling this
        /// before LoadConfiguration throws because radars is still null.
        /// </summary>
        public void SetSelectedRadar(int NewIndex)
        {
            this.radars.SelectedIndex = NewIndex;
            Cache.CacheObject(m_BasePath + "RadarImages.xml", radars, new Type[] { typeof(System.Collections.ArrayList), typeof(RadarImage) });

        }
    }
}
