/*
 * Represents one die as a WPF user control whose XAML binds to its own dependency properties for
 * brushes, label, description and size, since the control is its own DataContext. The fill brush
 * comes from two plain fields: a highlight color and a background color. The highlight color wins
 * unless it is Transparent. Setting ColorKey reports the old and new key through
 * DieColorKeyChanged, and edits in the description text box are reported through
 * DieDescriptionChanged. ResetControl clears the key, the description and the tooltip without
 * reporting the cleared description as an edit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using MultiDiePlugin.Common;

namespace MultiDiePlugin.ZENROTRO
{
	public partial class DieControl : UserControl, IDieUnit
	{
		/// <summary>
		/// Dark gray is only the starting fill, and it is replaced whenever HighlightColor or
		/// DieBackground is set.
		/// </summary>
		public static readonly DependencyProperty DieColorProperty =
			DependencyProperty.RegisterAttached("DieColor", typeof(Brush), typeof(DieControl),
							new PropertyMetadata(new SolidColorBrush(Colors.DarkGray)));

		public static readonly DependencyProperty DieLabelColorProperty =
			DependencyProperty.RegisterAttached("DieLabelColor", typeof(Brush), typeof(DieControl),
							new PropertyMetadata(new SolidColorBrush(Colors.White)));

		public static readonly DependencyProperty LabelProperty =
			DependencyProperty.RegisterAttached("Label", typeof(String), typeof(DieControl),
							new PropertyMetadata(""));
		
		public static readonly DependencyProperty DieDescriptionProperty =
			DependencyProperty.RegisterAttached("Description", typeof(String), typeof(DieControl),
							new PropertyMetadata(""));

		/// <summary>
		/// Both defaults come from the constant diam (100), so a new die starts with diameter 100
		/// and center 50.
		/// </summary>
		public static readonly DependencyProperty DieDiameterProperty =
			DependencyProperty.RegisterAttached("DieDiameter", typeof(double), typeof(DieControl),
							new PropertyMetadata(diam));

		public static readonly DependencyProperty DieCenterProperty =
			DependencyProperty.RegisterAttached("DieCenter", typeof(double), typeof(DieControl),
							new PropertyMetadata(diam / 2));


		/// <summary>
		/// The selection control subscribes to these events for each die it owns.
		/// </summary>
		internal event DieColorKeyChangedHandler DieColorKeyChanged;
		internal event DieDescriptionChangedHandler DieDescriptionChanged;

		private const double diam = 100;
		private Color _highlightColor = Colors.Transparent;
		private Color _dieBackground = Colors.LightGray;
		/// <summary>
		/// This starts as null, so the first ColorKey change reports null as the old key.
		/// </summary>
		private string _colorKey;
		private bool _useLabelForDescription = false;

		public DieControl()
		{
			DataContext = this;
			InitializeComponent();
			// This runs after InitializeComponent because the setter changes the visibility of
			// named XAML elements that only exist from then on.
			UseLabelForDescription = false;
		}

		public Brush DieColor
		{
			get { return (Brush) GetValue(DieColorProperty); }
			set { SetValue(DieColorProperty, value); }

		}

		public Brush DieLabelColor
		{
			get { return (Brush) GetValue(DieLabelColorProperty); }
			set { SetValue(DieLabelColorProperty, value); }
		}
		
		public string Label
		{
			get { return (string) GetValue(LabelProperty); }
			set { SetValue(LabelProperty, value); }
		}


		public string Description
		{
			get { return (string) GetValue(DieDescriptionProperty); }
			set
			{
				SetValue(DieDescriptionProperty, value);
				// The bordered label is also written directly, so it shows the new text in label
				// mode.
				borderedLabel.Text = value;
			}
		}

		public double DieDiameter
		{
			get { return (double) GetValue(DieDiameterProperty); }
			set
			{
				SetValue(DieDiameterProperty, value);
				// The center is kept at half the diameter, so a diameter of 80 gives a center of
				// 40.
				DieCenter = value/2;
			}
		}

		public double DieCenter
		{
			get { return (double) GetValue(DieCenterProperty); }
			protected set { SetValue(DieCenterProperty, value); }
		}


		/// <summary>
		/// The selection control sets this to the die's position plus 100, so die 3 gets 103.
		/// </summary>
		public int DieId { get; internal set; }


		[System.ComponentModel.Description("Specifies color key with which tooth image is colored")]
		public String ColorKey
		{
			get { return _colorKey; }
			set
			{
				// The event is raised before the field is updated, so handlers still see the
				// previous key as oldKey.
				OnDieColorKeyChanged(_colorKey, value);
				_colorKey = value;
				// A null or empty key hides the key text, and Hidden keeps its layout space
				// reserved.
				if (!String.IsNullOrEmpty(_colorKey))
				{
					tbKey.Text = _colorKey;
					tbKey.Visibility = Visibility.Visible;
				}
				else
				{
					tbKey.Text = "";
					tbKey.Visibility = Visibility.Hidden;
				}
			}
		}

		public Color HighlightColor
		{
			get { return _highlightColor; }
			set
			{
				_highlightColor = value;
				UpdateDieColor();
			}
		}

		public Color DieBackground
		{
			get
			{
				return _dieBackground;
			}
			set
			{
				
				_dieBackground = value;
				UpdateDieColor();
			}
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
				// Exactly one of the two description views is shown, and Collapsed frees the space
				// of the other one.
				textBlockDescriptionContainer.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
				borderedLabel.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		private void UpdateDieColor()
		{
			// Transparent stands for "no highlight", so the background color shows through.
			if (HighlightColor == Colors.Transparent)
				DieColor = new SolidColorBrush(DieBackground);
			else 
				DieColor = new SolidColorBrush(HighlightColor);
		}

		protected void OnDieColorKeyChanged(string oldKey, string newKey)
		{
			if (DieColorKeyChanged != null)
			{
				DieColorKeyChanged(oldKey, newKey, this);
			}
		}

		internal void ResetControl()
		{
			ColorKey = "";
			// The handler is detached while the description is cleared, so the reset is not
			// reported to listeners as a user edit.
			tbDieDescription.TextChanged -= tbDieDescription_TextChanged;
			Description = "";
			tbDieDescription.TextChanged += tbDieDescription_TextChanged;
			ToolTip = null;
		}

		private void tbDieDescription_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Typed text is mirrored into the bordered label, so both description views stay in
			// step.
			borderedLabel.Text = tbDieDescription.Text;
			if (DieDescriptionChanged != null)
			{
				DieDescriptionChanged(tbDieDescription.Text, this);
			}
		}


		/// <summary>
		/// The interface member forwards straight to FrameworkElement.ToolTip.
		/// </summary>
		object IDieUnit.ToolTip
		{
			get
			{
				return ToolTip;
			}
			set
			{
				ToolTip = value;
			}
		}


	}
}
