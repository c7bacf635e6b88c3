using System;
using System.Windows.Forms;

namespace SharedTools.StatusTools
{
    /// <summary>
    /// Drives the progress bars and status texts the main window shows for a module. Work runs
    /// on BackgroundWorkers, so every change is posted to the thread that owns the control. A
    /// control left null is skipped.
    /// </summary>
    public class StatusHelper
    {
        private ProgressBar currentProgress;
        private ProgressBar overallProgress;
        private Label currentStatus;
        private Label overallStatus;

        public StatusHelper(ProgressBar currentProgress, ProgressBar overallProgress, Label currentStatus, Label overallStatus)
        {
            this.currentProgress = currentProgress;
            this.overallProgress = overallProgress;
            this.currentStatus = currentStatus;
            this.overallStatus = overallStatus;
        }

        public void SetCurrentProgressLimit(int limit)
        {
            onControl(currentProgress, delegate { currentProgress.Value = 0; currentProgress.Maximum = Math.Max(limit, 1); });
        }

        /// <summary>
        /// Moves the current bar on by step, stopping at its limit.
        /// </summary>
        public void IncrimentCurrentProgress(int step)
        {
            onControl(currentProgress, delegate { currentProgress.Value = Math.Min(currentProgress.Maximum, currentProgress.Value + step); });
        }

        public void resetCurrentStatusProgressBar()
        {
            onControl(currentProgress, delegate { currentProgress.Value = 0; });
        }

        public void resetOverallProgressBar()
        {
            onControl(overallProgress, delegate { overallProgress.Value = 0; });
        }

        public void displayCurrentProgress(string text)
        {
            onControl(currentStatus, delegate { currentStatus.Text = text; });
        }

        public void displayOverallProgress(string text)
        {
            onControl(overallStatus, delegate { overallStatus.Text = text; });
        }

        private static void onControl(Control control, MethodInvoker change)
        {
            if (control == null)
                return;
            if (control.InvokeRequired)
                control.Invoke(change);
            else
                change();
        }
    }
}
