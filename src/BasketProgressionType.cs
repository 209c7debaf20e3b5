/*
 * Kinds of message raised by a basket during a transfer.
 */
namespace Quatevia.ePOP3
{
	public enum BasketProgressionType
	{
		Progress,
		Warning,
		Error,
		ErrorReport
	}
}
