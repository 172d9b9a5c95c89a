using System.Collections.Generic;
using System.Windows.Media;

namespace MultiDiePlugin.Common
{
	/// <summary>
	/// Holds the colour of each colour key.
	/// </summary>
	public class Legend
	{
		private Dictionary<string, Color> _legendPair = new Dictionary<string, Color>();

		public IDictionary<string, Color> LegendPair
		{
			get { return _legendPair; }
		}

		/// <summary>
		/// Adds one key with its colour. A key that is already there throws an ArgumentException.
		/// </summary>
		public void AddLegend(string text, Color color)
		{
			_legendPair.Add(text, color);
		}
	}
}
