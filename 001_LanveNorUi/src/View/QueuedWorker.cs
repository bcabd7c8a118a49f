/*
 * Event-argument types for a queued background worker. Both add a priority, fixed at construction,
 * to the standard DoWork and completion data, and the completion args also carry the work result.
 */
using System;
using System.ComponentModel;

namespace LanveNor.Ui.View
{
	public class QueuedWorkerCompletedEventArgs : AsyncCompletedEventArgs
	{
		public QueuedWorkerCompletedEventArgs(object result, Exception error, bool cancelled, object userState, int priority)
			: base(error, cancelled, userState)
		{
			this.Result = result;
			this.Priority = priority;
		}

		#region Properties

		public object Result { get; private set; }

		public int Priority { get; private set; }

		#endregion Properties
	}

	public class QueuedWorkerDoWorkEventArgs : DoWorkEventArgs
	{
		public QueuedWorkerDoWorkEventArgs(object argument, int priority)
			: base(argument)
		{
			this.Priority = priority;
		}

		#region Properties

		public int Priority { get; private set; }

		#endregion Properties
	}
}
