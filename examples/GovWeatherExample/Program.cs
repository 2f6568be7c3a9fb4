/*
 * Calls each WeatherService method once and prints what comes back to the console: the station
 * count and sorted states, one station's current conditions, every day of each forecast and the
 * zone's warnings. Arguments are read by position, so a zone can only be given after a station and
 * a ZIP list, and any argument left out falls back to its default.
 */
using System;
using gov.weather;

namespace GovWeatherExample
{
    /// <summary>
    /// Shows gov.weather.WeatherService's calls: the station list, a station's current conditions,
    /// the forecasts of two ZIP codes and a zone's warnings.
    /// Usage: GovWeatherExample [station [zip,zip [zone]]]
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            string stationId = args.Length > 0 ? args[0] : "KDTW";
            string zipCodes = args.Length > 1 ? args[1] : "48174,60666";
            string zone = args.Length > 2 ? args[2] : "MI";
            WeatherService service = new WeatherService();

            StationList stations = service.GetAvailableStations();
            // States walks every station on each read and returns the distinct codes in ordinal
            // order.
            Console.WriteLine("{0} stations in {1}", stations.Count, string.Join(", ", stations.States.ToArray()));

            CurrentConditions cc = service.GetCurrentConditions(stationId);
            Console.WriteLine("{0}: {1}, {2}, wind {3}, updated {4}", cc.Location, cc.Weather, cc.Temperature, cc.Wind, cc.ObservationDateTime);

            // Both ZIP codes go to GetForecasts as one comma separated string.
            foreach (ExtendedForecast forecast in service.GetForecasts(zipCodes))
            {
                Console.WriteLine("Forecast:");
                foreach (ExtendedForecastDay day in forecast)
                {
                    // int.MinValue marks a missing temperature.
                    Console.WriteLine("  {0:ddd MMM d}: {1}, high {2}, low {3}, {4}% precipitation", day.ForecastDate, day.Weather,
                        day.High == int.MinValue ? "N/A" : day.High.ToString(), day.Low == int.MinValue ? "N/A" : day.Low.ToString(), day.PrecipProbability);
                }
            }

            WarningList warnings = service.GetWarnings(zone);
            Console.WriteLine("{0} warnings for {1}, last updated {2}", warnings.Count, zone, warnings.LastModified);
            foreach (Warning w in warnings)
            {
                Console.WriteLine("  {0} {1}", w.Text, w.Link);
            }
        }
    }
}
