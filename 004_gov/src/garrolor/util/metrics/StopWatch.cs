using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using veldania.med.garrolor.exceptions;

namespace veldania.med.garrolor.util.metrics
{
	/// <summary>
	/// Times a series of named tasks, one at a time: start begins a task, stop records its elapsed time.
	/// </summary>
	public class StopWatch
	{
		protected string id;
		protected IList taskNames = new ArrayList();
		protected IList taskMillis = new ArrayList();
		protected string currentTask;
		protected Stopwatch watch = new Stopwatch();
		protected long totalMillis;

		public StopWatch(string id)
		{
			this.id = id;
		}

		public virtual void start(string taskName)
		{
			// Only one task runs at a time; starting again while running throws instead of
			// discarding the current task's time.
			if (isRunning())
			{
				throw new IllegalStateException("StopWatch '" + id + "' is already running task '" + currentTask + "'");
			}
			currentTask = taskName;
			// Reset clears the previous task's time, so each task is measured from zero.
			watch.Reset();
			watch.Start();
		}

		public virtual void stop()
		{
			if (!isRunning())
			{
				throw new IllegalStateException("StopWatch '" + id + "' is not running");
			}
			watch.Stop();
			taskNames.Add(currentTask);
			taskMillis.Add(watch.ElapsedMilliseconds);
			// The total holds only stopped tasks; a task still running is not counted.
			totalMillis += watch.ElapsedMilliseconds;
			currentTask = null;
		}

		public virtual bool isRunning()
		{
			return watch.IsRunning;
		}

		/// <summary>The id and total time, then one line per task: its ms, its share of the total and its name.</summary>
		public virtual string prettyPrint()
		{
			StringBuilder sb = new StringBuilder(ToString());
			sb.Append(Environment.NewLine).Append("ms     %     task name");
			for (int i = 0; i < taskNames.Count; i++)
			{
				long ms = (long)taskMillis[i];
				// The share is integer division, truncated: 333 of 1000 ms prints 33. A zero total
				// prints 0 instead of dividing by zero.
				sb.Append(Environment.NewLine).Append(ms.ToString().PadRight(7))
					.Append((totalMillis == 0 ? 0 : ms * 100 / totalMillis).ToString().PadLeft(3)).Append("%  ")
					.Append(taskNames[i]);
			}
			return sb.ToString();
		}

		public override string ToString()
		{
			return "StopWatch '" + id + "': running time (millis) = " + totalMillis;
		}
	}
}
