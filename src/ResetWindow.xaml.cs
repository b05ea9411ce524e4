/*
 * Animates a 180-step progress bar while the device resets. At step 144 it holds the bar and polls
 * the card once per frame until the card answers, then finishes, notifies the main window and
 * closes. resetDevice starts the run by subscribing to CompositionTarget.Rendering, and the
 * stopwatch limits steps to one per 10 ms or more.
 */
using System;
using System.Diagnostics;
using System.Timers;
using System.Windows;
using System.Windows.Media;

namespace BrivaNia
{
    /// <summary>
    /// Interaction logic for ResetWindow.xaml
    /// </summary>
    public partial class ResetWindow : Window
    {
        public ResetWindow(MainWindow2 mainWindow2Pointer)
        {
            this.mainWindow2Pointer = mainWindow2Pointer;
           InitializeComponent();
           
           this.ProgressBar1.BeginInit();
           // 180 steps in all. Polling starts at step 144.
           this.ProgressBar1.Maximum = 180;
  
        }

        /// <summary>
        /// Stopwatch time of the last step, used to throttle steps.
        /// </summary>
        long lastUpdateMilliSeconds = 0;
        int statusBarValue = 0;
        MainWindow2 mainWindow2Pointer;
        /// <summary>
        /// Set once the card answers. It stops polling and lets the bar run on to 180.
        /// </summary>
        bool responded = false;
       
        public void resetDevice()
        {
            statusBarValue = 0;
            ProgressBar1.Value = 0;
           
            stopwatch.Start();
          
            this.ProgressBar1.Value = 0;
            CompositionTarget.Rendering += CompositionTargetRendering;
           
        }

        Stopwatch stopwatch = new Stopwatch();
        bool waitingForDevice = false;


        void CompositionTargetRendering(object sender, EventArgs e)
        {
            // A step needs elapsed ≥ last + 11 ms, so reaching 144 takes at least 1584 ms and
            // reaching 180 at least 1980 ms.
            if (stopwatch.ElapsedMilliseconds > lastUpdateMilliSeconds + 10)
            {
                lastUpdateMilliSeconds = stopwatch.ElapsedMilliseconds;

                if (waitingForDevice)
                {
                    extendedResetLabel.Visibility = Visibility.Visible;
                    ProgressBar1.Value = statusBarValue;
                }

                else
                {
                  
                    // The tick after the bar reaches 180 notifies the main window and closes.
                    // OnClosed then unsubscribes the handler.
                    if (statusBarValue < 180)
                    {
                        ProgressBar1.Value = ++statusBarValue;
                    }


                    else
                    {
                        stopwatch.Stop();
                        mainWindow2Pointer.onResetWindowClose();
                        this.Close();
                       
                    }

                }


            }

            // This check runs every frame, not only on throttled ticks, so the card is polled each
            // frame until it answers.
            if (statusBarValue >= 144 && !responded)
            {
                waitingForResponse();
               
            }

        }

        /// <summary>
        /// Runs on the UI thread and polls the card once. While either error code is nonzero it
        /// returns, so the frame renders with the extended-reset label and the next frame polls
        /// again.
        /// </summary>
        private void waitingForResponse()
        {
            // Set before polling, so throttled ticks hold the bar and show the extended-reset
            // label while the card is silent.
            waitingForDevice = true;

            MyDll.SendLongCommand(0, mainWindow2Pointer.cardNumber, 0);
            uint returnValue = MyDll.GetErrorCode();

            if (returnValue == 0)
            {
                MyDll.WaitForResponse();
                returnValue = MyDll.GetErrorCode();
            }
            if (returnValue != 0)
                return;

            stopwatch.Start();

            responded = true;
            waitingForDevice = false;

        }

        /// <summary>
        /// Rendering is a static event, so the handler is removed when the window closes.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            CompositionTarget.Rendering -= CompositionTargetRendering;
        }
    }
}
