/*
 * Arguments of a basket progression message.
 */
using System;

namespace Quatevia.ePOP3
{
	/// <summary>
	/// Carries one message from Basket.OnProgression to the handlers of its Progression event. The
	/// same three values also go to the event log.
	/// </summary>
	public class BasketProgressionEventArgs : EventArgs
	{
		public BasketProgressionEventArgs(BasketProgressionType _messageType, string _message, string _description)
		{
			MessageType = _messageType;
			Message = _message;
			Description = _description;
		}

		public BasketProgressionType MessageType { get; private set; }

		public string Message { get; private set; }

		public string Description { get; private set; }
	}
}
