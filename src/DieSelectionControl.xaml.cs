/*
 * Arranges named DieControl children (bDie1, bDie2, …), which it looks up with FindName, and
 * exposes them through IMultiDie. The constructor positions each die, wires its click, color-key
 * and description events, and creates the Legend that maps color keys to highlight colors.
 * _usedColorKeys counts how many dies carry each key; each die's key change updates it, and
 * ResetToDefault clears it. Outside callers see die ids offset by 100, while internal loops run
 * over 1..DieCount. On every resize, the drawing is scaled uniformly to fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MultiDiePlugin.Common;

namespace MultiDiePlugin.ZENROTRO
{
	internal delegate void DieColorKeyChangedHandler(string oldKey, string newKey, DieControl dieCtrl);

	public partial class DieSelectionControl : UserControl, IMultiDie
	{
		private const double WIDTH = 900;
		private const double HEIGHT = 900;

		/// <summary>
		/// Radius is both the center of the layout circle and its outer extent, and Border keeps
		/// dies inset from that edge.
		/// </summary>
		private int Radius = 300;
		private double _dieRadius = 50;
		private int Border = 30;
		private double RotateAngle = -90;

		public static readonly DependencyProperty DieCountProperty =
			DependencyProperty.RegisterAttached("DieCount", typeof(int), typeof(DieSelectionControl),
							new PropertyMetadata(10));

		public static readonly DependencyProperty MultiDieBackgroundProperty =
			DependencyProperty.RegisterAttached("MultiDieBackground", typeof(Brush), typeof(DieSelectionControl),
							new PropertyMetadata(new SolidColorBrush(Colors.LightGray)));
		
		public static readonly DependencyProperty MultiDieBorderColorProperty =
			DependencyProperty.RegisterAttached("MultiDieBorderColor", typeof(Brush), typeof(DieSelectionControl),
							new PropertyMetadata(new SolidColorBrush(Colors.Black)));

		public static readonly DependencyProperty DieColorProperty =
			DependencyProperty.RegisterAttached("DieColor", typeof (Color), typeof(DieSelectionControl));

		public event DieClickedHandler DieClicked;
		public event DieDescriptionChangedHandler DieDescriptionChanged;

		/// <summary>
		/// Maps each color key to the number of dies currently using it.
		/// </summary>
		private Dictionary<string, int> _usedColorKeys = new Dictionary<string, int>();
		private bool _useLabelForDescription;

		public DieSelectionControl()
		{
			DataContext = this;
			
			InitializeComponent();
			// Setting DieColor here pushes dark gray into every die's DieBackground, which gives
			// each die its initial fill.
			DieColor = Colors.DarkGray;
			for (int id=1; id<=DieCount; id++)
			{
				DieControl die = GetDieById(id);
				die.DieLabelColor = new SolidColorBrush(Colors.Black);
				// Only dies 1 to 8 are placed on the circle here.
				if (id<9)
				{
					Canvas.SetTop(die, GetYCoord(id));
					Canvas.SetLeft(die, GetXCoord(id));
				}
				// Die 3 gets id 103, and this offset id is what DieClicked reports and what
				// GetInvalidDieIds checks.
				die.DieId = id+100;
				die.PreviewMouseLeftButtonDown += Die_PreviewMouseLeftButtonDown;
				die.DieColorKeyChanged += Die_DieColorKeyChanged;
				die.DieDescriptionChanged += Die_DieDescriptionChanged;
			}

			Legend = new Legend();
		}

		public int DieCount
		{
			get
			{
				return (int)GetValue(DieCountProperty);
			}
			set
			{
				SetValue(DieCountProperty, value);
				// After the count changes, the container is rebuilt so that it holds dies
				// 1..DieCount.
				UpdateDieLayout();
			}
		}

		public Brush MultiDieBackground
		{
			get { return (Brush)GetValue(MultiDieBackgroundProperty); }
			set { SetValue(MultiDieBackgroundProperty, value); }
		}

		public Brush MultiDieBorderColor
		{
			get { return (Brush)GetValue(MultiDieBorderColorProperty); }
			set { SetValue(MultiDieBorderColorProperty, value); }
		}


		public Color DieColor
		{
			get { return (Color) GetValue(DieColorProperty);}
			set
			{
				SetValue(DieColorProperty, value);

				for (int i = 1; i <= DieCount; ++i)
				{
					DieControl die = GetDieById(i);
					die.DieBackground = value;
				}
			}
		}

		public double DieRadius
		{
			get { return _dieRadius; }
			set { _dieRadius = value; }
		}


		#region IMultiDie members
		public IDieUnit this[int dieNumber]
		{
			get 
			{
				// Taking 100 off an id accepts both a plain number and an id, for example 5
				// and 105 both give die 5. Out-of-range values return null.
				int dieId = dieNumber > 100 ? dieNumber - 100 : dieNumber;
				if (dieId < 1 || dieId > DieCount)
				{
					return null;
				}

				return GetDieById(dieId);
			}
		}

		/// <summary>
		/// Keys are plain 1-based positions, not the 100-offset ids.
		/// </summary>
		public IDictionary<int, String> GetDiesDescriptions()
		{
			Dictionary<int, string> result = new Dictionary<int, string>();

			for (int dieid = 1; dieid <= DieCount; dieid++)
			{
				DieControl die = GetDieById(dieid);
				result.Add(dieid, die.Description);
			}

			return result;
		}
		#endregion

		private DieControl GetDieById(int id)
		{
			// Returns null when no element has that name, and callers use the result directly, so
			// every number in 1..DieCount needs a matching bDie element.
			return FindName("bDie" + id) as DieControl;
		}

		private void UpdateDieLayout()
		{
			dieContainer.Children.Clear();
			for (int id = 1; id <= DieCount; ++id)
			{
				dieContainer.Children.Add(GetDieById(id));
			}
		}

		private Legend Legend { get; set; }

		public void AddLegendBunch(IDictionary<string, Color> legendBunch)
		{
			foreach (KeyValuePair<string, Color> entry in legendBunch)
			{
				Legend.AddLegend(entry.Key, entry.Value);
			}
		}

		public void AddLegend(string text, Color color)
		{
			try
			{
				Legend.AddLegend(text, color);
			}
			catch (Exception exc)
			{
				throw exc;
			}
		}

		/// <summary>
		/// Counts are cleared first, so each die's reset to an empty key finds no old entry to
		/// decrement and just removes its highlight.
		/// </summary>
		public void ResetToDefault()
		{
			_usedColorKeys.Clear();
			for (int id = 1; id <= DieCount; ++id)
			{
				DieControl die = GetDieById(id);
				die.ResetControl();
			}
		}

		private void Die_DieColorKeyChanged(string oldKey, string newKey, DieControl dieCtrl)
		{
			// Example: key "A" is on two dies, giving a count of 2. If one of them switches to
			// "B", then "A" drops to 1 and "B" is added with 1. When a count would reach 0, the
			// entry is removed instead.
			if (oldKey != null && _usedColorKeys.ContainsKey(oldKey))
			{
				if (_usedColorKeys[oldKey] == 1) _usedColorKeys.Remove(oldKey);
				else _usedColorKeys[oldKey]--;
			}
			if (newKey != null && _usedColorKeys.ContainsKey(newKey))
				_usedColorKeys[newKey]++;
			else if (newKey != null && newKey != String.Empty)
				_usedColorKeys.Add(newKey, 1);
			if (newKey == null || newKey == String.Empty)
			{
				dieCtrl.HighlightColor = Colors.Transparent;
				return;
			}
			// A key with a legend entry takes that color, and any other non-empty key is
			// highlighted yellow.
			dieCtrl.HighlightColor = Legend.LegendPair.ContainsKey(newKey) ? Legend.LegendPair[newKey] : Colors.Yellow;
		}


		protected void OnDieClicked(DieEventArgs e)
		{
			if (DieClicked != null)
			{
				DieClicked(e);
			}
		}



		private void Die_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			DieControl die = sender as DieControl;
			// Only presses that originate on an Ellipse count, so presses on other parts of the
			// die raise no DieClicked.
			if (die != null && e.OriginalSource is System.Windows.Shapes.Ellipse)
			{
				OnDieClicked(new DieEventArgs(die.DieId, die.Label));
			}

		}

		/// <summary>
		/// Forwards a die's description edit unchanged to this control's subscribers.
		/// </summary>
		void Die_DieDescriptionChanged(string newText, IDieUnit dieCntrl)
		{
			if (DieDescriptionChanged != null)
			{
				DieDescriptionChanged(newText, dieCntrl);
			}
		}

		private double GetXCoord(int dieNumber)
		{
			// Dies are spaced 360/(DieCount-2) degrees apart, starting at -90 (top). Subtracting
			// DieRadius turns the computed center into a top-left corner. Example with DieCount
			// 10: die 1 gets cos(-90°)·220 - 50 + 300 = 250.
			return Math.Cos(((dieNumber-1) * (360.0/(DieCount-2)) + RotateAngle)/180.0 * Math.PI)*(Radius - DieRadius - Border) - DieRadius + Radius;
		}

		private double GetYCoord(int dieNumber)
		{
			// Same angle as the X coordinate. Example with DieCount 10: die 1 gets sin(-90°)·220 -
			// 50 + 300 = 30, which puts its center at (300, 80).
			return Math.Sin(((dieNumber-1) * (360.0 / (DieCount - 2)) + RotateAngle) / 180.0 * Math.PI) * (Radius - DieRadius - Border) - DieRadius + Radius;
		}


		private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			AdjustMultiDieSize(e.NewSize);
		}

		private void AdjustMultiDieSize(Size newSize)
		{
			double minSizeValue = Math.Min(newSize.Height, newSize.Width);
			// The smaller side sets the scale against the 900 design size, so a 450×600 control
			// gives a scale of 0.5.
			double scaleFactor = minSizeValue/HEIGHT;
			multiDieContainer.LayoutTransform = new ScaleTransform(scaleFactor, scaleFactor);
		}



		public FrameworkElement VisualElement
		{
			get
			{
				return this;
			}
		}
	    public IList<int> GetInvalidDieIds(IList<int> ids)
	    {
	        // Valid ids are 101..100+DieCount, so with 10 dies both 100 and 111 are returned as
	        // invalid.
	        return ids.Where(id => id < 101 || id > 100 + DieCount).ToList();
	    }


		public bool UseLabelForDescription
		{
			get
			{
				return _useLabelForDescription;
			}
			set
			{
				_useLabelForDescription = value;
				// The flag is copied to every die so that all of them switch description views
				// together.
				for (int id = 1; id <= DieCount; ++id)
				{
					DieControl die = GetDieById(id);
					die.UseLabelForDescription = value;
				}
			}
		}
	}
}
