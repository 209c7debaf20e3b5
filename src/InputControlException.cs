/*
 * Error on a value typed by the user, with the control that holds it.
 */
using System;
using System.Windows.Forms;

namespace Quatevia.Windows.Forms
{
	public class InputControlException : Exception
	{
		public InputControlException(string _message, Control _inputControl) : base(_message)
		{
			InputControl = _inputControl;
		}

		public Control InputControl { get; private set; }
	}
}
