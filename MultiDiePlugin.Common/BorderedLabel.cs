/*
 * Wraps one TextBlock in a Border with a one-pixel black edge and a little side padding, so the
 * text appears inside a thin frame.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MultiDiePlugin.Common
{
	/// <summary>
	/// Shows its Text inside a thin border.
	/// </summary>
	public class BorderedLabel : Border
	{
		private TextBlock _textBlock = new TextBlock();

		public BorderedLabel()
		{
			BorderBrush = new SolidColorBrush(Colors.Black);
			BorderThickness = new Thickness(1);
			Padding = new Thickness(2, 0, 2, 0);
			Child = _textBlock;
		}

		public string Text
		{
			// The text is kept only in the child TextBlock, with no separate field.
			get { return _textBlock.Text; }
			set { _textBlock.Text = value; }
		}
	}
}
