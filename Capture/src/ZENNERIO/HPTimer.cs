using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;

namespace ZENNERIO
{
	// Simple wrapper class for the high performance timer.
	internal class HPTimer
	{
		#region Private members

		/// <summary>
		/// Both timestamps are in raw counter ticks. Duration divides by freq to turn them into
		/// seconds.
		/// </summary>
		private long startTime;
		private long stopTime;
		private long freq;

		#region Imports

		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);

        [DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceFrequency(out long lpFrequency);

		#endregion

		#endregion

		#region Public methods
		public HPTimer()
		{
			startTime = stopTime = 0;
			// The frequency is fixed while the system is running, so it is read only once.
			if (QueryPerformanceFrequency(out freq) == false)
			{
				// high-performance counter not supported, throw an exception
				throw new Win32Exception();
			}

		}

		// Start the timer
		public void Start()
		{
			// lets do the waiting threads their work
			Thread.Sleep(0);
			// Sleep(0) gives up the rest of the time slice first, so the start time is less likely
			// to fall just before the thread is swapped out.
			QueryPerformanceCounter(out startTime);
		}

		// Record the current time as the stop time.
		public void Read()
		{
			QueryPerformanceCounter(out stopTime);
		}

		#endregion


		#region Public properties

		// Gets the duration of the timer.
		public double Duration
		{
			get
			{
				// Gives seconds, e.g. 3,000,000 ticks at a frequency of 10,000,000 gives 0.3. It
				// is only meaningful after Start and then Read.
				return ((double) (stopTime - startTime) / (double) freq);
			}
		}

		#endregion
	}
}
