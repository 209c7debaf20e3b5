/*
 * Handler of the messages that a basket raises during a transfer.
 */
namespace Quatevia.ePOP3
{
	public delegate void BasketProgressionEventHandler(object sender, BasketProgressionEventArgs e);
}
