/*
 * Event data for one die: an id and a label, both fixed when constructed.
 */
using System;

namespace MultiDiePlugin.Common
{
	public class DieEventArgs : EventArgs
	{
		public DieEventArgs(int dieId, string label)
		{
			DieId = dieId;
			Label = label;
		}

		public int DieId { get; private set; }

		public string Label { get; private set; }
	}
}
