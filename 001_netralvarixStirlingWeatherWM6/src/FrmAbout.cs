using System;
using System.Windows.Forms;

namespace net.ralvarix.StirlingWeather.WM6
{
    public partial class FrmAbout : Form
    {
        public FrmAbout()
        {
            InitializeComponent();
            webBrowserDisclaimer.DocumentText = "<html><body bgcolor=\"#C0C0C0\">THIS SOFTWARE IS PROVIDED BY THE COPYRIGHT HOLDERS AND CONTRIBUTORS \"AS IS\" AND ANY EXPRESS OR IMPLIED WARRANTIES, INCLUDING, BUT NOT LIMITED TO, THE IMPLIED WARRANTIES OF MERCHANTABILITY AND FITNESS FOR A PARTICULAR PURPOSE ARE DISCLAIMED. IN NO EVENT SHALL THE COPYRIGHT OWNER OR CONTRIBUTORS BE LIABLE FOR ANY DIRECT, INDIRECT, INCIDENTAL, SPECIAL, EXEMPLARY, OR CONSEQUENTIAL DAMAGES (INCLUDING, BUT NOT LIMITED TO, PROCUREMENT OF SUBSTITUTE GOODS OR SERVICES; LOSS OF USE, DATA, OR PROFITS; OR BUSINESS INTERRUPTION) HOWEVER CAUSED AND ON ANY THEORY OF LIABILITY, WHETHER IN CONTRACT, STRICT LIABILITY, OR TORT (INCLUDING NEGLIGENCE OR OTHERWISE) ARISING IN ANY WAY OUT OF THE USE OF THIS SOFTWARE, EVEN IF ADVISED OF THE POSSIBILITY OF SUCH DAMAGE.<br/><br/>WEATHER DATA AND IMAGES PROVIDED BY THE NATIONAL WEATHER SERVICE ARE PUBLIC DOMAIN AND NOT SUBJECT TO COPYRIGHT.</body></html>";
            object[] attributes;
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            attributes = myAssembly.GetCustomAttributes(typeof(System.Reflection.AssemblyTitleAttribute), false);
            if (attributes.Length > 0)
            {
                System.Reflection.AssemblyTitleAttribute titleAttribute = (System.Reflection.AssemblyTitleAttribute)attributes[0];
                labelTitle.Text = titleAttribute.Title;
            }
            attributes = myAssembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);
            if (attributes.Length > 0)
            {
                System.Reflection.AssemblyCopyrightAttribute copyrightAttribute = (System.Reflection.AssemblyCopyrightAttribute)attributes[0];
                labelCopyright.Text = copyrightAttribute.Copyright;
            }


            Version v = myAssembly.GetName().Version;
            labelVersion.Text = "Version " + v.Major.ToString() + "." + v.Minor.ToString() + "." + v.Build.ToString();
        }

        /// <summary>
        /// Starts the "iexplore" process with the address as its argument. Any exception from the
        /// launch is caught and shown to the user in an error message box, so a click never throws.
        /// </summary>
        private void LaunchIE(string sURL)
        {
            try
            {
                System.Diagnostics.Process.Start("iexplore",sURL);
            }
            catch
            {
                MessageBox.Show("Error loading " + sURL, "Stirling Weather Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
        }

        private void menuItemClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void FrmAbout_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Both panels are docked to the top, and the hidden one takes no space. Setting both
        /// heights to the client height lets whichever panel is visible fill the screen, and
        /// AutoScroll covers content that is taller.
        /// </summary>
        private void FrmAbout_Resize(object sender, EventArgs e)
        {
            panelAbout.Height = ClientSize.Height;
            panelLegal.Height = ClientSize.Height;
        }

        private void linkLabelHome_Click(object sender, EventArgs e)
        {
            LaunchIE("http://www.weather-author.example");
        }


        private void linkLabelNWS_Click(object sender, EventArgs e)
        {
            LaunchIE("http://www.nws.noaa.gov/disclaimer.html");
        }

        private void linkLabelYahoo_Click(object sender, EventArgs e)
        {
            LaunchIE("http://developer.yahoo.net/about");
        }

        private void linkLabelNWSHome_Click(object sender, EventArgs e)
        {
            LaunchIE("http://www.weather.gov/");
        }

        /// <summary>
        /// The menu item's own text holds the toggle state. The "Legal" check must match the text
        /// set in the designer, or the first click would select the wrong branch. After each click
        /// the item is relabelled to name the panel that is now hidden.
        /// </summary>
        private void menuItemToggle_Click(object sender, EventArgs e)
        {
            if(menuItemToggle.Text.Equals("Legal"))
            {
                menuItemToggle.Text = "About";
                panelLegal.Visible = true;
                panelAbout.Visible = false;
            }
            else
            {
                menuItemToggle.Text = "Legal";
                panelAbout.Visible = true;
                panelLegal.Visible = false;
            }
        }




    }
}
