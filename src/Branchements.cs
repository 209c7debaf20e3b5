/*
 * Messages of the client's user interfaces.
 */
namespace Quatevia.ePOP3.Tools
{
	/// <summary>
	/// Holds the French texts of the interfaces as constants. Because they are const, their values
	/// are copied into every assembly that uses them.
	/// </summary>
	public static class Branchements
	{
		public static class EpopInterface
		{
			public const string ephConfigurationAdresseEpopIncorrecte = "L'adresse du serveur ePOP n'est pas renseignée.";
			public const string ephConfigurationAdresseEpopDoitEtreDuType = "L'adresse du serveur ePOP doit être une adresse IP, du type 127.0.0.1.";
			/// <summary>
			/// The text ends mid-sentence after "entre 0 et ". It only reads as a full message once
			/// a port bound is appended to it.
			/// </summary>
			public const string ephConfigurationPortEpopDoitEtreCompris = "Le port du serveur ePOP doit être compris strictement entre 0 et ";
			public const string ephConfigurationAdresseConnexionNonSpecifiee = "L'adresse du proxy n'est pas spécifiée.";
			/// <summary>
			/// Like the server port text, this ends after "entre 0 et " and needs the upper bound
			/// of the port appended to be complete.
			/// </summary>
			public const string ephConfigurationPortConnexionNonSpecifieOuIncorrect = "Le port du proxy n'est pas spécifié ou est incorrect, il doit être compris strictement entre 0 et ";
			public const string ephConfigurationConnexionOk = "Connexion OK.";
			public const string ephConfigurationChiffrementOperationnel = "Le chiffrement n'est opérationnel que si le serveur ePOP le prend en charge.";
			public const string ephConfigurationConfigurationClient = "Configuration du client";
		}
	}
}
