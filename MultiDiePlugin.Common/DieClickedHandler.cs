/*
 * Callback signature for a die click; its single argument carries the die's id and label.
 */
namespace MultiDiePlugin.Common
{
	public delegate void DieClickedHandler(DieEventArgs e);
}
