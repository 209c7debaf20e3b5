/*
 * Host program of the example: a window with the client control docked in it.
 */
using System;
using System.Windows.Forms;
using Quatevia.ePOP3.Interface.Client;

namespace Example
{
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			Form form = new Form();
			ClientInterface client = new ClientInterface();
			client.Dock = DockStyle.Fill;
			form.ClientSize = client.Size;
			form.Text = "Client";
			form.Controls.Add(client);
			Application.Run(form);
		}
	}
}
