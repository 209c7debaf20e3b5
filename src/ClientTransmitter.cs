/*
 * Sends a basket of files after choosing credentials in priority order: configuration, then
 * basket, then an interactive login. It connects either directly or through a relay, and runs the
 * transfer on a background thread while the UI thread keeps the progress form responsive. Basket
 * progress events are shown in that form, and errors are shown there too instead of being thrown.
 * The call returns only after the user closes the form.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;

using Quatevia.ePOP3;
using Quatevia.Windows.Forms;

namespace Quatevia.ePOP3.Interface.Client
{
	public static class	ClientTransmitter
	{
		#region TransmitBasket
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool TransmitBasket(Basket _basket, EPOPClientConfiguration _configuration)
		{
			// An empty basket throws rather than returning false, so callers must handle an
			// exception here.
			if (_basket.FilesCount == 0)
				throw new Exception("Il n'y a aucun fichier dans le panier.");

			#region Identification SI
			string login = "", password = "";
				
			if (_configuration.EpmsiUser == null || _configuration.EpmsiUser.Equals(string.Empty))
			{
				if (_basket.EpmsiLogin == null || _basket.EpmsiLogin.Equals(string.Empty))
				{
					// The login dialog appears only when both configuration and basket lack a
					// user; cancelling it returns false before any connection is made.
					if (!EPMSILoginForm.Identify(ref login, ref password))
						return false;
				}
				else
				{
					login = _basket.EpmsiLogin;
					password = _basket.EpmsiPassword;
				}
			}
			else
			{
				login = _configuration.EpmsiUser;
				password = _configuration.EpmsiPassword;
			}
			#endregion

			#region Transmission du panier
			ClientProgressionForm progressionForm = new ClientProgressionForm();
			progressionForm.Show();

			bool successfull = false;
			Exception transmissionException = null;

			// The handler is attached before Connect so connection messages also reach the form,
			// and it is detached in the outer finally.
			BasketProgressionEventHandler basketProgression = delegate(object Sender, BasketProgressionEventArgs e)
			{
				if (progressionForm != null)
					progressionForm.ShowMessage(e.MessageType,
						(e.MessageType == BasketProgressionType.ErrorReport ? "Erreur : " :
						e.MessageType == BasketProgressionType.Warning ? "Attention : " : "") + e.Message, e.Description);
			};
			_basket.Progression += basketProgression;
			try
			{
				try
				{
					#region Envoi du panier
					try
					{
						if (_configuration.DirectConnect)
							_basket.Connect(
								_configuration.EpmsiURL,
								login,
								password,
								_configuration.UseProxy,
								_configuration.ProxyHost,
								_configuration.ProxyPort,
								_configuration.UseProxyAutentification,
								_configuration.ProxyUser,
								_configuration.ProxyPassword);
						else
							_basket.Connect(
								_configuration.EpopServerIP,
								_configuration.EpopServerPort,
								login,
								password,
								_configuration.EncryptTransmission);
							
						// The worker writes successfull and transmissionException, which are read
						// only after the thread has ended.
						Thread transmissionThread = new Thread(delegate()
						{
							try
							{
								successfull = _basket.Transmit();
							}
							catch (Exception ex)
							{
								successfull = false;
								transmissionException = ex;
							}
						});
						transmissionThread.Name = "Transmission";
						transmissionThread.Priority = ThreadPriority.AboveNormal;
						transmissionThread.IsBackground = true;

						transmissionThread.Start();
						// This busy loop pumps UI messages and copies a cancel request from the
						// form to the basket.
						while (transmissionThread.IsAlive)
						{
							Application.DoEvents();
							if (progressionForm != null && progressionForm.CancelNeeded)
								if (!_basket.CancelNeeded)
									_basket.CancelNeeded = true;
						}
					}
					finally
					{
						// This runs even when Connect or the worker fails.
						_basket.Disconnect();
					}
					// Rethrowing the worker's exception sends it to the catch below, where it is
					// shown in the form.
					if (transmissionException != null)
						throw transmissionException;
					#endregion
					progressionForm.Terminated = true;
				}
				catch (Exception exception)
				{
					progressionForm.ShowMessage(BasketProgressionType.ErrorReport, exception.Message, exception.ToString());
					progressionForm.Terminated = true;
				}
				// Waits until the user dismisses the form.
				while (progressionForm.Visible)
				{
					Application.DoEvents();
				}
			}
			finally
			{
				_basket.Progression -= basketProgression;
				progressionForm.Close();
				progressionForm = null;
			}
			#endregion

			return successfull;
		}
		#endregion
	}
}
