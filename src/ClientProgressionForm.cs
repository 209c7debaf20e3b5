/*
 * Non-modal window listing the messages of a transfer, with the description of the selected line.
 * Its button asks for cancellation while the transfer runs, and closes the window once the
 * transfer is terminated. ShowMessage may be called from the transfer thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quatevia.ePOP3;

namespace Quatevia.ePOP3.Interface.Client
{
	/// <summary>
	/// CancelNeeded only moves from false to true here and is never reset. A form that asked for
	/// cancellation keeps reporting it.
	/// </summary>
	public class ClientProgressionForm : Form
	{
		#region Fields
		private ListView lvMessages;
		private TextBox edDescription;
		private Button btCancel;
		private bool cancelNeeded;
		private bool terminated;
		#endregion

		public ClientProgressionForm()
		{
			InitializeComponent();
		}

		#region Properties
		public bool CancelNeeded
		{
			get
			{
				return cancelNeeded;
			}
		}

		public bool Terminated
		{
			get
			{
				return terminated;
			}
			set
			{
				terminated = value;
				// Setting Terminated either way re-enables the button, including after a cancel
				// request disabled it.
				btCancel.Text = terminated ? "Fermer" : "Annuler";
				btCancel.Enabled = true;
			}
		}
		#endregion

		#region Methods
		public void ShowMessage(BasketProgressionType _type, string _message, string _description)
		{
			// Invoke blocks the calling thread until the UI thread has added the line. So messages
			// from one thread appear in the order they were sent.
			if (InvokeRequired)
			{
				Invoke(new SimpleMethodDelegate(delegate { ShowMessage(_type, _message, _description); }));
				return;
			}
			ListViewItem item = lvMessages.Items.Add(_type.ToString());
			item.SubItems.Add(_message);
			// The description is kept in the Tag. It is shown in edDescription only when its line
			// is selected.
			item.Tag = _description;
			item.EnsureVisible();
		}

		private void lvMessages_SelectedIndexChanged(object sender, EventArgs e)
		{
			edDescription.Text = lvMessages.SelectedItems.Count > 0 ? lvMessages.SelectedItems[0].Tag as string : string.Empty;
		}

		private void btCancel_Click(object sender, EventArgs e)
		{
			// Once the transfer is terminated, the button hides the form instead of closing it, so
			// the same instance can be shown again.
			if (terminated)
				Hide();
			else
			{
				cancelNeeded = true;
				// Disabling the button prevents a repeated request until Terminated is set.
				btCancel.Enabled = false;
			}
		}
		#endregion

		#region Component designer
		private void InitializeComponent()
		{
			this.lvMessages = new ListView();
			this.edDescription = new TextBox();
			this.btCancel = new Button();
			this.SuspendLayout();
			// 
			// lvMessages
			// 
			this.lvMessages.Columns.Add("Type", 80);
			this.lvMessages.Columns.Add("Message", 380);
			this.lvMessages.FullRowSelect = true;
			this.lvMessages.HideSelection = false;
			this.lvMessages.Location = new Point(8, 8);
			this.lvMessages.MultiSelect = false;
			this.lvMessages.Name = "lvMessages";
			this.lvMessages.Size = new Size(476, 200);
			this.lvMessages.View = View.Details;
			this.lvMessages.SelectedIndexChanged += new EventHandler(this.lvMessages_SelectedIndexChanged);
			// 
			// edDescription
			// 
			this.edDescription.Location = new Point(8, 216);
			this.edDescription.Multiline = true;
			this.edDescription.Name = "edDescription";
			this.edDescription.ReadOnly = true;
			this.edDescription.ScrollBars = ScrollBars.Vertical;
			this.edDescription.Size = new Size(476, 80);
			// 
			// btCancel
			// 
			this.btCancel.Location = new Point(409, 304);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new Size(75, 23);
			this.btCancel.Text = "Annuler";
			this.btCancel.Click += new EventHandler(this.btCancel_Click);
			// 
			// ClientProgressionForm
			// 
			this.ClientSize = new Size(492, 335);
			this.Controls.Add(this.lvMessages);
			this.Controls.Add(this.edDescription);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "ClientProgressionForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Transmission du panier";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
