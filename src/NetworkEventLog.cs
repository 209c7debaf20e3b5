/*
 * Event log of a basket: keeps the messages written to it and appends them to its file on Flush.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quatevia.ePOP3;

namespace Quatevia.Network
{
	public class NetworkEventLog
	{
		#region Fields
		private string path;
		private List<string> messages = new List<string>();
		#endregion

		public NetworkEventLog(string _path)
		{
			path = _path;
		}

		#region Methods
		public void Write(BasketProgressionType _messageType, string _message, string _description)
		{
			lock (messages)
			{
				messages.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + _messageType + "\t" + _message
					+ (string.IsNullOrEmpty(_description) ? "" : "\t" + _description.Replace(Environment.NewLine, " ")));
			}
		}

		public void Flush()
		{
			lock (messages)
			{
				// The path may be built with backslashes, so the folder ends at either separator.
				Directory.CreateDirectory(path.Substring(0, Math.Max(0, path.LastIndexOfAny(new char[] { '\\', '/' }))));
				File.AppendAllLines(path, messages);
				messages.Clear();
			}
		}
		#endregion
	}
}
