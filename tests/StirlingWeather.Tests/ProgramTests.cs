using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using net.ralvarix.StirlingWeather.Library;
using net.ralvarix.StirlingWeather.WM6;
using Xunit;
using static StirlingWeather.Tests.ProgramSession;
using static StirlingWeather.Tests.Step;

namespace StirlingWeather.Tests
{
    /// <summary>
    /// The WM6 program's jobs, through its forms as Program.Main starts them, against the stand-in.
    /// </summary>
    public class ProgramTests
    {
        private static string[] Rows(FrmLocations f)
        {
            // The first-column text of each row of listViewLocations, in list order.
            return Get<ListView>(f, "listViewLocations").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Selects one row, as a tap on it does.
        /// </summary>
        private static void Pick(FrmLocations f, int row)
        {
            ListView list = Get<ListView>(f, "listViewLocations");
            // Cleared first, so that the chosen row is the only selection.
            list.SelectedItems.Clear();
            list.Items[row].Selected = true;
        }

        /// <summary>
        /// Selects the entry whose ToString equals the text. A text that is not in the list gives
        /// IndexOf -1, which leaves the box with no selection.
        /// </summary>
        private static void Choose(ComboBox box, string text)
        {
            box.SelectedIndex = box.Items.Cast<object>().Select(o => o.ToString()).ToList().IndexOf(text);
        }

        /// <summary>
        /// Fills the add form as a user would, state before station and then the zip, and confirms
        /// with Done.
        /// </summary>
        private static void AddLocation(FrmAddLocation f, string state, string station, string zip)
        {
            Choose(Get<ComboBox>(f, "comboBoxState"), state);
            Choose(Get<ComboBox>(f, "comboBoxStation"), station);
            Get<TextBox>(f, "textBoxZipCode").Text = zip;
            Menu(f, "Done");
        }

        /// <summary>
        /// With no saved data the program opens on the locations form. Cancelling without a
        /// location shows the message, and after OK the program ends. Run checks that it ended and
        /// that every step was played.
        /// </summary>
        [Fact]
        public void FirstStartWithoutLocationsAsksForOneAndEndsWithoutIt()
        {
            Reset();

            Run(On<FrmLocations>(f => Menu(f, "Cancel")),
                Message("No locations found.", "OK"));
        }

        /// <summary>
        /// Adds a station and then the same one again. The list keeps one selected row. Select
        /// shows it on the main form, whose warnings panel then holds two links from the server's
        /// answer. Both dialogs are disposed once the program ends.
        /// </summary>
        [Fact]
        public void AddLocationFetchesItAndListsItSelected()
        {
            Reset();
            FrmLocations locations = null;
            FrmAddLocation add = null;

            Run(On<FrmLocations>(f =>
                {
                    locations = f;
                    Menu(f, "Add");
                }),
                On<FrmAddLocation>(f =>
                {
                    add = f;
                    // The state combo lists the states of the server's station index, each once.
                    Assert.Equal(new[] { "AZ", "IL", "MI" }, Get<ComboBox>(f, "comboBoxState").Items.Cast<string>().ToArray());
                    AddLocation(f, "MI", "Grand Rapids, Gerald R. Ford International Airport", "49512");
                }),
                On<FrmLocations>(f =>
                {
                    Assert.Equal(new[] { "Grand Rapids, Gerald R. Ford International Airport - 49512" }, Rows(f));
                    // A newly added location is listed already selected, so Select needs no tap
                    // first.
                    Assert.True(Get<ListView>(f, "listViewLocations").Items[0].Selected);
                    Menu(f, "Add");
                }),
                // The same location again keeps its one row.
                On<FrmAddLocation>(f => AddLocation(f, "MI", "Grand Rapids, Gerald R. Ford International Airport", "49512")),
                On<FrmLocations>(f =>
                {
                    Assert.Equal(new[] { "Grand Rapids, Gerald R. Ford International Airport - 49512" }, Rows(f));
                    Assert.True(Get<ListView>(f, "listViewLocations").Items[0].Selected);
                    Menu(f, "Select");
                }),
                On<FrmMain>(f =>
                {
                    // The location label joins the station name and its state.
                    Assert.Equal("Grand Rapids, Gerald R. Ford International Airport, MI", Get<Label>(f, "labelLocation").Text);
                    Menu(f, "Warnings");
                    Assert.Equal(2, Get<Panel>(f, "panelWarningLinks").Controls.Count);
                    Menu(f, "Exit");
                }));

            // Checked after Run returns, when the program has ended.
            Assert.True(add.IsDisposed);
            Assert.True(locations.IsDisposed);
        }

        /// <summary>
        /// A three-digit zip is refused with a message, and the add form stays open for another
        /// try. Zip 00000 reaches the fetch, which fails. The failure is reported, no row is added,
        /// and cancelling the empty list ends the program.
        /// </summary>
        [Fact]
        public void AddLocationRefusesAShortZipAndReportsAFailedFetch()
        {
            Reset();

            Run(On<FrmLocations>(f => Menu(f, "Add")),
                On<FrmAddLocation>(f => AddLocation(f, "IL", "Chicago O'Hare International Airport", "606")),
                Message("ZIP Code is a required field.", "OK"),
                On<FrmAddLocation>(f => AddLocation(f, "IL", "Chicago O'Hare International Airport", "00000")),
                Message("Unable to load data for new location.", "OK"),
                On<FrmLocations>(f =>
                {
                    Assert.Empty(Rows(f));
                    Menu(f, "Cancel");
                }),
                Message("No locations found.", "OK"));
        }

        [Fact]
        public void ChooseLocationShowsThePickRefreshedAndCancelKeepsTheShownOne()
        {
            // Chicago's saved observation is made an hour old and given a marker location. A label
            // that shows the station's full name therefore proves the pick was fetched again and
            // not shown from the cache.
            Weather weather = Save("KDTW 48174 MIZ076", "KORD 60666 ILZ014");
            WeatherCacheItem chicago = (WeatherCacheItem)weather.CachedData[1];
            chicago.Current.Location = "An hour ago";
            chicago.Current.ObservationDateTime = DateTime.Now.AddHours(-1);
            // Saved again, so the program starts from the changed copy.
            weather.SaveConfiguration();
            FrmLocations selected = null, cancelled = null;

            Run(On<FrmMain>(f => Menu(f, "Choose Location")),
                On<FrmLocations>(f =>
                {
                    selected = f;
                    // CachedData keeps the order of Save's arguments, so row 1 is KORD.
                    Pick(f, 1);
                    Menu(f, "Select");
                }),
                On<FrmMain>(f =>
                {
                    Assert.Equal("Chicago O'Hare International Airport, IL", Get<Label>(f, "labelLocation").Text);
                    Menu(f, "Choose Location");
                }),
                On<FrmLocations>(f =>
                {
                    cancelled = f;
                    Pick(f, 0);
                    Menu(f, "Cancel");
                }),
                On<FrmMain>(f =>
                {
                    // Cancel leaves the main form on Chicago, although Detroit was picked in the
                    // dialog.
                    Assert.Equal("Chicago O'Hare International Airport, IL", Get<Label>(f, "labelLocation").Text);
                    Menu(f, "Exit");
                }));

            // Both dialogs, the one closed by Select and the one closed by Cancel, were disposed.
            Assert.True(selected.IsDisposed);
            Assert.True(cancelled.IsDisposed);
        }

        /// <summary>
        /// With two locations the first delete removes the selected one, Detroit, which Save
        /// selected. With one location left, the second delete changes nothing.
        /// </summary>
        [Fact]
        public void DeleteRemovesTheSelectedLocationWhileMoreThanOneIsListed()
        {
            Save("KDTW 48174 MIZ076", "KORD 60666 ILZ014");

            Run(On<FrmMain>(f => Menu(f, "Choose Location")),
                On<FrmLocations>(f =>
                {
                    Menu(f, "Delete Selected");
                    Assert.Equal(new[] { "Chicago O'Hare International Airport - 60666" }, Rows(f));
                    Menu(f, "Delete Selected");
                    Assert.Equal(new[] { "Chicago O'Hare International Airport - 60666" }, Rows(f));
                    Menu(f, "Select");
                }),
                On<FrmMain>(f =>
                {
                    Assert.Equal("Chicago O'Hare International Airport, IL", Get<Label>(f, "labelLocation").Text);
                    Menu(f, "Exit");
                }));

            // The shown location, the last one, deleted and the dialog cancelled: the selection
            // that the timer and the next start read moves to the one left.
            Save("KDTW 48174 MIZ076", "KORD 60666 ILZ014").SelectedIndex = 1;

            Run(On<FrmMain>(f => Menu(f, "Choose Location")),
                On<FrmLocations>(f =>
                {
                    Menu(f, "Delete Selected");
                    Menu(f, "Cancel");
                }),
                On<FrmMain>(f => Menu(f, "Exit")));

            // A fresh Weather on the program folder reads what the program saved when it ended.
            Weather saved = new Weather(Folder);
            saved.LoadConfiguration();
            Assert.Equal("KDTW", ((WeatherCacheItem)saved.CachedData[saved.SelectedIndex]).Station.StationID);
        }

        /// <summary>
        /// Three locations, stepped through with Choose Location. The temperature colour follows
        /// the reading: 32 F is blue, 40 F black and 90 F red. Celsius is rounded to the nearest
        /// whole degree: 25 F is -3.9 C and shows -4, 26 F is -3.3 C and shows -3, and 90 F is 32.2
        /// C and shows 32.
        /// </summary>
        [Fact]
        public void CurrentViewShowsTheReadingsAndColoursTheTemperatures()
        {
            Save("KGRR 49512 MI", "KORD 60666 ILZ014", "KPHX 85034 AZ");
            Action<FrmLocations> second = f =>
            {
                // SelectedItem is the row of the location now shown, so +1 picks the next saved
                // one.
                Pick(f, f.SelectedItem + 1);
                Menu(f, "Select");
            };

            Run(On<FrmMain>(f =>
                {
                    Assert.Equal("Grand Rapids, Gerald R. Ford International Airport, MI", Get<Label>(f, "labelLocation").Text);
                    Assert.Equal("32 F (0 C)", Get<Label>(f, "labelCurrentTemp").Text);
                    Assert.Equal(Color.Blue, Get<Label>(f, "labelCurrentTemp").ForeColor);
                    Assert.Equal("25 F (-4 C)", Get<Label>(f, "labelWindChillTemp").Text);
                    Assert.Equal(Color.Blue, Get<Label>(f, "labelWindChillTemp").ForeColor);
                    Assert.Equal("Wind: From the Southwest at 8 MPH", Get<Label>(f, "labelWind").Text);
                    Assert.Equal("Overcast", Get<Label>(f, "labelConditions").Text);
                    Assert.Equal("Humidity: 78%", Get<Label>(f, "labelHumidity").Text);
                    Assert.Equal("Dew Point: 26 F (-3 C)", Get<Label>(f, "labelDewPoint").Text);
                    // 29.98 inHg at about 33.864 mb per inch is 1015.24, shown with one decimal as
                    // 1015.2 mb.
                    Assert.Equal("Pressure: 29.98\" (1015.2 mb)", Get<Label>(f, "labelPressure").Text);
                    Assert.Equal("Visibility: 10 mi", Get<Label>(f, "labelVisibility").Text);
                    Assert.StartsWith("Last Updated: Last Updated on ", Get<Label>(f, "labelLastUpdated").Text);
                    // The icon is saved into Icons beside the program when it is first fetched,
                    // and it is shown at 55 by 58.
                    Assert.True(File.Exists(Path.Combine(Folder, "Icons", "ovc.jpg")));
                    Assert.Equal(new Size(55, 58), Get<PictureBox>(f, "pictureBoxIcon").Image.Size);
                    Menu(f, "Choose Location");
                }),
                On(second),
                On<FrmMain>(f =>
                {
                    Assert.Equal("40 F (4 C)", Get<Label>(f, "labelCurrentTemp").Text);
                    Assert.Equal(Color.Black, Get<Label>(f, "labelCurrentTemp").ForeColor);
                    Menu(f, "Choose Location");
                }),
                On(second),
                On<FrmMain>(f =>
                {
                    // Phoenix's reading, the third location, reached after two presses of second.
                    Assert.Equal("90 F (32 C)", Get<Label>(f, "labelCurrentTemp").Text);
                    Assert.Equal(Color.Red, Get<Label>(f, "labelCurrentTemp").ForeColor);
                    // This reading has no wind chill, so it shows NA in black.
                    Assert.Equal("NA", Get<Label>(f, "labelWindChillTemp").Text);
                    Assert.Equal(Color.Black, Get<Label>(f, "labelWindChillTemp").ForeColor);
                    Menu(f, "Exit");
                }));
        }

        /// <summary>
        /// One display a day, dated from today, so the server's forecast is computed against the
        /// current date. The first day shows a high of 26 F in blue and a low of 16 F. The seventh
        /// day has no low and shows N/A in black.
        /// </summary>
        [Fact]
        public void ExtendedViewShowsADisplayADay()
        {
            Save("KDTW 48174 MIZ076");

            Run(On<FrmMain>(f =>
            {
                // Extended hides panelCurrent and shows panelExtended.
                Menu(f, "Extended");
                Panel panel = Get<Panel>(f, "panelExtended");
                Assert.True(panel.Visible);
                Assert.False(Get<Panel>(f, "panelCurrent").Visible);
                // The days are docked to the top from the last one, so the first day is added last.
                ExtendedForecastDayDisplay[] days = panel.Controls.OfType<ExtendedForecastDayDisplay>().Reverse().ToArray();
                Assert.Equal(7, days.Length);
                Assert.Equal(DateTime.Today.ToString("dddd MMM d"), Get<Label>(days[0], "labelDay").Text);
                Assert.Equal("26 F", Get<Label>(days[0], "labelHighTemp").Text);
                Assert.Equal(Color.Blue, Get<Label>(days[0], "labelHighTemp").ForeColor);
                Assert.Equal("16 F", Get<Label>(days[0], "labelLowTemp").Text);
                Assert.Equal("Snow Showers", Get<Label>(days[0], "lblWeather").Text);
                Assert.Equal(new Size(55, 58), Get<PictureBox>(days[0], "pictureBoxIcon").Image.Size);
                Assert.Equal(DateTime.Today.AddDays(6).ToString("dddd MMM d"), Get<Label>(days[6], "labelDay").Text);
                Assert.Equal("N/A", Get<Label>(days[6], "labelLowTemp").Text);
                Assert.Equal(Color.Black, Get<Label>(days[6], "labelLowTemp").ForeColor);
                Menu(f, "Exit");
            }));
        }

        /// <summary>
        /// Puts an iexplore first on PATH that writes the address it is started with to a file.
        /// </summary>
        private static string Browser()
        {
            // A fixed folder reused by every test that calls this. The old opened.txt is deleted
            // so that Opened waits for this test's address.
            string dir = Path.Combine(Path.GetTempPath(), "StirlingWeather.Tests.browser");
            string opened = Path.Combine(dir, "opened.txt");
            Directory.CreateDirectory(dir);
            File.Delete(opened);
            // The script writes to a .part file and then renames it, so Opened never reads a
            // half-written file.
            File.WriteAllText(Path.Combine(dir, "iexplore"), "#!/bin/sh\necho \"$1\" > \"" + opened + ".part\"; mv \"" + opened + ".part\" \"" + opened + "\"\n");
            // chmod makes the script runnable, so these tests need a system with sh and chmod.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "iexplore")).WaitForExit();
            // Prepended only once, so repeated calls do not lengthen PATH. The ':' separator is
            // the Unix one.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(dir))
                Environment.SetEnvironmentVariable("PATH", dir + ":" + Environment.GetEnvironmentVariable("PATH"));
            return opened;
        }

        private static string Opened(string file)
        {
            // Polls up to 100 times at 100 ms, about ten seconds. If the file never appears,
            // ReadAllText throws and the step fails.
            for (int i = 0; i < 100 && !File.Exists(file); i++)
                System.Threading.Thread.Sleep(100);
            return File.ReadAllText(file).Trim();
        }

        private static void Click(Control control)
        {
            // LinkLabel has no PerformClick, so the protected OnClick is invoked through
            // reflection to raise Click.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The one warning for MIZ076 is shown as a link. Clicking it starts iexplore with the
        /// warning's address, and the fake browser writes that address down.
        /// </summary>
        [Fact]
        public void WarningsViewListsTheWarningsAndOpensTheirLinks()
        {
            Save("KDTW 48174 MIZ076");
            string opened = Browser();

            Run(On<FrmMain>(f =>
            {
                Menu(f, "Warnings");
                Assert.True(Get<Panel>(f, "panelWarnings").Visible);
                // Only "Last Updated: " followed, somewhere later, by a year 20xx and a space is
                // required. The rest of the date is free.
                Assert.Matches("^Last Updated: .*20[0-9][0-9] ", Get<Label>(f, "labelWarningsLastModified").Text);
                LinkLabel link = (LinkLabel)Assert.Single(Get<Panel>(f, "panelWarningLinks").Controls.Cast<Control>());
                Assert.Equal("Winter Weather Advisory - Wayne (Michigan)", link.Text);
                Click(link);
                // The address keeps its fragment after #, so the link opens the exact warning.
                Assert.Equal("http://www.weather.gov/alerts/mi.html#MIZ076.DTXWSWDTX.1200", Opened(opened));
                Menu(f, "Exit");
            }));
        }

        /// <summary>
        /// Both locations get a marker location and empty warnings and are saved. After Update, the
        /// shown location has its real name and one warning link again, and the file saved at Exit
        /// holds the other location refetched too.
        /// </summary>
        [Fact]
        public void UpdateRefetchesEveryLocation()
        {
            Weather weather = Save("KDTW 48174 MIZ076", "KORD 60666 ILZ014");
            foreach (WeatherCacheItem item in weather.CachedData)
            {
                item.Current.Location = "Before the update";
                // An empty list, so a single link after Update proves the warnings were fetched
                // again.
                item.Warnings = new gov.weather.WarningList();
            }
            weather.SaveConfiguration();

            Run(On<FrmMain>(f =>
            {
                Assert.Equal("Before the update", Get<Label>(f, "labelLocation").Text);
                Menu(f, "Update");
                Assert.Equal("Detroit Metropolitan Wayne County Airport, MI", Get<Label>(f, "labelLocation").Text);
                Assert.Single(Get<Panel>(f, "panelWarningLinks").Controls);
                Menu(f, "Exit");
            }));

            Weather saved = new Weather(Folder);
            saved.LoadConfiguration();
            // Index 1, the location not shown, was refetched and saved as well.
            Assert.Equal("Chicago O'Hare International Airport, IL", ((WeatherCacheItem)saved.CachedData[1]).Current.Location);
        }

        /// <summary>
        /// Yes empties the cache and opens the locations form with no rows, and cancelling that
        /// form ends the program after the message. No also clears the cache, as the file read
        /// afterwards shows, and the program ends right after the message, since Run returns with
        /// no step left.
        /// </summary>
        [Fact]
        public void ClearCacheEmptiesItAndAsksForALocationOrCloses()
        {
            Save("KDTW 48174 MIZ076");
            FrmLocations locations = null;

            Run(On<FrmMain>(f => Menu(f, "Clear Cache")),
                Message("Clearing all cached locations...", "Yes"),
                On<FrmLocations>(f =>
                {
                    locations = f;
                    Assert.Empty(Rows(f));
                    Menu(f, "Cancel");
                }),
                Message("No locations found.", "OK"));
            // Disposed once Run has returned.
            Assert.True(locations.IsDisposed);

            Save("KDTW 48174 MIZ076");

            Run(On<FrmMain>(f => Menu(f, "Clear Cache")),
                Message("Clearing all cached locations...", "No"));

            Weather saved = new Weather(Folder);
            saved.LoadConfiguration();
            Assert.Empty(saved.CachedData);
        }

        /// <summary>
        /// Checks the title and version labels. Legal swaps panelAbout for panelLegal, and the link
        /// on it opens the disclaimer page through the fake browser. About swaps the panels back,
        /// and Done closes the dialog.
        /// </summary>
        [Fact]
        public void AboutShowsTitleVersionAndTheLegalPage()
        {
            Save("KDTW 48174 MIZ076");
            string opened = Browser();
            FrmAbout about = null;

            Run(On<FrmMain>(f => Menu(f, "About")),
                On<FrmAbout>(f =>
                {
                    about = f;
                    Assert.Equal("Stirling Weather", Get<Label>(f, "labelTitle").Text);
                    Assert.Equal("Version 1.0.0", Get<Label>(f, "labelVersion").Text);
                    Menu(f, "Legal");
                    Assert.True(Get<Panel>(f, "panelLegal").Visible);
                    Assert.False(Get<Panel>(f, "panelAbout").Visible);
                    Click(Get<LinkLabel>(f, "linkLabelNWS"));
                    Assert.Equal("http://www.nws.noaa.gov/disclaimer.html", Opened(opened));
                    Menu(f, "About");
                    Assert.True(Get<Panel>(f, "panelAbout").Visible);
                    Menu(f, "Done");
                }),
                On<FrmMain>(f => Menu(f, "Exit")));

            Assert.True(about.IsDisposed);
        }

        [Fact]
        public void ExitSavesAndTheNextStartShowsTheSelectedLocation()
        {
            Save("KDTW 48174 MIZ076");
            // Without Stations.xml, adding a location has to load the station index again.
            File.Delete(Path.Combine(Folder, "Stations.xml"));

            Run(On<FrmMain>(f => Menu(f, "Choose Location")),
                On<FrmLocations>(f => Menu(f, "Add")),
                On<FrmAddLocation>(f => AddLocation(f, "IL", "Chicago O'Hare International Airport", "60666")),
                On<FrmLocations>(f => Menu(f, "Select")),
                On<FrmMain>(f => Menu(f, "Exit")));

            // Exit wrote both the station list and the location cache.
            Assert.True(File.Exists(Path.Combine(Folder, "Stations.xml")));
            Assert.True(File.Exists(Path.Combine(Folder, "WeatherCache2.xml")));
            // On<Form> matches whichever form shows first, so IsType proves the second start opens
            // directly on FrmMain with Chicago selected.
            Run(On<Form>(f =>
            {
                Assert.IsType<FrmMain>(f);
                Assert.Equal("Chicago O'Hare International Airport, IL", Get<Label>(f, "labelLocation").Text);
                Menu(f, "Exit");
            }));
        }

        /// <summary>
        /// Ages the observation by an hour, sets the suggested pickup to the current minute and
        /// shortens the update timer to 100 ms. The second step waits until Current has been
        /// replaced, then checks the new observation time and its label.
        /// </summary>
        [Fact]
        public void TimerRefetchesTheSelectedLocationInTheSuggestedPickupMinute()
        {
            Save("KDTW 48174 MIZ076");
            WeatherCacheItem item = null;
            gov.weather.CurrentConditions old = null;

            Run(On<FrmMain>(f =>
                {
                    // m_Weather and timerUpdate are private fields of FrmMain, read through
                    // reflection.
                    Weather weather = (Weather)typeof(FrmMain).GetField("m_Weather", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    item = (WeatherCacheItem)weather.CachedData[0];
                    old = item.Current;
                    old.ObservationDateTime = DateTime.Now.AddHours(-1);
                    // Past second 55 the minute could turn before the timer fires, so the test
                    // first waits six seconds into the next minute. For example, a start at 41:57
                    // writes "42 minutes after the hour" at 42:03.
                    if (DateTime.Now.Second > 55)
                        System.Threading.Thread.Sleep(6000);
                    // Written with two digits, so minute 5 becomes "05 minutes after the hour".
                    old.SuggestedPickup = DateTime.Now.Minute.ToString("00") + " minutes after the hour";
                    ((Timer)typeof(FrmMain).GetField("timerUpdate", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Interval = 100;
                }),
                On<FrmMain>(f => item.Current != old, f =>
                {
                    // The fresh observation lies within the past 15 minutes, unlike the hour-old
                    // one it replaced.
                    Assert.InRange(item.Current.ObservationDateTime, DateTime.Now.AddMinutes(-15), DateTime.Now);
                    // The label shows the new data's free-text observation time.
                    Assert.Equal("Last Updated: " + item.Current.ObservationTime, Get<Label>(f, "labelLastUpdated").Text);
                    Menu(f, "Exit");
                }));
        }

        /// <summary>
        /// Raises KeyDown on the form through the protected OnKeyDown, as a hardware key would.
        /// </summary>
        private static void Press(Form form, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>
        /// Down scrolls the current view by 16 pixels and Up returns it to 0. In the extended view
        /// the scrolling moves panelExtended, not the form: two Downs give -32 and an Up gives -16.
        /// AutoScrollPosition is negative once the view has been scrolled down.
        /// </summary>
        [Fact]
        public void UpAndDownScrollTheCurrentAndExtendedViews()
        {
            Save("KDTW 48174 MIZ076");

            Run(On<FrmMain>(f =>
            {
                Press(f, Keys.Down);
                Assert.Equal(-16, f.AutoScrollPosition.Y);
                Press(f, Keys.Up);
                Assert.Equal(0, f.AutoScrollPosition.Y);
                Menu(f, "Extended");
                Panel extended = Get<Panel>(f, "panelExtended");
                Press(f, Keys.Down);
                Press(f, Keys.Down);
                Assert.Equal(-32, extended.AutoScrollPosition.Y);
                Press(f, Keys.Up);
                Assert.Equal(-16, extended.AutoScrollPosition.Y);
                Menu(f, "Exit");
            }));
        }
    }
}
