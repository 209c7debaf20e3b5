/*
 * Messages shown to the user: message boxes, and a balloon tip over a control.
 */
using System;
using System.Windows.Forms;

namespace Quatevia.Windows.Forms
{
	public static class SpeechBalloon
	{
		private const int TipDuration = 5000;

		public static void MessageInfo(string _title, string _message)
		{
			MessageBox.Show(_message, _title, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void MessageWarning(string _title, string _message)
		{
			MessageBox.Show(_message, _title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static void MessageError(string _title, string _message)
		{
			MessageBox.Show(_message, _title, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void MessageError(string _title, Exception _ex)
		{
			MessageError(_title, _ex.Message);
		}

		public static bool MessageAsk(string _title, string _message)
		{
			return MessageBox.Show(_message, _title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		/// <summary>
		/// Shows a balloon tip over the control for a few seconds
		/// </summary>
		public static void StartTips(string _title, string _message, Control _control)
		{
			ToolTip tip = new ToolTip();
			tip.IsBalloon = true;
			tip.ToolTipTitle = _title;
			tip.Show(_message, _control, _control.Width / 2, _control.Height / 2, TipDuration);
		}
	}
}
