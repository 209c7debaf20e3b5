/*
 * Modal dialog asking for the user and the password of the EPMSI site.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quatevia.ePOP3.Interface.Client
{
	public class EPMSILoginForm : Form
	{
		#region Fields
		private Label laLogin;
		private TextBox edLogin;
		private Label laPassword;
		private TextBox edPassword;
		private Button btOk;
		private Button btCancel;
		#endregion

		public EPMSILoginForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// True with both values filled in when the user confirms, false when he cancels
		/// </summary>
		public static bool Identify(ref string _login, ref string _password)
		{
			// A dialog shown with ShowDialog is only hidden when it closes, so the using block is
			// what disposes it.
			using (EPMSILoginForm form = new EPMSILoginForm())
			{
				// Only the login is prefilled. The password box always starts empty, so the
				// incoming _password is never read.
				form.edLogin.Text = _login;
				// Cancel, Escape or closing the window all leave both ref values unchanged.
				if (form.ShowDialog() != DialogResult.OK)
					return false;
				_login = form.edLogin.Text;
				_password = form.edPassword.Text;
				return true;
			}
		}

		#region Component designer
		private void InitializeComponent()
		{
			this.laLogin = new Label();
			this.edLogin = new TextBox();
			this.laPassword = new Label();
			this.edPassword = new TextBox();
			this.btOk = new Button();
			this.btCancel = new Button();
			this.SuspendLayout();
			// 
			// laLogin
			// 
			this.laLogin.AutoSize = true;
			this.laLogin.Location = new Point(12, 15);
			this.laLogin.Text = "Identifiant";
			// 
			// edLogin
			// 
			this.edLogin.Location = new Point(100, 12);
			this.edLogin.Name = "edLogin";
			this.edLogin.Size = new Size(160, 20);
			// 
			// laPassword
			// 
			this.laPassword.AutoSize = true;
			this.laPassword.Location = new Point(12, 41);
			this.laPassword.Text = "Mot de passe";
			// 
			// edPassword
			// 
			this.edPassword.Location = new Point(100, 38);
			this.edPassword.Name = "edPassword";
			this.edPassword.PasswordChar = '*';
			this.edPassword.Size = new Size(160, 20);
			// 
			// btOk
			// 
			this.btOk.DialogResult = DialogResult.OK;
			this.btOk.Location = new Point(104, 72);
			this.btOk.Size = new Size(75, 23);
			this.btOk.Text = "OK";
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = DialogResult.Cancel;
			this.btCancel.Location = new Point(185, 72);
			this.btCancel.Size = new Size(75, 23);
			this.btCancel.Text = "Annuler";
			// 
			// EPMSILoginForm
			// 
			this.AcceptButton = this.btOk;
			this.CancelButton = this.btCancel;
			this.ClientSize = new Size(272, 107);
			this.Controls.Add(this.laLogin);
			this.Controls.Add(this.edLogin);
			this.Controls.Add(this.laPassword);
			this.Controls.Add(this.edPassword);
			this.Controls.Add(this.btOk);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EPMSILoginForm";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Identification EPMSI";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
