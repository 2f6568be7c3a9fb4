using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using net.ralvarix.StirlingWeather.Library;
using net.ralvarix.StirlingWeather.WM6;

namespace StirlingWeather.Tests
{
    /// <summary>
    /// One step of a session: it waits until a form of its type is the last one shown (and its
    /// condition holds), then acts on it.
    /// </summary>
    public class Step
    {
        public Func<Form, bool> When;
        public Action<Form> Act;
        public string Name;

        public static Step On<T>(Action<T> act) where T : Form
        {
            return On<T>(f => true, act);
        }

        public static Step On<T>(Func<T, bool> when, Action<T> act) where T : Form
        {
            return new Step { Name = typeof(T).Name, When = f => f is T && when((T)f), Act = f => act((T)f) };
        }

        /// <summary>
        /// A message box showing this text; its button of this caption is clicked.
        /// </summary>
        public static Step Message(string text, string button)
        {
            return new Step
            {
                Name = "message \"" + text + "\"",
                When = f => f.GetType().Name == "MessageBoxForm" && ((string)Field(f, "msgbox_text")).StartsWith(text),
                Act = f => Array.Find((Button[])Field(f, "buttons"), b => b != null && b.Text.Replace("&", "") == button).PerformClick()
            };
        }

        private static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }
    }

    /// <summary>
    /// Runs the program as its entry point does, on a thread of its own, and plays steps against
    /// its forms from a timer, which also ticks inside the forms' modal loops. A failed step, or one
    /// that waits too long, closes every form so that the program ends, and the failure is rethrown.
    /// </summary>
    public class ProgramSession
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(FrmMain).Assembly.Location);

        private readonly Step[] steps;
        private int next;
        private Exception failure;
        private bool dispatched;
        private Form lastTop;
        private DateTime waitingSince = DateTime.Now;

        private ProgramSession(Step[] steps)
        {
            this.steps = steps;
        }

        public static void Run(params Step[] steps)
        {
            ProgramSession session = new ProgramSession(steps);
            Thread ui = new Thread(session.Main);
            ui.Start();
            ui.Join();
            if (session.failure != null)
                throw new Exception("After " + session.next + " steps: " + session.failure.Message, session.failure);
            if (session.next < steps.Length)
                throw new Exception("The program ended before step " + (session.next + 1) + " (" + steps[session.next].Name + ").");
        }

        private void Main()
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
            try
            {
                typeof(FrmMain).Assembly.EntryPoint.Invoke(null, new object[0]);
            }
            catch (Exception ex)
            {
                failure = failure ?? ex;
            }
            timer.Dispose();
        }

        private void Tick(object sender, EventArgs e)
        {
            if (failure == null && DateTime.Now - waitingSince > TimeSpan.FromSeconds(30))
                failure = new TimeoutException("waited for " + (next < steps.Length ? steps[next].Name : "the program to end") + ", found " + Top());
            if (failure != null)
            {
                // Closes from the last form down, each modal loop as it returns to it.
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Application.OpenForms[i].DialogResult = DialogResult.Cancel;
                    Application.OpenForms[i].Close();
                }
                return;
            }
            // A form acts on the second tick that finds it on top, once its modal loop runs.
            Form top = Top();
            bool settled = top == lastTop;
            lastTop = top;
            if (!settled || dispatched || next >= steps.Length || top == null || !steps[next].When(top))
                return;
            // The step runs from the form's message queue rather than inside this tick, so that the
            // timer goes on ticking in the modal loops that the step opens.
            Step step = steps[next++];
            dispatched = true;
            top.BeginInvoke(new MethodInvoker(delegate
            {
                dispatched = false;
                waitingSince = DateTime.Now;
                try
                {
                    step.Act(top);
                }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                }
            }));
        }

        private static Form Top()
        {
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                if (Application.OpenForms[i].Visible)
                    return Application.OpenForms[i];
            }
            return null;
        }

        /// <summary>
        /// Clicks the menu item of this caption, at any depth of the form's menu.
        /// </summary>
        public static void Menu(Form form, string text)
        {
            MenuItem item = Find(form.Menu.MenuItems, text);
            if (item == null)
                throw new ArgumentException("No menu item " + text);
            item.PerformClick();
        }

        private static MenuItem Find(Menu.MenuItemCollection items, string text)
        {
            foreach (MenuItem item in items)
            {
                MenuItem found = item.Text.Replace("&", "") == text ? item : Find(item.MenuItems, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        public static T Get<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Starts the program with no saved data and no selection.
        /// </summary>
        public static void Reset()
        {
            foreach (string file in new string[] { "WeatherCache2.xml", "Stations.xml", "RadarImages.xml" })
                File.Delete(Path.Combine(Folder, file));
            if (Directory.Exists(Path.Combine(Folder, "Icons")))
                Directory.Delete(Path.Combine(Folder, "Icons"), true);
            RegistrySettings.SelectedIndex = -1;
            StandIn.Use();
        }

        /// <summary>
        /// Saves these locations ("station zip zone") from the stand-in beside the program, the
        /// first one selected, and returns them for a test to change before the program starts.
        /// </summary>
        public static Weather Save(params string[] locations)
        {
            Reset();
            Weather weather = new Weather(Folder);
            weather.LoadConfiguration();
            foreach (string location in locations)
            {
                string[] parts = location.Split(' ');
                weather.GetForecastData(parts[0], parts[1], parts[2]);
            }
            weather.SelectedIndex = 0;
            weather.SaveConfiguration();
            return weather;
        }
    }
}
