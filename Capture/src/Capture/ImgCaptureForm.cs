/*
 * Holds three independent helpers for the capture program: a fixed-size dialog form with no
 * controls, a frame-rate meter and a static file logger. FPSCounter counts frames reported through
 * CaptureEvent and turns them into a smoothed frames-per-second figure, recomputed from both a
 * once-a-second UI timer and every fifth frame. EventLogger queues formatted messages in a shared
 * list guarded by a one-slot semaphore, and a background thread moves them one at a time into a
 * dated text file. StartLogger must run before LogMsg has any effect, and StopLogger writes out
 * whatever the thread left queued before closing the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;



using ZENNERIO;

namespace Capture
{
    /// <summary>
    /// Designer-built dialog with a fixed single border, no minimize or maximize box and a 284 by
    /// 120 client area; the shown code adds no controls to it.
    /// </summary>
    public class FormText : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        public FormText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases the designer container only on explicit disposal, then lets the base form
        /// release its handle and child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 120);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormText";
            this.Text = "Text Annotation";
            this.ResumeLayout(false);

        }

        #endregion
    }

    /// <summary>
    /// Measures captured frames per second, smoothing the value so small jitter is averaged out
    /// while larger changes show at once.
    /// </summary>
    public class FPSCounter
    {
        /// <summary>
        /// UI timer that forces a recalculation about once a second, so the figure falls toward
        /// zero when CaptureEvent stops being called.
        /// </summary>
        System.Windows.Forms.Timer m_Timer;
        /// <summary>
        /// Running total of frames; its difference from m_nCapturedFramesPrev, the total at the
        /// last recalculation, is the frame count for the current interval.
        /// </summary>
        long m_nCapturedFrames = 0;
        long m_nCapturedFramesPrev = 0;
        /// <summary>
        /// Smoothed rate returned by FPS; starts at 0.
        /// </summary>
        double m_fFPSFiltered = 0;

        /// <summary>
        /// Times the interval since the last recalculation; Update uses its Duration as seconds and
        /// restarts it after each recalculation.
        /// </summary>
        HPTimer m_HPTimer;

        public FPSCounter()
        {
            m_HPTimer = new HPTimer();
            m_HPTimer.Start();

            m_Timer = new System.Windows.Forms.Timer();
            m_Timer.Interval = 1000; // ms
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
            m_Timer.Enabled = true;
        }

        private void m_Timer_Tick(object sender, EventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Recalculates the rate from the frames counted since the last recalculation. With less
        /// than a second elapsed it returns without restarting the interval timer, so frames keep
        /// adding up until a full second has passed.
        /// </summary>
        private void Update()
        {


            m_HPTimer.Read();
            double dT = m_HPTimer.Duration;
            if (dT < 1.0)
            {
                return;
            }


            // For example, 30 new frames over 1.2 s give a raw rate of 25.
            double fFPSRaw = (m_nCapturedFrames - m_nCapturedFramesPrev) / dT; // frames / second

            // A jump of more than 2 fps replaces the filtered value outright (filtered 10, raw 25
            // gives 25); a smaller difference is averaged (filtered 26, raw 25 gives 25.5).
            if (Math.Abs(m_fFPSFiltered - fFPSRaw) > 2.0)
            {
                m_fFPSFiltered = fFPSRaw;
            }
            else
            {
                m_fFPSFiltered = (m_fFPSFiltered + fFPSRaw) / 2;
            }


            // Restarting the timer and saving the frame total together make the next interval
            // start from the same point.
            m_HPTimer.Start();

            m_nCapturedFramesPrev = m_nCapturedFrames;
        }

        /// <summary>
        /// Call once per captured frame. Every fifth frame also calls Update, which only
        /// recalculates if a second has passed, so at high frame rates the figure can refresh
        /// between timer ticks.
        /// </summary>
        public void CaptureEvent()
        {
            m_nCapturedFrames++;
            if (m_nCapturedFrames % 5 == 0)
            {
                Update();
            }
        }

        public double FPS
        {
            get { return m_fFPSFiltered; }
        }
    }



    /// <summary>
    /// Static, process-wide logger: callers add lines to m_LogList under m_Locker, and a background
    /// thread writes them to the file.
    /// </summary>
    internal class EventLogger
    {
        /// <summary>
        /// Folder of the log file; StartLogger replaces this initial value with the common
        /// application data folder and makes sure it ends in a backslash.
        /// </summary>
        public static string m_szLogPath = @"C:\";

        public enum EVENTTYPE { INFO, WARN, ERROR , VERBOSE };


        /// <summary>
        /// An initial and maximum count of 1 makes the semaphore a lock around m_LogList, shared by
        /// LogMsg and the writer thread.
        /// </summary>
        static Semaphore m_Locker = new Semaphore(1, 1);
        static System.IO.StreamWriter m_Writer = null;
        static System.Threading.Thread m_WriteThread = null;
        /// <summary>
        /// Set by StopLogger, by a failed thread start or by any exception in the writer thread;
        /// volatile so the writer loop sees the change.
        /// </summary>
        static volatile bool m_bThreadStop = false;

        /// <summary>
        /// Queue of formatted lines waiting to be written; created in StartLogger, so it is null
        /// until the logger has started once.
        /// </summary>
        static List<string> m_LogList;

        /// <summary>
        /// When false, LogMsg discards VERBOSE messages; the other types are not affected.
        /// </summary>
        static bool m_bVerbose = false;

        public static void LogVerbose(bool bLogVerbose)
        {
            m_bVerbose = bLogVerbose;
        }

        /// <summary>
        /// Opens a new time-stamped log file and starts the writer thread, returning true at once
        /// if the thread is already running. Either failure shows a message box and returns false;
        /// success also shows a modal message box, so the call blocks until the user dismisses it.
        /// </summary>
        public static bool StartLogger()
        {
            if (Running())
            {
                return true;
            }
            string szFname = "";

            m_szLogPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            if (!m_szLogPath.EndsWith(@"\"))
            {
                m_szLogPath += @"\";
            }

            try
            {
                string szYear = System.DateTime.Now.Year.ToString();
                string szMonth, szDay;
                int nMonth = System.DateTime.Now.Month;
                int nDay = System.DateTime.Now.Day;
                // Pads month and day to two digits, so a month of 3 becomes "03".
                if (nMonth < 10)
                {
                    szMonth = "0" + nMonth.ToString();
                }
                else
                {
                    szMonth = nMonth.ToString();
                }
                if (nDay < 10)
                {
                    szDay = "0" + nDay.ToString();
                }
                else
                {
                    szDay = nDay.ToString();
                }


                // The stamp is day-month-year followed by hours, minutes and seconds, so two
                // starts in the same second share a file name; the writer opens it in append mode.
                string szDate = szDay + "-" + szMonth + "-" + szYear + "-" + System.DateTime.Now.ToString("HHmmss") ;


                szFname = m_szLogPath + "GallafenEventLog_" + szDate + ".txt";

                m_Writer = new System.IO.StreamWriter(szFname, true);
                m_LogList = new List<string>();


                // Header lines are written directly because the writer thread has not started yet.
                WriteLine("-----------------------------------");
                WriteLine("-----------------------------------");
                WriteLine("Opening Log" );
                WriteLine("Date:" + szDate); 
                WriteLine("Time:" + System.DateTime.Now.ToString());
                WriteLine("------");
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Unable to Start the Event Log in the specified path:" + szFname);
                return false;
            }

            try
            {
                m_bThreadStop = false;
                m_WriteThread = new System.Threading.Thread(new System.Threading.ThreadStart(WriteLogBufsThread));
                m_WriteThread.Start();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Problem starting the diagnostics logger thread.");
                m_bThreadStop = true;
                return false;
            }
            System.Windows.Forms.MessageBox.Show("Started Diagnotics Logger in:" + szFname,"Diagnostics Active" , MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }

        /// <summary>
        /// Reports whether the writer thread exists and is still alive; once the thread exits, for
        /// any reason, this returns false.
        /// </summary>
        public static bool Running()
        {
            if (m_WriteThread == null)
            {
                return false;
            }
            if (m_WriteThread.IsAlive)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Signals the writer thread to stop and polls every 100 ms, at most 101 times (about ten
        /// seconds), before moving on. Lines still queued are then written directly, followed by
        /// closing lines, and the writer is disposed even if that writing throws.
        /// </summary>
        public static void StopLogger()
        {
            m_bThreadStop = true;
            int i = 0;
            while (Running())
            {
                System.Threading.Thread.Sleep(100);
                i++;
                if (i > 100)
                {
                    break;
                }
            }
            //ok, now make sure everything is flushed.
            if (m_Writer != null)
            {
                try
                {
                    while (m_LogList.Count > 0)
                    {
                        WriteLine(m_LogList[0]);
                        m_LogList.RemoveAt(0);
                        m_Writer.Flush();
                    }

                    WriteLine("Closing Log:" + System.DateTime.Now.ToString() );
                    WriteLine("CLOSED LOG-----------------------------------");
                }
                catch
                {

                }
                finally
                {
                    m_Writer.Dispose();
                    m_Writer.Close();
                }
            }
        }

        /// <summary>
        /// Formats and queues one message without touching the file, so callers wait only for the
        /// list lock. It returns without queuing when the writer thread is not running, when a stop
        /// has been requested, or when the type is VERBOSE and verbose logging is off.
        /// </summary>
        public static void LogMsg(string sMessage, EVENTTYPE eventType)
        {
            if (!Running())
            {
                return;
            }
            if (m_bThreadStop)
            {
                return;
            }
            if (!m_bVerbose)
            {
                if (eventType == EVENTTYPE.VERBOSE)
                {
                    return;
                }
            }


            m_Locker.WaitOne();

            try
            {
                string szPrefix;
                // The prefix uses the current culture's short date and long time formats, then the
                // type tag, giving "<date> <time> ==> WARNING:" followed by the message.
                string szDateTime = System.DateTime.Now.ToShortDateString() + " " + System.DateTime.Now.ToLongTimeString() + " ==> ";

                string szType = "EVENT:";
                switch (eventType)
                {
                    case EVENTTYPE.VERBOSE:
                        szType = "DETAIL:";
                        break;
                    case EVENTTYPE.INFO:
                        szType = "INFO:";
                        break;
                    case EVENTTYPE.WARN:
                        szType = "WARNING:";
                        break;
                    case EVENTTYPE.ERROR:
                        szType = "ERROR:";
                        break;
                    default:
                        szType = "EVENT:";
                        break;
                }
                szPrefix = szDateTime + szType;

                m_LogList.Add(szPrefix + sMessage);
            }
            catch
            {

            }
            finally
            {
                m_Locker.Release();
            }
        }

        static void WriteLine(string szLine)
        {
            m_Writer.WriteLine(szLine);
        }

        /// <summary>
        /// Writer thread body, writing at most one queued line per wake-up. The wait starts at 2
        /// ms, doubles up to 256 ms while the list is empty (2, 4, 8 ... 256) and halves down to no
        /// less than 4 ms after each write, so it polls slowly when idle and speeds up under load.
        /// </summary>
        static void WriteLogBufsThread()
        {
            int nSleepInterval = 2;
            while (!m_bThreadStop)
            {
                try
                {
                    System.Threading.Thread.Sleep(nSleepInterval);

                    m_Locker.WaitOne();

                    if (m_LogList.Count == 0)
                    {
                        m_Locker.Release();
                        nSleepInterval = Math.Min(256, nSleepInterval * 2);
                    }
                    else
                    {
                        // The line is written inside the lock but flushed after releasing it, so
                        // LogMsg callers are not held up by the flush.
                        WriteLine(m_LogList[0]);
                        m_LogList.RemoveAt(0);
                        m_Locker.Release();

                        m_Writer.Flush();

                        nSleepInterval = Math.Max(4, nSleepInterval / 2);

                    }
                }
                catch
                {
                    // Any exception ends the loop; Running then reports false and LogMsg stops
                    // queuing.
                    m_bThreadStop = true;
                }
            }
            try
            {
                m_Locker.Release();
            }
            catch
            {

            }
        }
    }
}
