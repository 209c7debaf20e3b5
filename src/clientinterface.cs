/*
 * Keeps a basket of PDF files in a user control: buttons add or remove files, and a read-only grid
 * is rebuilt from the basket's dataset after every change, before the batch is exported to a
 * chosen folder or transmitted with the typed comment. The basket is created on Load from the
 * configuration's temporary path and given an event log, and creating that log also deletes logs
 * older than a week. A modified flag is set by edits and cleared by export, clear or transmission,
 * so the parent form's closing handler can ask before unsent work is discarded. TransmitBasket
 * runs the transfer on a background thread while the UI thread keeps pumping messages and passes
 * on cancellation. Closing the parent form disconnects the basket, saves the on-screen
 * configuration to file and flushes the log.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using Quatevia.Tools;

using Quatevia.Windows.Forms;

namespace Quatevia.ePOP3.Interface.Client
{
	/// <summary>
	/// Interface utilisateur utilisé pour le transfert du panier depuis l'application cliente
	/// </summary>
	public class ClientInterface : UserControl
	{
		#region Fields
		/// <summary>
		/// Panier en cours d'utilisation
		/// </summary>
		private Basket basket;

		/// <summary>
		/// Sauvegarde de la fenętre parente représentant l'interface utilisateur
		/// </summary>
		private Form previousParentForm;

		/// <summary>
		/// Sauvegarde du gestionnaire d'évčnement fermeture de la fenętre parente de l'interface
		/// </summary>
		private FormClosedEventHandler parentFormClosedEventHandler;

		/// <summary>
		/// Sauvegarde du gestionnaire d'évčnement fermeture en cours de la fenętre parente de l'interface
		/// </summary>
		private FormClosingEventHandler parentFormClosingEventHandler;

		/// <summary>
		/// Boite de dialogue de sélection de fichier
		/// </summary>
		private OpenFileDialog openFile;

		/// <summary>
		/// Boite de dialogue d'affichage de la progression en cours
		/// </summary>
		private ClientProgressionForm progressionForm;

		/// <summary>
		/// Indicateur de modification du contenu du panier
		/// </summary>
		private bool basketModified;

		/// <summary>
		/// Conteneur des composants du contrôle
		/// </summary>
		private System.ComponentModel.IContainer components;

		private Label label2;
		private Button btClearBasket;
		private Button btGenBasket;
		private Button btRemoveFromBasket;
		private GroupBox gbBasket;
		private Button btAddToBasket;
		private Label label1;
		/// <summary>
		/// Its text is copied into basket.Comments just before each transmission, so edits made up
		/// to the moment of sending are included.
		/// </summary>
		private RichTextBox edComment;
		/// <summary>
		/// Bound to the dataset produced by basket.ToDataset; it is rebound after every basket
		/// change rather than updated row by row.
		/// </summary>
		private DataGridView grBasket;
		private Button btSendToEPMSI;
		private GroupBox groupBox1;
		/// <summary>
		/// Holds the connection settings shown on screen; callers run ConfigurationFromScreen first
		/// so that Configuration reflects what the user typed before it is used.
		/// </summary>
		private ConfigurationInterface ConfigurationControl;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructeur
		/// </summary>
		public ClientInterface()
		{
			// Only builds the controls and wires Load; the basket itself is not created until Load
			// runs, so the basket methods must not be called before then.
			InitializeComponent();
		}
		#endregion

		#region Methods
		#region Events handlers
		/// <summary>
		/// Evčnement de contrôle chargé lors de l'activation du contrôle d'interface
		/// </summary>
		/// <param name="sender">Objet référence appelant l'évčnement</param>
		/// <param name="e">Arguments d'évčnements</param>
		private void ClientInterface_Load(object sender, EventArgs e)
		{
            // The designer also raises Load, and there the basket, log file and dialog must not be
            // created.
            if (!DesignMode)
            {
				try
				{
					// The basket is built from the configured temporary path, so the configuration
					// control must already hold its configuration at this point.
					basket = new Basket(ConfigurationControl.Configuration.TempPath);
				}
				catch (Exception ex)
				{
					MessageError(ex);
					// Disabling the control keeps the buttons from reaching a null basket before
					// the exception is passed on.
					Enabled = false;
                    throw ex;
				}

                // Each Load creates a new log file, so there is one log per session of the
                // control.
                basket.EventLog = CreateEventLog();
				basket.Progression += new BasketProgressionEventHandler(basket_Progression);
				// The first assignment also creates the grid columns, as the BasketDataset setter
				// shows.
				BasketDataset = basket.ToDataset();
				openFile = new OpenFileDialog();
				openFile.CheckFileExists = true;
				openFile.DefaultExt = "pdf";
				openFile.CheckPathExists = true;
				openFile.Filter = "PDF files|*.pdf";
				openFile.InitialDirectory = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
				// Only one PDF is picked per dialog, which matches AddToBasket taking a single
				// path.
				openFile.Multiselect = false;
				openFile.Title = "Select a file for basket";
            }
        }

        /// <summary>
        /// Méthode de création et chargement d'un journal d'événement pour le transfert en cours
        /// </summary>
        /// <returns>Contenu du journal en cours</returns>
        private Quatevia.Network.NetworkEventLog CreateEventLog()
        {
            // Logs go under the user's roaming application data folder, in a logFiles subfolder.
            string RootPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\atih";
            string logPath = RootPath + @"\logFiles";

            DateTime now = DateTime.Now;

            StringBuilder sb = new StringBuilder();
            sb.Append(logPath);
            sb.Append(@"\log_");
            sb.Append(@"_");
            sb.Append(now.Year.ToString());
            sb.Append("_");
            // Padding gives every part of the time two digits, so month 3 becomes "03", and names
            // sort in time order; the result follows the pattern log__YYYY_MM_DD_hh_mm_ss.log.
            sb.Append(now.Month.ToString().PadLeft(2, '0'));
            sb.Append("_");
            sb.Append(now.Day.ToString().PadLeft(2, '0'));
            sb.Append(@"_");
            sb.Append(now.Hour.ToString().PadLeft(2, '0'));
            sb.Append("_");
            sb.Append(now.Minute.ToString().PadLeft(2, '0'));
            sb.Append("_");
            sb.Append(now.Second.ToString().PadLeft(2, '0'));
            sb.Append(".log");

            string logFile = sb.ToString();

            // Supprime les fichiers log s'il y en a plus d'une semaine
            if (System.IO.Directory.Exists(logPath))
            {
                // Every file matching *.log in the folder is considered, not only those named by
                // this method.
                string[] files = System.IO.Directory.GetFiles(logPath, "*.log");
                foreach (string file in files)
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(file);
                    // The cutoff is seven days before the time used in the new file name; a file
                    // last written eight days earlier is deleted, one written six days earlier is
                    // kept.
                    if (fi.LastWriteTime < now.AddDays(-7.0))
                    {
                        try
                        {
                            // A file that is locked or cannot be removed is skipped silently, so
                            // purging never stops the log from being created.
                            System.IO.File.Delete(file);

                        }
                        catch
                        {
                        }
                    }
                }
            }
            
            // The folder is neither created here nor checked again after purging; the file path is
            // just handed to the log object.
            return new Quatevia.Network.NetworkEventLog(logFile); 
        }


		/// <summary>
		/// Méthode permettant de changer l'état actif de contrôle
		/// C'est la fenętre parente du contrôle qui est affectée par cette méthode s'il est inclu dans une fenętre
		/// Sinon c'est le contrôle en lui męme qui est affecté
		/// </summary>
		/// <param name="value">Valeur du changement d'état</param>
		private void SetEnabled(bool value)
		{
			// When the control sits in a form, the whole window is disabled, which also blocks the
			// form's other controls and its menus during long operations.
			if (ParentForm == null)
				Enabled = value;
			else
				ParentForm.Enabled = value;            
		}

		/// <summary>
		/// Evénement de contrôle chargé lors du click sur le bouton d'ajout d'un fichier au panier
		/// </summary>
		/// <param name="sender">Objet référence appelant l'évčnement</param>
		/// <param name="e">Arguments d'évčnements</param>
		private void btAddToBasket_Click(object sender, EventArgs e)
		{
			// Errors from AddToBasket are shown as a message and not passed on, so one bad file
			// does not break the handler.
			if (openFile.ShowDialog() == DialogResult.OK)
			{
				try
				{
					AddToBasket(openFile.FileName);
				}
				catch (Exception ex)
				{
					MessageError(ex);
				}
			}
		}

		/// <summary>
		/// Evénement de contrôle chargé lors du click sur le bouton de suppression d'un fichier du panier
		/// </summary>
		/// <param name="sender">Objet référence appelant l'évčnement</param>
		/// <param name="e">Arguments d'évčnements</param>
		private void btRemoveFromBasket_Click(object sender, EventArgs e)
		{
			// A value of -1 means no valid row is selected, and the check below then skips the
			// confirmation completely.
			int basketFileId = SelectedBasketFileId;
			if (basketFileId >= 0 && MessageAsk("Am you sure you want to remove this file from basket?"))
			{
				try
				{
					RemoveFromBasket(basketFileId);
				}
				catch (Exception ex)
				{
					MessageError(ex);
				}
			}
		}

		/// <summary>
		/// Evénement de contrôle chargé lors du click sur le bouton de demande d'effacement complet du panier
		/// </summary>
		/// <param name="sender">Objet référence appelant l'évčnement</param>
		/// <param name="e">Arguments d'évčnements</param>
		private void btClearBasket_Click(object sender, EventArgs e)
		{
			// The question is asked only when there is something to clear.
			if (basket.FilesCount > 0 && MessageAsk("Are you sure you want to clear basket?"))
			{
				try
				{
					ClearBasket();
				}
				catch (Exception ex)
				{
					MessageError(ex);
				}
			}
		}

		/// <summary>
		/// Evénement de contrôle chargé lors du click sur le bouton de transfert du panier vers un répertoire
		/// </summary>
		/// <param name="sender">Objet référence appelant l'évčnement</param>
		/// <param name="e">Arguments d'évčnements</param>
		private void btGenBasket_Click(object sender, EventArgs e)
		{
			// An empty basket is refused here with a warning, before any folder dialog is shown.
			if (basket.FilesCount == 0)
			{
				MessageWarning(Quatevia.Network.Constants.BasketEmptyException);
				return;
			}

			FolderBrowserDialog folderDialog = new FolderBrowserDialog();
			folderDialog.Description = @"Select destination folder.";
			folderDialog.ShowNewFolderButton = true;

			if (folderDialog.ShowDialog() == DialogResult.OK)
			{
				Cursor.Current = Cursors.AppStarting;
				// The inner finally enables the window and restores the cursor before the outer
				// catch shows an error, so the message never appears over a disabled form.
				SetEnabled(false);

				try
				{
					try
					{
						GenerateBasket(folderDialog.SelectedPath);
					}
					finally
					{
						SetEnabled(true);
						Cursor.Current = Cursors.Default;
					}
				}
				catch (Exception ex)
				{
					MessageError(ex);
				}
			}
		}

		/// <summary>
		/// Evénement de contrôle chargé lors du click sur le bouton de transfert du panier vers le serveur
		/// </summary>
		/// <param name="sender">Objet référence appelant l'évčnement</param>
		/// <param name="e">Arguments d'évčnements</param>
		private void btSendToEPMSI_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.AppStarting;
				SetEnabled(false);

				try
				{
					// Settings are read from the screen before transmitting so that unsaved edits
					// are used.
					ConfigurationControl.ConfigurationFromScreen();

					basket.Comments = edComment.Text;
					if (ClientTransmitter.TransmitBasket(basket, ConfigurationControl.Configuration))
						basketModified = false;
				}
				finally
				{
					SetEnabled(true);
					Cursor.Current = Cursors.Default;

					// Focus is returned to the control after the window is enabled again, because
					// disabling the form may have sent activation elsewhere.
					Focus();
					BringToFront();
				}
			}
			catch (Exception ex)
			{
				MessageError(ex);
			}
		}

		/// <summary>
		/// Evénement de contrôle déclenché lors d'une longue opération de transfert pour afficher la progression dans un message.
		/// </summary>
		/// <param name="sender">Objet référence appelant l'évčnement</param>
		/// <param name="e">Arguments d'évčnements</param>
		private void basket_Progression(object sender, BasketProgressionEventArgs e)
		{
			if (progressionForm != null)
			{
				// Warnings and errors get their own prefix in front of the message and other types
				// get none; nothing is shown while no progression form is set.
				progressionForm.ShowMessage(e.MessageType,
                    (e.MessageType == BasketProgressionType.Warning ? Quatevia.Network.Constants.WarningProgressionMessagePrefix : e.MessageType == BasketProgressionType.Error ? Quatevia.Network.Constants.ErrorProgressionMessagePrefix : "") + e.Message, e.Description);
			}
		}

		/// <summary>
		/// Evénement de contrôle chargé lors du changement de Parent graphique du contrôle d'interface
		/// </summary>
		/// <param name="e">Arguments d'évčnements</param>
		protected override void OnParentChanged(EventArgs e)
		{
			// The handlers are removed from the old form before the parent changes, so a control
			// moved between forms does not react to the old form closing.
			if (previousParentForm != null)
			{
				previousParentForm.FormClosed -= parentFormClosedEventHandler;
				previousParentForm.FormClosing -= parentFormClosingEventHandler;
			}

			base.OnParentChanged(e);

			// ParentForm is the containing form found through the parent chain, not just the
			// direct parent, and it is stored so its handlers can be removed later.
			previousParentForm = ParentForm;

			if (previousParentForm != null)
			{
				parentFormClosedEventHandler = new FormClosedEventHandler(previousParentForm_FormClosed);
				previousParentForm.FormClosed += parentFormClosedEventHandler;

				parentFormClosingEventHandler = new FormClosingEventHandler(previousParentForm_FormClosing);
				previousParentForm.FormClosing += parentFormClosingEventHandler;
			}
		}

		/// <summary>
		/// Evénement de contrôle chargé lors de la fermeture de la fenętre parent contenant le contrôle d'interface de l'application
		/// </summary>
		/// <param name="sender">Objet référence appelant l'évčnement</param>
		/// <param name="e">Arguments d'évčnements</param>
		private void previousParentForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Disconnect is outside the try, so it runs first and any failure in it is not hidden,
			// while failures saving the configuration or flushing the log are ignored so closing
			// continues.
			basket.Disconnect();
			try
			{
				ConfigurationControl.ConfigurationFromScreen();
				ConfigurationControl.ConfigurationToFile();
                basket.EventLog.Flush();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Evénement de contrôle chargé lors de la fermeture en cours de la fenętre parent contenant le contrôle d'interface
		/// </summary>
		/// <param name="sender">Objet référence appelant l'évčnement</param>
		/// <param name="e">Arguments d'évčnements</param>
		private void previousParentForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (basketModified)
			{
				// Cancelling the event keeps the form open; the question is asked only while
				// basketModified is true.
				e.Cancel = !MessageAsk("Basket content has been changed without being transfered, are you sure you want to close?");
			}
		}
		#endregion

		#region Basket view properties
		/// <summary>
		/// Propriété de contrôle permettant d'obtenir ou de modifier le Dataset de représentation du panier 
		/// dans le controle de visualisation 
		/// </summary>
		private DataSet BasketDataset
		{
			get
			{
				// Returns null until a dataset has been assigned.
				return grBasket.DataSource as DataSet;
			}
			set
			{
				// The columns are created only on the first assignment; later assignments reuse
				// them and only rebind the data.
				if (grBasket.Columns.Count == 0)
				{
					DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
					col1.DataPropertyName = Quatevia.Network.Basket.ColumnNameId;
					col1.HeaderText = Quatevia.Network.Basket.ColumnNameId;
					col1.ReadOnly = true;
					col1.Width = 100;
					grBasket.Columns.Add(col1);

					DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
					col2.DataPropertyName = Quatevia.Network.Basket.ColumnNameFileName;
					col2.HeaderText = Quatevia.Network.Basket.ColumnNameFileName;
					col2.ReadOnly = true;
					col2.Width = 70;
					grBasket.Columns.Add(col2);

					DataGridViewTextBoxColumn col3 = new DataGridViewTextBoxColumn();
					col3.DataPropertyName = Quatevia.Network.Basket.ColumnNameFileExt;
					col3.HeaderText = "Ext.";
					col3.ReadOnly = true;
					col3.Width = 45;
					grBasket.Columns.Add(col3);

					DataGridViewTextBoxColumn col4 = new DataGridViewTextBoxColumn();
					col4.DataPropertyName = Quatevia.Network.Basket.ColumnNameFileSize;
					col4.HeaderText = Quatevia.Network.Basket.ColumnNameFileSize;
					col4.ReadOnly = true;
					col4.Width = 165;
					grBasket.Columns.Add(col4);

					// With automatic columns turned off, only the four columns above are shown,
					// whatever other columns the dataset holds.
					grBasket.AutoGenerateColumns = false;
				}

				grBasket.DataSource = value;
				// The assigned dataset must have at least one table, since the grid is bound to
				// its first table by name.
				grBasket.DataMember = value.Tables[0].TableName;
			}
		}

        /// <summary>
		/// Propriété de contrôle renvoyant l'Id du fichier actuellement selectionné
		/// </summary>
		private int SelectedBasketFileId
		{
			get
			{
				DataSet ds = BasketDataset;
				if (ds != null)
				{
					DataTable dt = ds.Tables[0];
					// The Id is read from the row bound to the current grid row, whatever the sort
					// order, and indexes outside the table return -1.
					if (dt != null && grBasket.CurrentRow != null && grBasket.CurrentRow.Index >= 0 && grBasket.CurrentRow.Index < dt.Rows.Count)
						return int.Parse(((DataRowView)grBasket.CurrentRow.DataBoundItem)[Quatevia.Network.Basket.ColumnNameId].ToString());
				}

				return -1;
			}
		}
		#endregion

		#region Basket control methods
		/// <summary>
		/// Méthode permettant d'ajouter un fichier dans le panier en cours
		/// </summary>
        /// <param name="_filePath">Chemin du fichier à ajouter</param>
        public void AddToBasket(string _filePath)
		{
			basket.AddFile(_filePath);
			// Setting the flag comes after AddFile, so a failed add leaves the flag and the grid
			// unchanged.
			basketModified = true;
			BasketDataset = basket.ToDataset();
		}

		/// <summary>
		/// Méthode permettant de supprimer un fichier du panier en cours
		/// </summary>
		/// <param name="_fileId">Id du fichier à supprimer</param>
		public void RemoveFromBasket(int _fileId)
		{
			basket.RemoveFile(basket.FindFileById(_fileId));
			// Removing the last file counts as unchanged again, so closing with an empty basket
			// asks no question.
			basketModified = (basket.FilesCount > 0);
			BasketDataset = basket.ToDataset();
		}

		/// <summary>
		/// Méthode permettant d'effacer le contenu du panier
		/// </summary>
		public void ClearBasket()
		{
			basket.Clear();
			basketModified = false;
			BasketDataset = basket.ToDataset();
		}


		/// <summary>
		/// Méthode permettant de transférer le panier au serveur
		/// </summary>
		public Boolean TransmitBasket()
		{
			bool successfull = false;
			Exception transmissionException = null;

			// An empty basket is refused before the configuration is read or any connection is
			// opened.
			if (basket.FilesCount == 0)
				throw new Network.BasketException(Quatevia.Network.Constants.BasketEmptyException);

			ConfigurationControl.ConfigurationFromScreen(true);

			progressionForm = new ClientProgressionForm();
			progressionForm.Show();
			try
			{
				basket.Comments = edComment.Text;
                // DirectConnect chooses between connecting by URL, with optional proxy and proxy
                // credentials, and connecting to a server address and port with optional
                // encryption; the same user and password are used in both cases.
                if (ConfigurationControl.Configuration.DirectConnect)
                {
                    basket.Connect(ConfigurationControl.Configuration.EpmsiURL,
                        ConfigurationControl.Configuration.EpmsiUser,
                        ConfigurationControl.Configuration.EpmsiPassword,
                        ConfigurationControl.Configuration.UseProxy,
                        ConfigurationControl.Configuration.ProxyHost,
                        ConfigurationControl.Configuration.ProxyPort,
                        ConfigurationControl.Configuration.UseProxyAutentification,
                        ConfigurationControl.Configuration.ProxyUser,
                        ConfigurationControl.Configuration.ProxyPassword);
                }
                else
                {
                    basket.Connect(ConfigurationControl.Configuration.EpopServerIP,
                        ConfigurationControl.Configuration.EpopServerPort,
                        ConfigurationControl.Configuration.EpmsiUser,
                        ConfigurationControl.Configuration.EpmsiPassword,
                        ConfigurationControl.Configuration.EncryptTransmission);
                }

				// The worker writes its result and any exception into local variables that the UI
				// thread reads only after the thread has ended, so an exception is never lost on
				// the worker thread.
				Thread transmitThread = new Thread(delegate(object obj)
				{
					try
					{
						successfull = basket.Transmit();
					}
					catch (Exception ex)
					{
						successfull = false;
						transmissionException = ex;
					}
				});

				transmitThread.Name = "Basket transmission thread";
				transmitThread.Priority = ThreadPriority.AboveNormal;
				// As a background thread it does not keep the process alive if the application
				// exits during a transfer.
				transmitThread.IsBackground = true;
				transmitThread.Start();

				// The loop keeps the UI thread responsive by pumping messages until the worker
				// ends, and passes a cancel request from the progression form to the basket once.
				while (transmitThread.IsAlive)
				{
					Application.DoEvents();

					if (progressionForm != null && progressionForm.CancelNeeded && !basket.CancelNeeded)
						basket.CancelNeeded = true;
				}
			}
			finally
			{
				// The basket is disconnected whatever the outcome, and marked unmodified only once
				// it has all been sent.
				basket.Disconnect();
				if (successfull)
					basketModified = false;
				progressionForm.Close();
				progressionForm = null;
			}

			if (transmissionException != null)
				throw transmissionException;

			return successfull;
		}

		/// <summary>
		/// Méthode permettant de transférer le panier vers un répertoire sur disque
		/// </summary>
		/// <param name="_basketPath">Chemin d'accčs du répertoire destination du panier</param>
		public Boolean GenerateBasket(String _basketPath)
		{
			if (basket.FilesCount == 0)
				throw new Network.BasketException(Quatevia.Network.Constants.BasketEmptyException);

			basket.Export(_basketPath);

			// The export folder is opened in the Windows shell; the method returns true whenever
			// no exception is thrown.
			System.Diagnostics.Process.Start(_basketPath);
			basketModified = false; 

			return true;
		}
		#endregion

		#region User interface methods
		/// <summary>
		/// Méthode permettant d'afficher un message d'information dans une boite éphémčre stylisée
		/// </summary>
        /// <param name="_message">Contenu du message à afficher</param>
        public void MessageInfo(String _message)
		{
			SpeechBalloon.MessageInfo(ParentFormTitle, _message);
		}

		/// <summary>
		/// Méthode permettant d'afficher un message d'avertissement dans une boite éphémčre stylisée
		/// </summary>
        /// <param name="_message">Contenu du message à afficher</param>
        public void MessageWarning(String _message)
		{
			SpeechBalloon.MessageWarning(ParentFormTitle, _message);
		}

		/// <summary>
		/// Méthode permettant d'afficher un message d'erreur dans une boite éphémčre stylisée
		/// </summary>
        /// <param name="_message">Contenu du message à afficher</param>
        public void MessageError(String _message)
		{
			SpeechBalloon.MessageError(ParentFormTitle, _message);
		}

		/// <summary>
		/// Méthode permettant d'afficher un message d'erreur dans une boite éphémčre stylisée
		/// </summary>
        /// <param name="_ex">Exception dont on souhaite afficher le message</param>
        public void MessageError(Exception _ex)
		{
			SpeechBalloon.MessageError(ParentFormTitle, _ex);
		}

		/// <summary>
		/// Méthode permettant d'afficher une question dans une boite éphémčre à deux boutons, contenant soit Oui soit Non
		/// </summary>
        /// <param name="_message">Contenu du message à afficher</param>
        /// <returns>Vrai si l'utilisateur a cliqué sur Oui</returns>
        public Boolean MessageAsk(String _message)
		{
			return SpeechBalloon.MessageAsk(ParentFormTitle, _message);
		}

		/// <summary>
		/// Propriété permettant d'obtenir le titre de la fenętre Parente
		/// </summary>
		private String ParentFormTitle
		{
			get
			{
				if (ParentForm != null)
					return ParentForm.Text;

				// Messages shown while the control has no parent form use the product name as
				// their title.
				return Application.ProductName;
			}
        }
        #endregion

		#region Component designer
		/// <summary>
		/// Libération des ressources utilisées par le contrôle
		/// </summary>
		/// <param name="disposing">Vrai si les ressources managées doivent ętre libérées</param>
		protected override void Dispose(bool disposing)
		{
			// Only the designer component container is disposed here.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initialisation des composants graphiques du contrôle
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle alternatingRowsCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle columnHeadersCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
			EPOPClientConfiguration defaultConfiguration = new EPOPClientConfiguration();
			this.label2 = new Label();
			this.btClearBasket = new Button();
			this.btGenBasket = new Button();
			this.btRemoveFromBasket = new Button();
			this.gbBasket = new GroupBox();
			this.btSendToEPMSI = new Button();
			this.grBasket = new DataGridView();
			this.label1 = new Label();
			this.edComment = new RichTextBox();
			this.btAddToBasket = new Button();
			this.groupBox1 = new GroupBox();
			this.ConfigurationControl = new ConfigurationInterface();
			this.gbBasket.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grBasket)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.BackColor = Color.DodgerBlue;
			this.label2.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label2.ForeColor = Color.White;
			this.label2.Location = new Point(258, 19);
			this.label2.Name = "label2";
			this.label2.Size = new Size(216, 20);
			this.label2.TabIndex = 30;
			this.label2.Text = "Files in basket";
			this.label2.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// btClearBasket
			// 
			this.btClearBasket.FlatStyle = FlatStyle.System;
			this.btClearBasket.Location = new Point(667, 97);
			this.btClearBasket.Name = "btClearBasket";
			this.btClearBasket.Size = new Size(75, 23);
			this.btClearBasket.TabIndex = 4;
			this.btClearBasket.Text = "Clear";
			this.btClearBasket.UseVisualStyleBackColor = true;
			this.btClearBasket.Click += new EventHandler(this.btClearBasket_Click);
			// 
			// btGenBasket
			// 
			this.btGenBasket.FlatStyle = FlatStyle.System;
			this.btGenBasket.Location = new Point(667, 126);
			this.btGenBasket.Name = "btGenBasket";
			this.btGenBasket.Size = new Size(75, 23);
			this.btGenBasket.TabIndex = 5;
			this.btGenBasket.Text = "Export";
			this.btGenBasket.UseVisualStyleBackColor = true;
			this.btGenBasket.Click += new EventHandler(this.btGenBasket_Click);
			// 
			// btRemoveFromBasket
			// 
			this.btRemoveFromBasket.FlatStyle = FlatStyle.System;
			this.btRemoveFromBasket.Location = new Point(667, 68);
			this.btRemoveFromBasket.Name = "btRemoveFromBasket";
			this.btRemoveFromBasket.Size = new Size(75, 23);
			this.btRemoveFromBasket.TabIndex = 3;
			this.btRemoveFromBasket.Text = "Remove";
			this.btRemoveFromBasket.UseVisualStyleBackColor = true;
			this.btRemoveFromBasket.Click += new EventHandler(this.btRemoveFromBasket_Click);
			// 
			// gbBasket
			// 
			this.gbBasket.BackColor = Color.Transparent;
			this.gbBasket.Controls.Add(this.btSendToEPMSI);
			this.gbBasket.Controls.Add(this.grBasket);
			this.gbBasket.Controls.Add(this.label1);
			this.gbBasket.Controls.Add(this.edComment);
			this.gbBasket.Controls.Add(this.label2);
			this.gbBasket.Controls.Add(this.btGenBasket);
			this.gbBasket.Controls.Add(this.btClearBasket);
			this.gbBasket.Controls.Add(this.btRemoveFromBasket);
			this.gbBasket.Controls.Add(this.btAddToBasket);
			this.gbBasket.FlatStyle = FlatStyle.Popup;
			this.gbBasket.Location = new Point(6, 6);
			this.gbBasket.Name = "gbBasket";
			this.gbBasket.Size = new Size(748, 206);
			this.gbBasket.TabIndex = 0;
			this.gbBasket.TabStop = false;
			this.gbBasket.Text = "Basket";
			// 
			// btSendToEPMSI
			// 
			this.btSendToEPMSI.FlatStyle = FlatStyle.System;
			this.btSendToEPMSI.Location = new Point(667, 156);
			this.btSendToEPMSI.Name = "btSendToEPMSI";
			this.btSendToEPMSI.Size = new Size(75, 23);
			this.btSendToEPMSI.TabIndex = 6;
			this.btSendToEPMSI.Text = "Send";
			this.btSendToEPMSI.UseVisualStyleBackColor = true;
			this.btSendToEPMSI.Click += new EventHandler(this.btSendToEPMSI_Click);
			// 
			// grBasket
			// 
			this.grBasket.AllowUserToAddRows = false;
			this.grBasket.AllowUserToDeleteRows = false;
			this.grBasket.AllowUserToOrderColumns = true;
			this.grBasket.AllowUserToResizeRows = false;
			alternatingRowsCellStyle.BackColor = Color.PowderBlue;
			this.grBasket.AlternatingRowsDefaultCellStyle = alternatingRowsCellStyle;
			this.grBasket.BackgroundColor = SystemColors.Window;
			this.grBasket.BorderStyle = BorderStyle.Fixed3D;
			this.grBasket.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			columnHeadersCellStyle.BackColor = Color.PowderBlue;
			columnHeadersCellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			columnHeadersCellStyle.ForeColor = SystemColors.WindowText;
			columnHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
			columnHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
			columnHeadersCellStyle.WrapMode = DataGridViewTriState.True;
			this.grBasket.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
			this.grBasket.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			defaultCellStyle.BackColor = Color.Lavender;
			defaultCellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			defaultCellStyle.ForeColor = SystemColors.ControlText;
			defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
			defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
			defaultCellStyle.WrapMode = DataGridViewTriState.False;
			this.grBasket.DefaultCellStyle = defaultCellStyle;
			this.grBasket.GridColor = Color.Gainsboro;
			this.grBasket.Location = new Point(258, 39);
			this.grBasket.MultiSelect = false;
			this.grBasket.Name = "grBasket";
			this.grBasket.ReadOnly = true;
			this.grBasket.RowHeadersVisible = false;
			this.grBasket.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.DodgerBlue;
			this.grBasket.RowTemplate.Height = 18;
			this.grBasket.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.grBasket.Size = new Size(402, 157);
			this.grBasket.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.BackColor = Color.DodgerBlue;
			this.label1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = Color.White;
			this.label1.Location = new Point(9, 19);
			this.label1.Name = "label1";
			this.label1.Size = new Size(216, 20);
			this.label1.TabIndex = 31;
			this.label1.Text = "Comments";
			this.label1.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// edComment
			// 
			this.edComment.Location = new Point(9, 39);
			this.edComment.Name = "edComment";
			this.edComment.Size = new Size(242, 157);
			this.edComment.TabIndex = 0;
			this.edComment.Text = "";
			// 
			// btAddToBasket
			// 
			this.btAddToBasket.AccessibleDescription = "";
			this.btAddToBasket.FlatStyle = FlatStyle.System;
			this.btAddToBasket.Location = new Point(667, 39);
			this.btAddToBasket.Name = "btAddToBasket";
			this.btAddToBasket.Size = new Size(75, 23);
			this.btAddToBasket.TabIndex = 2;
			this.btAddToBasket.Text = "Add";
			this.btAddToBasket.UseVisualStyleBackColor = true;
			this.btAddToBasket.Click += new EventHandler(this.btAddToBasket_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = Color.Transparent;
			this.groupBox1.Controls.Add(this.ConfigurationControl);
			this.groupBox1.FlatStyle = FlatStyle.Popup;
			this.groupBox1.Location = new Point(6, 219);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(746, 266);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Configuration";
			// 
			// ConfigurationControl
			// 
			this.ConfigurationControl.BackColor = Color.Transparent;
			defaultConfiguration.DirectConnect = false;
			defaultConfiguration.EncryptTransmission = false;
			defaultConfiguration.EpmsiPassword = "<password>";
			defaultConfiguration.EpmsiURL = "";
			defaultConfiguration.EpmsiUser = "<user>";
			defaultConfiguration.EpopServerIP = "203.0.113.10";
			defaultConfiguration.EpopServerPort = 3358;
			defaultConfiguration.FileName = "client.config";
			defaultConfiguration.ProxyHost = "";
			defaultConfiguration.ProxyPassword = "";
			defaultConfiguration.ProxyPort = 0;
			defaultConfiguration.ProxyUser = "";
			defaultConfiguration.TempPath = "";
			defaultConfiguration.UseProxy = false;
			defaultConfiguration.UseProxyAutentification = false;
			this.ConfigurationControl.Configuration = defaultConfiguration;
			this.ConfigurationControl.Location = new Point(8, 16);
			this.ConfigurationControl.Name = "ConfigurationControl";
			this.ConfigurationControl.Size = new Size(408, 244);
			this.ConfigurationControl.TabIndex = 2;
			// 
			// ClientInterface
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbBasket);
			this.Name = "ClientInterface";
			this.Size = new Size(764, 494);
			this.Load += new EventHandler(this.ClientInterface_Load);
			this.gbBasket.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grBasket)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
        #endregion
    }
}
