/*
 * Texts shared by the basket and its user interfaces.
 */
namespace Quatevia.Network
{
	public static class Constants
	{
		public const string BasketEmptyException = "There is no file in the basket.";
		public const string WarningProgressionMessagePrefix = "Warning: ";
		public const string ErrorProgressionMessagePrefix = "Error: ";
	}
}
