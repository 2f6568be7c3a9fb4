using System;
using System.Collections.Generic;

namespace gov.weather
{
	/// <summary>
	/// One time-layout of a DWML document: its key and the start of each period.
	/// </summary>
	public class TimeLayout
	{
		private string key;
		private List<DateTime> dates = new List<DateTime>();

		public string Key
		{
			get { return key; }
			set { key = value; }
		}

		public List<DateTime> Dates
		{
			get { return dates; }
		}
	}
}
