/*
 * Sets out what the host can do with a die holder: reach a die through an int indexer, register
 * legend colours, read every description, and reset the dies. Two events report clicks and
 * description changes, and VisualElement supplies the control to show.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MultiDiePlugin.Common
{
	/// <summary>
	/// A multi-die holder, as the host sees it.
	/// </summary>
	public interface IMultiDie
	{
		event DieClickedHandler DieClicked;
		event DieDescriptionChangedHandler DieDescriptionChanged;

		IDieUnit this[int dieNumber] { get; }

		IDictionary<int, String> GetDiesDescriptions();

		void AddLegendBunch(IDictionary<string, Color> legendBunch);

		void AddLegend(string text, Color color);

		void ResetToDefault();

		FrameworkElement VisualElement { get; }

		IList<int> GetInvalidDieIds(IList<int> ids);

		bool UseLabelForDescription { get; set; }
	}
}
