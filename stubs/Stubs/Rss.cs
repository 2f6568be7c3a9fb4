// Stand-in for the RSS library that gov.weather.WeatherService.GetWarnings reads the weather.gov
// alert feeds with: only the members it calls, reading RSS 2.0 with the framework's XML classes.
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

namespace Rss
{
    public class RssFeed
    {
        private List<RssChannel> channels = new List<RssChannel>();

        public List<RssChannel> Channels
        {
            get { return channels; }
        }

        /// <summary>
        /// Reads an RSS 2.0 document; each channel element becomes one RssChannel.
        /// </summary>
        public static RssFeed Read(TextReader reader)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(reader);

            RssFeed feed = new RssFeed();
            foreach (XmlNode node in doc.SelectNodes("/rss/channel"))
            {
                feed.channels.Add(new RssChannel(node));
            }
            return feed;
        }
    }

    public class RssChannel
    {
        private DateTime lastBuildDate = DateTime.MinValue;
        private List<RssItem> items = new List<RssItem>();

        internal RssChannel(XmlNode node)
        {
            XmlNode built = node.SelectSingleNode("lastBuildDate");
            if (built != null)
            {
                // RFC 822 with its zone, turned into local time.
                lastBuildDate = W3CDateTime.Parse(built.InnerText).LocalTime;
            }
            foreach (XmlNode item in node.SelectNodes("item"))
            {
                items.Add(new RssItem(item));
            }
        }

        /// <summary>
        /// DateTime.MinValue when the channel has no lastBuildDate.
        /// </summary>
        public DateTime LastBuildDate
        {
            get { return lastBuildDate; }
        }

        public List<RssItem> Items
        {
            get { return items; }
        }
    }

    public class RssItem
    {
        private string title;
        private Uri link;

        internal RssItem(XmlNode node)
        {
            XmlNode t = node.SelectSingleNode("title");
            XmlNode l = node.SelectSingleNode("link");
            title = t == null ? "" : t.InnerText.Trim();
            // An item without a link keeps a null Link.
            link = l == null ? null : new Uri(l.InnerText.Trim());
        }

        public string Title
        {
            get { return title; }
        }

        public Uri Link
        {
            get { return link; }
        }
    }
}
