/*
 * Edits a connection configuration in a Windows Forms user control. On load it creates a
 * configuration object, reads it from file and copies it into the controls. User clicks only show,
 * hide, enable or disable fields. ConfigurationFromScreen checks the input and copies it back,
 * throwing InputControlException with the control at fault. TestConnection and the test button
 * build on that copy, and ConfigurationToFile saves the result. The configuration must exist
 * before any copy method runs; the loading flag is shared between ConfigurationToScreen and the
 * encryption checkbox handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Security.Cryptography;
using Quatevia.ePOP3;
using Quatevia.ePOP3.Tools;
using Quatevia.Windows.Forms;

namespace Quatevia.ePOP3.Interface.Client
{
	public class ConfigurationInterface : System.Windows.Forms.UserControl
	{

		private delegate void SimpleMethodDelegate();

		// validé le 10/12/2004

		// permet de contrôler la dernière fenêtre mère traitée par l'objet
		// pour faire en sorte de ne pas modifier la font plusieurs fois
		// si il change entre deux chargement
		private Form  previousParentForm = null;
		
		/// <summary>
		/// The one object that every copy, file and test method reads or writes. It stays null
		/// until Load runs outside design mode or the Configuration setter assigns it, so those
		/// methods need one of the two to have happened first.
		/// </summary>
		private EPOPClientConfiguration configuration = null;
		/// <summary>
		/// True only while ConfigurationToScreen sets the controls, so change handlers can tell a
		/// programmatic change from a user click.
		/// </summary>
		private bool loading = false;

		#region Designer Code

		private System.Windows.Forms.Button btTestConnection;
		private System.Windows.Forms.Panel pnEPOP;
		private System.Windows.Forms.Panel pnDirectConnect;
		private System.Windows.Forms.TextBox edProxyPassword;
		private System.Windows.Forms.Label laProxyPassword;
		private System.Windows.Forms.TextBox edProxyUserName;
		private System.Windows.Forms.Label laProxyUserName;
		private System.Windows.Forms.CheckBox cbUseProxyPassword;
		private System.Windows.Forms.CheckBox cbUseProxy;
		private System.Windows.Forms.TextBox edProxyPort;
		private System.Windows.Forms.Label laProxyPort;
		private System.Windows.Forms.TextBox edProxyHostName;
		private System.Windows.Forms.Label laProxyHostName;
		private System.Windows.Forms.Panel pnUseEpopServer;
		private System.Windows.Forms.TextBox edPort;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox edIPAdress;
		private System.Windows.Forms.Label label4;
		private RadioButton rbDirectConnect;
		private RadioButton rbUseEpopServer;
		private Button btSetDefaultPort;
		private CheckBox cbEncryptData;
		private Button btImportProxyParams;
		private GroupBox groupBox1;

		// Required designer variable.
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructeur

		public ConfigurationInterface()
		{
			InitializeComponent();
		}

		private void ConfigurationInterface_Load(object sender, System.EventArgs e)
		{
			// In the designer no configuration file is read and nothing is created.
			if (!this.DesignMode)
			{
				this.configuration = new EPOPClientConfiguration ();
				// A failed load is swallowed, and the controls then show whatever values the new
				// configuration already holds.
				try
				{
					// Charge la configuration depuis le fichier
					ConfigurationFromFile ();
				}
				catch {}
				// Affiche la configuration
				ConfigurationToScreen ();
				// Puts the direct-connection panel exactly where the relay panel sits. Only one of
				// the two is ever visible, through RefreshScreenState.
				this.pnDirectConnect.Left = this.pnUseEpopServer.Left;
				this.pnDirectConnect.Top = this.pnUseEpopServer.Top;
			}
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);
		}

		#endregion

		#region Méthodes publiques

		public void ConfigurationToScreen ()
		{
			// Set before any checkbox changes so cbEncryptData_CheckedChanged shows no tip. The
			// finally resets it even if a property throws.
			this.loading = true;
			try
			{
				this.rbUseEpopServer.Checked = ! this.configuration.DirectConnect;
				this.rbDirectConnect.Checked = this.configuration.DirectConnect;
				this.edIPAdress.Text = this.configuration.EpopServerIP;
				// A port of 0 appears as an empty box, and ConfigurationFromScreen turns an empty
				// or unparsable box back into 0.
				this.edPort.Text = this.configuration.EpopServerPort == 0 ? string.Empty : this.configuration.EpopServerPort.ToString ();
				this.cbUseProxy.Checked = this.configuration.UseProxy;
				this.edProxyHostName.Text = this.configuration.ProxyHost;
				this.edProxyPort.Text = this.configuration.ProxyPort == 0 ? string.Empty : this.configuration.ProxyPort.ToString ();
				this.cbUseProxyPassword.Checked = this.configuration.UseProxyAutentification;
				this.edProxyUserName.Text = this.configuration.ProxyUser;
				this.edProxyPassword.Text = this.configuration.ProxyPassword;
				this.cbEncryptData.Checked = this.configuration.EncryptTransmission;
				// Called explicitly because CheckedChanged fires only when a value actually
				// changes, so loading values equal to the current ones would run no handler.
				this.RefreshScreenState ();
			}
			finally
			{
				this.loading = false;
			}
		}

		/// <summary>
		/// Skips the relay IP check. The test button calls this first, and TestConnection then
		/// calls the checking overload again.
		/// </summary>
		public void ConfigurationFromScreen ()
		{
			this.ConfigurationFromScreen (false);
		}

		/// <summary>
		/// All checks run before any assignment, so the first failure throws and leaves the
		/// configuration untouched. The order is relay IP (only with _checkIP in relay mode), relay
		/// port, then proxy host and port.
		/// </summary>
		public void ConfigurationFromScreen (bool _checkIP)
		{
			// Vérifie que les paramétrages sont correctes
			if (_checkIP && this.rbUseEpopServer.Checked)
			{
				if (this.edIPAdress.Text.Trim ().Equals (string.Empty))
					throw new InputControlException (Branchements.EpopInterface.ephConfigurationAdresseEpopIncorrecte, this.edIPAdress);
				IPAddress addr;
				// TryParse accepts IPv4 or IPv6 literals only, so a host name fails here.
				if (! IPAddress.TryParse (this.edIPAdress.Text.Trim (), out addr))
					throw new InputControlException (Branchements.EpopInterface.ephConfigurationAdresseEpopDoitEtreDuType, this.edIPAdress);
			}
			int port;
			// 2^16 entre 0 et 65535
			int max = (int) Math.Pow (2, 16);
			if (this.rbUseEpopServer.Checked)
			{
				if ((! int.TryParse (this.edPort.Text, out port)) || port <= 0 || port >= max)
					throw new InputControlException (Branchements.EpopInterface.ephConfigurationPortEpopDoitEtreCompris + max.ToString (), this.edPort);
			}
			
			// Proxy host and port are checked only for a direct connection with the proxy ticked.
			// User name and password are never checked.
			if (this.rbDirectConnect.Checked && this.cbUseProxy.Checked)
			{
				// Vérifie les données du proxy
				if (this.edProxyHostName.Text.Trim ().Equals (string.Empty))
					throw new InputControlException (Branchements.EpopInterface.ephConfigurationAdresseConnexionNonSpecifiee, this.edProxyHostName);
				if ((! int.TryParse (this.edProxyPort.Text, out port)) || port <= 0 || port >= max)
					throw new InputControlException (Branchements.EpopInterface.ephConfigurationPortConnexionNonSpecifieOuIncorrect + max.ToString (), this.edProxyPort);
			}

			this.configuration.DirectConnect = this.rbDirectConnect.Checked;
			// Every field is copied whatever the mode, so values in the hidden panel are kept for
			// next time.
			this.configuration.EpopServerIP = this.edIPAdress.Text;
			this.configuration.EpopServerPort = int.TryParse (this.edPort.Text, out port) ? port : 0;
			this.configuration.UseProxy = this.cbUseProxy.Checked;
			this.configuration.ProxyHost = this.edProxyHostName.Text;
			// With the proxy unticked, or an empty or unparsable box, the stored proxy port is 0.
			this.configuration.ProxyPort =  this.cbUseProxy.Checked && int.TryParse (this.edProxyPort.Text, out port) ? port : 0;
			this.configuration.UseProxyAutentification = this.cbUseProxyPassword.Checked;
			this.configuration.ProxyUser = this.edProxyUserName.Text;
			this.configuration.ProxyPassword = this.edProxyPassword.Text;
			this.configuration.EncryptTransmission = this.cbEncryptData.Checked;
		}

		public void ConfigurationFromFile ()
		{
			this.configuration.LoadFromFile ();
		}

		public void ConfigurationToFile ()
		{
			this.configuration.SaveToFile ();
		}

		#endregion

		#region Méthodes internes

		/// <summary>
		/// Panel visibility follows the mode. Proxy fields are enabled only when the proxy is
		/// ticked, and credential fields only when both proxy and credentials are ticked,
		/// independently of the mode.
		/// </summary>
		private void RefreshScreenState ()
		{
			this.pnUseEpopServer.Visible = this.rbUseEpopServer.Checked;
			this.pnDirectConnect.Visible = this.rbDirectConnect.Checked;
			this.btImportProxyParams.Visible = this.rbDirectConnect.Checked;
			bool toEnable = this.cbUseProxy.Checked;
			this.laProxyHostName.Enabled = toEnable;
			this.edProxyHostName.Enabled = toEnable;
			this.laProxyPort.Enabled = toEnable;
			this.edProxyPort.Enabled = toEnable;
			this.cbUseProxyPassword.Enabled = toEnable;
			toEnable = toEnable && this.cbUseProxyPassword.Checked;
			this.laProxyUserName.Enabled = toEnable;
			this.edProxyUserName.Enabled = toEnable;
			this.laProxyPassword.Enabled = toEnable;
			this.edProxyPassword.Enabled = toEnable;
		}

		/// <summary>
		/// The inner finally restores the cursor before either catch shows its message. Input
		/// errors focus the faulty control with a balloon tip, and any other failure, such as a
		/// refused connection, becomes an error message.
		/// </summary>
		private void btTestConnection_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.AppStarting;
			try
			{
				try
				{
					this.ConfigurationFromScreen ();
					this.TestConnection ();
					this.MessageInfo (Branchements.EpopInterface.ephConfigurationConnexionOk);
				}
				finally
				{
					Cursor.Current = Cursors.Default;
				}
			}
			catch (InputControlException ex)
			{
				ex.InputControl.Focus ();
				Quatevia.Windows.Forms.SpeechBalloon.StartTips (string.Empty, ex.Message, ex.InputControl);
			}
			catch (Exception ex2)
			{
				MessageError (ex2);
			}
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			this.previousParentForm = this.ParentForm;
		}


		#endregion

		#region Interface publique

		/// <summary>
		/// Builds a Basket in TempPath and connects either directly, with the proxy values, or
		/// through the relay, with IP, port and encryption. It then runs TestURL. The direct
		/// connection also uses EpmsiURL and credentials that this panel never edits.
		/// </summary>
		public void TestConnection ()
		{
			Basket basket = null;
			// Validation runs before the try, so bad input throws before any Basket exists.
			this.ConfigurationFromScreen (true);
			try
			{
				basket = new Basket (this.configuration.TempPath);
				if (this.configuration.DirectConnect)
				{
					// Connexion directe à EPMSI
					basket.Connect (this.configuration.EpmsiURL, this.configuration.EpmsiUser, this.configuration.EpmsiPassword, this.configuration.UseProxy, this.configuration.ProxyHost, this.configuration.ProxyPort, this.configuration.UseProxyAutentification, this.configuration.ProxyUser, this.configuration.ProxyPassword);
				}
				else
				{
					// Connexion via EPOP
					basket.Connect (this.configuration.EpopServerIP, this.configuration.EpopServerPort, this.configuration.EpmsiUser, this.configuration.EpmsiPassword, this.configuration.EncryptTransmission);
				}
				basket.Transmitter.TestURL ();
			}
			finally
			{
				// Disconnect runs even when Connect or TestURL throws, but only if the Basket was
				// constructed.
				if (basket != null)
				{
					basket.Disconnect ();
				}
			}
		}

		/// <summary>
		/// These message helpers all title their balloon with ParentFormTitle.
		/// </summary>
		public void MessageInfo (string _message)
		{
			Quatevia.Windows.Forms.SpeechBalloon.MessageInfo (ParentFormTitle, _message);
		}

		public void MessageWarning (string _message)
		{
			Quatevia.Windows.Forms.SpeechBalloon.MessageWarning (ParentFormTitle, _message);
		}

		public void MessageError (string _message)
		{
			Quatevia.Windows.Forms.SpeechBalloon.MessageError (ParentFormTitle, _message);
		}

		public void MessageError (Exception _ex)
		{
			Quatevia.Windows.Forms.SpeechBalloon.MessageError (ParentFormTitle, _ex);
		}

		public bool MessageAsk (string _message)
		{
			return Quatevia.Windows.Forms.SpeechBalloon.MessageAsk (ParentFormTitle, _message);
		}

		public EPOPClientConfiguration Configuration
		{
			get
			{
				return this.configuration;
			}
			set
			{
				this.configuration = value;
			}
		}

		/// <summary>
		/// Falls back to a fixed title when the control is not hosted in a form.
		/// </summary>
		private string ParentFormTitle
		{
			get
			{
				if (this.ParentForm != null)
					return this.ParentForm.Text;
				return Branchements.EpopInterface.ephConfigurationConfigurationClient;
			}
		}
		#endregion

		#region Code généré par le Concepteur de composants

		private void rbUseEpopServer_CheckedChanged(object sender, EventArgs e)
		{
			this.RefreshScreenState ();
		}

		/// <summary>
		/// Setting KeyChar to '\0' drops the key. Digits and control keys such as Backspace pass,
		/// and only the proxy port box has this filter, so ConfigurationFromScreen still validates
		/// both ports.
		/// </summary>
		private void edProxyPort_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (! (char.IsDigit (e.KeyChar) || char.IsControl (e.KeyChar)))
			{
				// Une erreur s'est produite si keyChar = '\0' -> si caractère autre qu'un chiffre saisi
				e.KeyChar = '\0';
			}
		}

		private void cbUseProxy_CheckedChanged(object sender, EventArgs e)
		{
			this.RefreshScreenState ();
		}

		private void cbUseProxyPassword_CheckedChanged(object sender, EventArgs e)
		{
			this.RefreshScreenState ();
		}

		private void btSetDefaultPort_Click(object sender, EventArgs e)
		{
			// Fills the relay port box with the fixed value 3358. Nothing is stored until
			// ConfigurationFromScreen runs.
			this.edPort.Text = 3358.ToString ();
		}

		private void cbEncryptData_CheckedChanged(object sender, EventArgs e)
		{
			// The tip appears only when the user ticks the box, not on load and not on unticking.
			if (this.cbEncryptData.Checked && ! this.loading)
				Quatevia.Windows.Forms.SpeechBalloon.StartTips (string.Empty, Branchements.EpopInterface.ephConfigurationChiffrementOperationnel, this.cbEncryptData);
		}

		/// <summary>
		/// Clears the proxy settings first, so when no system proxy is found the proxy ends up
		/// unticked and empty.
		/// </summary>
		private void btImportProxyParams_Click(object sender, EventArgs e)
		{
			this.cbUseProxy.Checked = false;
			this.edProxyHostName.Text = string.Empty;
			this.edProxyPort.Text = string.Empty;
			this.edProxyUserName.Text = string.Empty;
			this.edProxyPassword.Text = string.Empty;
			// Reads the system's default proxy settings. A null Address means no proxy is set.
			WebProxy proxy = WebProxy.GetDefaultProxy ();
			if (proxy != null && proxy.Address != null)
			{
				this.cbUseProxy.Checked = true;
				this.edProxyHostName.Text = proxy.Address.Host;
				this.edProxyPort.Text = proxy.Address.Port.ToString ();
				this.cbUseProxyPassword.Checked = false;
				if (proxy.Credentials != null)
				{
					// Credentials are asked for a fixed Uri with the "basic" scheme. Only a
					// non-null answer ticks the credential box and fills name and password.
					NetworkCredential credentials = proxy.Credentials.GetCredential (new Uri ("http://localhost/demo"), "basic");
					if (credentials != null)
					{
						this.cbUseProxyPassword.Checked = true;
						this.edProxyUserName.Text = credentials.UserName;
						this.edProxyPassword.Text = credentials.Password;
					}
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose, not from a finalizer.
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btTestConnection = new System.Windows.Forms.Button();
			this.pnEPOP = new System.Windows.Forms.Panel();
			this.rbDirectConnect = new System.Windows.Forms.RadioButton();
			this.pnDirectConnect = new System.Windows.Forms.Panel();
			this.edProxyPassword = new System.Windows.Forms.TextBox();
			this.laProxyPassword = new System.Windows.Forms.Label();
			this.edProxyUserName = new System.Windows.Forms.TextBox();
			this.laProxyUserName = new System.Windows.Forms.Label();
			this.cbUseProxyPassword = new System.Windows.Forms.CheckBox();
			this.cbUseProxy = new System.Windows.Forms.CheckBox();
			this.edProxyPort = new System.Windows.Forms.TextBox();
			this.laProxyPort = new System.Windows.Forms.Label();
			this.edProxyHostName = new System.Windows.Forms.TextBox();
			this.laProxyHostName = new System.Windows.Forms.Label();
			this.rbUseEpopServer = new System.Windows.Forms.RadioButton();
			this.pnUseEpopServer = new System.Windows.Forms.Panel();
			this.cbEncryptData = new System.Windows.Forms.CheckBox();
			this.btSetDefaultPort = new System.Windows.Forms.Button();
			this.edPort = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.edIPAdress = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.btImportProxyParams = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.pnEPOP.SuspendLayout();
			this.pnDirectConnect.SuspendLayout();
			this.pnUseEpopServer.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btTestConnection
			// 
			this.btTestConnection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btTestConnection.Location = new System.Drawing.Point(327, 1);
			this.btTestConnection.Name = "btTestConnection";
			this.btTestConnection.Size = new System.Drawing.Size(75, 23);
			this.btTestConnection.TabIndex = 2;
			this.btTestConnection.Text = "Test...";
			this.btTestConnection.UseVisualStyleBackColor = true;
			this.btTestConnection.Click += new System.EventHandler(this.btTestConnection_Click);
			// 
			// pnEPOP
			// 
			this.pnEPOP.Controls.Add(this.rbDirectConnect);
			this.pnEPOP.Controls.Add(this.pnDirectConnect);
			this.pnEPOP.Controls.Add(this.rbUseEpopServer);
			this.pnEPOP.Controls.Add(this.pnUseEpopServer);
			this.pnEPOP.Location = new System.Drawing.Point(8, 16);
			this.pnEPOP.Name = "pnEPOP";
			this.pnEPOP.Size = new System.Drawing.Size(312, 212);
			this.pnEPOP.TabIndex = 0;
			// 
			// rbDirectConnect
			// 
			this.rbDirectConnect.AutoSize = true;
			this.rbDirectConnect.Location = new System.Drawing.Point(8, 8);
			this.rbDirectConnect.Name = "rbDirectConnect";
			this.rbDirectConnect.Size = new System.Drawing.Size(110, 17);
			this.rbDirectConnect.TabIndex = 0;
			this.rbDirectConnect.TabStop = true;
			this.rbDirectConnect.Text = "Connexion directe";
			this.rbDirectConnect.UseVisualStyleBackColor = true;
			this.rbDirectConnect.CheckedChanged += new System.EventHandler(this.rbUseEpopServer_CheckedChanged);
			// 
			// pnDirectConnect
			// 
			this.pnDirectConnect.BackColor = System.Drawing.Color.Transparent;
			this.pnDirectConnect.Controls.Add(this.edProxyPassword);
			this.pnDirectConnect.Controls.Add(this.laProxyPassword);
			this.pnDirectConnect.Controls.Add(this.edProxyUserName);
			this.pnDirectConnect.Controls.Add(this.laProxyUserName);
			this.pnDirectConnect.Controls.Add(this.cbUseProxyPassword);
			this.pnDirectConnect.Controls.Add(this.cbUseProxy);
			this.pnDirectConnect.Controls.Add(this.edProxyPort);
			this.pnDirectConnect.Controls.Add(this.laProxyPort);
			this.pnDirectConnect.Controls.Add(this.edProxyHostName);
			this.pnDirectConnect.Controls.Add(this.laProxyHostName);
			this.pnDirectConnect.Location = new System.Drawing.Point(28, 132);
			this.pnDirectConnect.Name = "pnDirectConnect";
			this.pnDirectConnect.Size = new System.Drawing.Size(304, 208);
			this.pnDirectConnect.TabIndex = 3;
			// 
			// edProxyPassword
			// 
			this.edProxyPassword.Location = new System.Drawing.Point(137, 143);
			this.edProxyPassword.Name = "edProxyPassword";
			this.edProxyPassword.PasswordChar = '*';
			this.edProxyPassword.Size = new System.Drawing.Size(124, 20);
			this.edProxyPassword.TabIndex = 5;
			// 
			// laProxyPassword
			// 
			this.laProxyPassword.AutoSize = true;
			this.laProxyPassword.Location = new System.Drawing.Point(35, 147);
			this.laProxyPassword.Name = "laProxyPassword";
			this.laProxyPassword.Size = new System.Drawing.Size(71, 13);
			this.laProxyPassword.TabIndex = 18;
			this.laProxyPassword.Text = "Mot de passe";
			// 
			// edProxyUserName
			// 
			this.edProxyUserName.Location = new System.Drawing.Point(137, 117);
			this.edProxyUserName.Name = "edProxyUserName";
			this.edProxyUserName.Size = new System.Drawing.Size(124, 20);
			this.edProxyUserName.TabIndex = 4;
			// 
			// laProxyUserName
			// 
			this.laProxyUserName.AutoSize = true;
			this.laProxyUserName.Location = new System.Drawing.Point(35, 121);
			this.laProxyUserName.Name = "laProxyUserName";
			this.laProxyUserName.Size = new System.Drawing.Size(53, 13);
			this.laProxyUserName.TabIndex = 17;
			this.laProxyUserName.Text = "Identifiant";
			// 
			// cbUseProxyPassword
			// 
			this.cbUseProxyPassword.AutoSize = true;
			this.cbUseProxyPassword.Location = new System.Drawing.Point(19, 91);
			this.cbUseProxyPassword.Name = "cbUseProxyPassword";
			this.cbUseProxyPassword.Size = new System.Drawing.Size(237, 17);
			this.cbUseProxyPassword.TabIndex = 3;
			this.cbUseProxyPassword.Text = "Connexion nécessite un identifiant et un mot de passe";
			this.cbUseProxyPassword.UseVisualStyleBackColor = true;
			this.cbUseProxyPassword.CheckedChanged += new System.EventHandler(this.cbUseProxyPassword_CheckedChanged);
			// 
			// cbUseProxy
			// 
			this.cbUseProxy.AutoSize = true;
			this.cbUseProxy.Location = new System.Drawing.Point(1, 10);
			this.cbUseProxy.Name = "cbUseProxy";
			this.cbUseProxy.Size = new System.Drawing.Size(233, 17);
			this.cbUseProxy.TabIndex = 0;
			this.cbUseProxy.Text = "Connexion aux sites web via un point d\'accès";
			this.cbUseProxy.UseVisualStyleBackColor = true;
			this.cbUseProxy.CheckedChanged += new System.EventHandler(this.cbUseProxy_CheckedChanged);
			// 
			// edProxyPort
			// 
			this.edProxyPort.Location = new System.Drawing.Point(137, 58);
			this.edProxyPort.Name = "edProxyPort";
			this.edProxyPort.Size = new System.Drawing.Size(64, 20);
			this.edProxyPort.TabIndex = 2;
			this.edProxyPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.edProxyPort_KeyPress);
			// 
			// laProxyPort
			// 
			this.laProxyPort.AutoSize = true;
			this.laProxyPort.Location = new System.Drawing.Point(17, 62);
			this.laProxyPort.Name = "laProxyPort";
			this.laProxyPort.Size = new System.Drawing.Size(96, 13);
			this.laProxyPort.TabIndex = 12;
			this.laProxyPort.Text = "Port de connexion";
			// 
			// edProxyHostName
			// 
			this.edProxyHostName.Location = new System.Drawing.Point(137, 32);
			this.edProxyHostName.Name = "edProxyHostName";
			this.edProxyHostName.Size = new System.Drawing.Size(124, 20);
			this.edProxyHostName.TabIndex = 1;
			// 
			// laProxyHostName
			// 
			this.laProxyHostName.AutoSize = true;
			this.laProxyHostName.Location = new System.Drawing.Point(17, 36);
			this.laProxyHostName.Name = "laProxyHostName";
			this.laProxyHostName.Size = new System.Drawing.Size(72, 13);
			this.laProxyHostName.TabIndex = 10;
			this.laProxyHostName.Text = "Nom du proxy";
			// 
			// rbUseEpopServer
			// 
			this.rbUseEpopServer.AutoSize = true;
			this.rbUseEpopServer.Location = new System.Drawing.Point(132, 8);
			this.rbUseEpopServer.Name = "rbUseEpopServer";
			this.rbUseEpopServer.Size = new System.Drawing.Size(136, 17);
			this.rbUseEpopServer.TabIndex = 1;
			this.rbUseEpopServer.TabStop = true;
			this.rbUseEpopServer.Text = "Connexion via un ePOP";
			this.rbUseEpopServer.UseVisualStyleBackColor = true;
			this.rbUseEpopServer.CheckedChanged += new System.EventHandler(this.rbUseEpopServer_CheckedChanged);
			// 
			// pnUseEpopServer
			// 
			this.pnUseEpopServer.BackColor = System.Drawing.Color.Transparent;
			this.pnUseEpopServer.Controls.Add(this.cbEncryptData);
			this.pnUseEpopServer.Controls.Add(this.btSetDefaultPort);
			this.pnUseEpopServer.Controls.Add(this.edPort);
			this.pnUseEpopServer.Controls.Add(this.label5);
			this.pnUseEpopServer.Controls.Add(this.edIPAdress);
			this.pnUseEpopServer.Controls.Add(this.label4);
			this.pnUseEpopServer.Location = new System.Drawing.Point(8, 32);
			this.pnUseEpopServer.Name = "pnUseEpopServer";
			this.pnUseEpopServer.Size = new System.Drawing.Size(300, 86);
			this.pnUseEpopServer.TabIndex = 2;
			// 
			// cbEncryptData
			// 
			this.cbEncryptData.AutoSize = true;
			this.cbEncryptData.Location = new System.Drawing.Point(2, 64);
			this.cbEncryptData.Name = "cbEncryptData";
			this.cbEncryptData.Size = new System.Drawing.Size(236, 17);
			this.cbEncryptData.TabIndex = 5;
			this.cbEncryptData.Text = "Chiffrer les données avant l\'envoi (Attention!)";
			this.cbEncryptData.UseVisualStyleBackColor = true;
			this.cbEncryptData.CheckedChanged += new System.EventHandler(this.cbEncryptData_CheckedChanged);
			// 
			// btSetDefaultPort
			// 
			this.btSetDefaultPort.Location = new System.Drawing.Point(216, 34);
			this.btSetDefaultPort.Name = "btSetDefaultPort";
			this.btSetDefaultPort.Size = new System.Drawing.Size(75, 23);
			this.btSetDefaultPort.TabIndex = 2;
			this.btSetDefaultPort.Text = "defaut";
			this.btSetDefaultPort.UseVisualStyleBackColor = true;
			this.btSetDefaultPort.Click += new System.EventHandler(this.btSetDefaultPort_Click);
			// 
			// edPort
			// 
			this.edPort.Location = new System.Drawing.Point(124, 35);
			this.edPort.Name = "edPort";
			this.edPort.Size = new System.Drawing.Size(88, 20);
			this.edPort.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(0, 39);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "Port de connexion";
			// 
			// edIPAdress
			// 
			this.edIPAdress.Location = new System.Drawing.Point(124, 7);
			this.edIPAdress.Name = "edIPAdress";
			this.edIPAdress.Size = new System.Drawing.Size(130, 20);
			this.edIPAdress.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(0, 11);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(111, 13);
			this.label4.TabIndex = 0;
			this.label4.Text = "Ad. IP du serveur ePOP";
			// 
			// btImportProxyParams
			// 
			this.btImportProxyParams.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btImportProxyParams.Location = new System.Drawing.Point(327, 29);
			this.btImportProxyParams.Name = "btImportProxyParams";
			this.btImportProxyParams.Size = new System.Drawing.Size(75, 56);
			this.btImportProxyParams.TabIndex = 19;
			this.btImportProxyParams.Text = "Paramétrage Proxy, importer";
			this.btImportProxyParams.UseVisualStyleBackColor = true;
			this.btImportProxyParams.Click += new System.EventHandler(this.btImportProxyParams_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.pnEPOP);
			this.groupBox1.Location = new System.Drawing.Point(0, -6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(320, 228);
			this.groupBox1.TabIndex = 20;
			this.groupBox1.TabStop = false;
			// 
			// ConfigurationInterface
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btImportProxyParams);
			this.Controls.Add(this.btTestConnection);
			this.Name = "ConfigurationInterface";
			this.Size = new System.Drawing.Size(401, 222);
			this.Load += new System.EventHandler(this.ConfigurationInterface_Load);
			this.pnEPOP.ResumeLayout(false);
			this.pnEPOP.PerformLayout();
			this.pnDirectConnect.ResumeLayout(false);
			this.pnDirectConnect.PerformLayout();
			this.pnUseEpopServer.ResumeLayout(false);
			this.pnUseEpopServer.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

	}
}
