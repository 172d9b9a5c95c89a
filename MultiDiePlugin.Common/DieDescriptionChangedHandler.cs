/*
 * Callback signature for a changed die description, passing the new text and then the affected
 * die.
 */
namespace MultiDiePlugin.Common
{
	public delegate void DieDescriptionChangedHandler(string newText, IDieUnit dieCntrl);
}
