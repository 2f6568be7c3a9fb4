/*
 * Holds one radar picture choice as a display name, a base URL and an image file name;
 * Weather.GetRadar takes the file name and base URL and requests their concatenation.
 */
using System.Xml.Serialization;

namespace net.ralvarix.StirlingWeather.Library
{
    public class RadarImage
    {

        private string name;
        private string urlBase;
        private string image;
      
        /// <summary>
        /// XmlSerializer needs this empty constructor to rebuild instances from the saved radar
        /// list.
        /// </summary>
        public RadarImage()
        {
        }

        public RadarImage(string sName,string sUrlBase,string sImage)
        {
            this.name = sName;
            this.urlBase = sUrlBase;
            this.image = sImage;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public string UrlBase
        {
            get
            {
                return urlBase;
            }

            set
            {
                urlBase = value;
            }
        }
        public string ImageFile
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
            }
        }
        /// <summary>
        /// Converting one of these to text yields the region name, or null if Name was never set.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

    }
}
