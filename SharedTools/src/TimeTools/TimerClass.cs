using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace SharedTools.TimeTools {
    /// <summary>
    /// A timer class for use in software applications
    /// </summary>
    public class AdvancedTimer {
        /// <summary>
        /// The member Timer
        /// </summary>
        private Timer timer = new Timer();
        /// <summary>
        /// Time for the timer to last for
        /// </summary>
        private int timerLength;
        /// <summary>
        /// The index of the timer
        /// </summary>
        private int timerIndex;
        /// <summary>
        /// Delegate to handle the event
        /// </summary>
        public delegate void timesUP(object source, timerEventArgs arg);
        /// <summary>
        /// The event that is fired when the timer if over
        /// </summary>
        public event timesUP timeup;
        private int fired = 0;
        private int timerFireTimes;

        /// <summary>
        /// The Length of the timer
        /// </summary>
        public int TimerLength {
            get { return timerLength; }
            set { timerLength = value; }
        }
        /// <summary>
        /// The ID of the timer
        /// </summary>
        public int TimerIndex {
            get { return timerIndex; }
            set { timerIndex = value; }
        }
        /// <summary>
        /// how many times the timer should fire before stopping
        /// </summary>
        public int TimerFireTimes {
            get { return timerFireTimes; }
            set { timerFireTimes = value; }
        }

        /// <summary>
        /// Start the Timer
        /// </summary>
        public void startTimer() {
            timer.Interval = timerLength * 600;
            // A restart counts its firings afresh and keeps a single handler.
            fired = 0;
            timer.Tick -= new EventHandler(timer_Tick);
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e) {
            timerEventArgs timerArgs = new timerEventArgs();
            timerArgs.timerIndex = timerIndex;
            fired++;
            if (timerFireTimes != 0) {
                if (fired == timerFireTimes) {
                    timer.Stop();
                }
            }
            timeup(this, timerArgs);
        }
        /// <summary>
        /// Stop the Timer
        /// </summary>
        public void stopTimer() {
            timer.Stop();
        }


    }

    

    /// <summary>
    /// The arguments for the timer event
    /// </summary>
    public class timerEventArgs : EventArgs {
        /// <summary>
        /// The index of the Timer
        /// </summary>
        public int timerIndex;
    }
}
