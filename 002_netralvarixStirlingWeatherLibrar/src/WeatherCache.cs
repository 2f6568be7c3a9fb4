/*
 * An ArrayList of WeatherCacheItem entries with a linear lookup by station code.
 */
using System;
using gov.weather;
using System.Collections;


namespace net.ralvarix.StirlingWeather.Library
{
    public class WeatherCache : ArrayList
    {

        public WeatherCache()
        { }

        public WeatherCacheItem GetItemByStation(string StationCode)
        {
            // Case-sensitive comparison; the first match wins, and null comes back when no entry's
            // StationID matches.
            foreach (WeatherCacheItem w in this)
            {
                if (w.Station.StationID.Equals(StationCode))
                {
                    return w;
                }
            }

            return null;

        }
    }
}
