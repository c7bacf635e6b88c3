namespace SharedTools.FormTools
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public class Fader
    {
        /// <summary>
        /// The form must be set through Frm before WindowFadeIn is called; otherwise a blank new
        /// Form is faded in.
        /// </summary>
        public Form frm = new Form();

        private Timer time = new Timer();
        public bool fadeComplete = false;

        public float Step = 0;

        public Form Frm
        {
            set { frm = value; }
        }

        public void fade(object sender, DoWorkEventArgs e)
        {
            // Fades in over ten ticks of one second each.
            WindowFadeIn(1000, 0.1f);
            
        }

        public void WindowFadeIn(int interval, float steps)
        {
            
            frm.Opacity = 0.0;
            frm.Show();
            frm.BringToFront();
            Step = steps;
            // Each call starts a new timer; an earlier one is stopped and released first.
            time.Dispose();
            time = new Timer();
            time.Interval = interval;
            time.Tick += Timer_Tick;

            time.Start();
        }


        private void Timer_Tick(object sender, System.EventArgs e)
        {
            // Opacity is compared exactly with 1.0. The steps add up to values near 1, which the
            // form rounds, and fadeComplete is set once it is reached.
            if (frm.Opacity != 1.0)
            {
                frm.Opacity += Step;
            }
            else
            {
                time.Stop();
                fadeComplete = true;
            }
        }

    }
}
