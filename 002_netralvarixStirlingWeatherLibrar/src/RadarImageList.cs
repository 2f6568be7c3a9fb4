/*
 * Keeps the radar choices in an untyped ArrayList together with the index of the chosen one, in a
 * shape XmlSerializer can save and load when ArrayList and RadarImage are passed as extra types.
 */
using System.Xml.Serialization;
using System.Drawing.Imaging;
using net.ralvarix.StirlingWeather.Library;

namespace net.ralvarix.StirlingWeather.Library
{
    public class RadarImageList
    {
        private System.Collections.ArrayList radars;
        /// <summary>
        /// -1 means no radar is chosen; the setter does no range check, so the index may point past
        /// the list.
        /// </summary>
        private int selectedIndex = -1;

        public RadarImageList()
        {
            radars = new System.Collections.ArrayList();
        }

        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                selectedIndex = value;
            }
        }

        /// <summary>
        /// The public get and set let XmlSerializer write and restore the whole list; setting it
        /// replaces the list that Add, Clear, Get and Count work on.
        /// </summary>
        public System.Collections.ArrayList RadarList
        {
            get
            {
                return this.radars;
            }
            set
            {
                this.radars = value;
            }
        }

        public void Add(RadarImage r)
        {
            radars.Add(r);
        }

        public void Clear()
        {
            radars.Clear();
        }

        /// <summary>
        /// Returns null if the slot holds something other than a RadarImage, but an index outside
        /// 0..Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public RadarImage Get(int index)
        {
            return radars[index] as RadarImage;
        }
        public int Count
        {
            get
            {
                return radars.Count;
            }
        }
    }
}
