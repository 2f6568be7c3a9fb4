using System;
using System.Collections;

namespace gov.weather
{
	/// <summary>
	/// One warning of a weather.gov alerts feed: its title and the address of its page.
	/// </summary>
	public class Warning
	{
		private string text;
		private string link;

		public Warning()
		{
		}

		public Warning(string title, string link)
		{
			this.text = title;
			this.link = link;
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public string Link
		{
			get { return link; }
			set { link = value; }
		}
	}

	/// <summary>
	/// The warnings of one zone and the time the feed was built. WarningList is a plain class
	/// rather than an ArrayList, so XmlSerializer keeps LastModified beside the list.
	/// </summary>
	public class WarningList
	{
		private ArrayList warnings = new ArrayList();
		private DateTime lastModified;

		public ArrayList Warnings
		{
			get { return warnings; }
			set { warnings = value; }
		}

		public DateTime LastModified
		{
			get { return lastModified; }
			set { lastModified = value; }
		}

		public int Count
		{
			get { return warnings.Count; }
		}

		public void Add(Warning w)
		{
			warnings.Add(w);
		}

		public IEnumerator GetEnumerator()
		{
			return warnings.GetEnumerator();
		}
	}
}
