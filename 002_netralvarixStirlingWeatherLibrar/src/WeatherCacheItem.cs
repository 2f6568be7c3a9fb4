/*
 * Bundles one followed station with its latest current conditions, extended forecast and warnings,
 * plus the zip code and warning zone used to fetch them again. Public get and set properties and
 * an empty constructor let XmlSerializer save and restore it inside the weather cache.
 */
using gov.weather;
using System.Xml.Serialization;


namespace net.ralvarix.StirlingWeather.Library
{
    public class WeatherCacheItem
    {

        private Station station;
        private CurrentConditions current;
        private ExtendedForecast extended;
        private WarningList warnings;
        /// <summary>
        /// Empty strings by default, so an item made with the empty constructor gives no null here
        /// unless a caller sets one.
        /// </summary>
        private string zipcode = "";
        private string warningZone = "";

        public WeatherCacheItem()
        {
        }

        /// <summary>
        /// Stores the arguments as given; Weather.GetForecastData passes the zip code and zone its
        /// caller supplied, and later refreshes reuse them.
        /// </summary>
        public WeatherCacheItem(Station s, string Zip, CurrentConditions c, ExtendedForecast e, WarningList w, string zone)
        {
            this.station = s;
            this.current = c;
            this.extended = e;
            this.warnings = w;
            this.zipcode = Zip;
            this.warningZone = zone;
        }

        /// <summary>
        /// Its StationID is the key WeatherCache.GetItemByStation matches on, so an entry with a
        /// null station makes that lookup throw.
        /// </summary>
        public Station Station
        {
            get
            {
                return this.station;
            }
            set
            {
                this.station = value;
            }
        }

        /// <summary>
        /// Replaced on each refresh; its ObservationDateTime decides whether GetForecastData reuses
        /// the entry, so a null value makes that check throw.
        /// </summary>
        public CurrentConditions Current
        {
            get
            {
                return current;
            }
            set
            {
                current = value;
            }
        }

        public ExtendedForecast Extended
        {
            get
            {
                return extended;
            }
            set
            {
                extended = value;
            }
        }

        public WarningList Warnings
        {
            get
            {
                return warnings;
            }
            set
            {
                warnings = value;
            }
        }

        public string ZipCode
        {
            get { return zipcode; }
            set { zipcode = value; }
        }

        public string WarningZone
        {
            get { return warningZone; }
            set { warningZone = value; }
        }
    }
}
