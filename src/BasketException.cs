/*
 * Error raised by a basket operation that cannot be done.
 */
using System;

namespace Quatevia.Network
{
	public class BasketException : Exception
	{
		public BasketException(string _message) : base(_message)
		{
		}
	}
}
