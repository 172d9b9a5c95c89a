using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using MultiDiePlugin.Common;
using MultiDiePlugin.ZENROTRO;

namespace MultiDieExample
{
	/// <summary>
	/// Stand-in for the host program that loads the plug-in: it shows the holder in a window and
	/// prints what the holder reports on the console. F2 toggles the label mode, F5 resets the dies.
	/// </summary>
	public static class Program
	{
		private static IMultiDie _multiDie;

		[STAThread]
		public static void Main()
		{
			// The holder's own look is set on the control before the host takes it as an IMultiDie.
			DieSelectionControl holder = new DieSelectionControl();
			holder.DieCount = 10;
			holder.DieColor = Colors.Silver;
			holder.MultiDieBackground = new SolidColorBrush(Colors.Beige);
			holder.MultiDieBorderColor = new SolidColorBrush(Colors.DimGray);
			_multiDie = holder;
			_multiDie.DieClicked += MultiDie_DieClicked;
			_multiDie.DieDescriptionChanged += MultiDie_DieDescriptionChanged;

			Dictionary<string, Color> legendBunch = new Dictionary<string, Color>();
			legendBunch.Add("A", Colors.LightGreen);
			legendBunch.Add("B", Colors.LightBlue);
			_multiDie.AddLegendBunch(legendBunch);
			_multiDie.AddLegend("C", Colors.Orange);

			// Dies are found by number or by id. Key "X" has no legend entry, so die 4 shows yellow.
			_multiDie[1].ColorKey = "A";
			_multiDie[102].ColorKey = "B";
			_multiDie[3].ColorKey = "C";
			_multiDie[104].ColorKey = "X";
			_multiDie[5].ToolTip = "Die 5 has a tooltip";

			IList<int> invalidIds = _multiDie.GetInvalidDieIds(new List<int> { 101, 105, 110, 5, 111 });
			Console.WriteLine("Invalid die ids: " + String.Join(", ", invalidIds));

			Window window = new Window();
			window.Title = "Multi-die holder (F2: label mode, F5: reset)";
			window.Width = 600;
			window.Height = 600;
			window.Content = _multiDie.VisualElement;
			window.KeyDown += Window_KeyDown;
			window.Closed += Window_Closed;
			new Application().Run(window);
		}

		private static void MultiDie_DieClicked(DieEventArgs e)
		{
			Console.WriteLine("Die clicked: id " + e.DieId + ", label " + e.Label);
		}

		private static void MultiDie_DieDescriptionChanged(string newText, IDieUnit dieCntrl)
		{
			Console.WriteLine("Die " + dieCntrl.DieId + " description: " + newText);
		}

		private static void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.F2)
			{
				_multiDie.UseLabelForDescription = !_multiDie.UseLabelForDescription;
			}
			else if (e.Key == Key.F5)
			{
				_multiDie.ResetToDefault();
			}
		}

		private static void Window_Closed(object sender, EventArgs e)
		{
			foreach (KeyValuePair<int, string> entry in _multiDie.GetDiesDescriptions())
			{
				Console.WriteLine("Die " + entry.Key + ": " + entry.Value);
			}
		}
	}
}
