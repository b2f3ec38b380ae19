using System;
using System.IO;
using System.Text;

namespace SeeConnector {
	/// <summary>
	/// Serveur du portail : production, préproduction, ou tout autre type de serveur.
	/// </summary>
	public enum Environnement {
		prod,
		preprod,
		autre
	}

	/// <summary>
	/// Session d'une société du logiciel de paie, portée par le jeton que rend GetTokenSession.
	/// </summary>
	public class Session {
		public string SocieteGUID;
		public string CompteSEE;
		public string CodeUnique;
		public int TypeServeur;
		public bool ForceLog;

		public Environnement Env {
			get {
				return SessionManager.GetEnvironnement(TypeServeur);
			}
		}
	}

	/// <summary>
	/// Fait et lit les jetons de session ; chaque point d'entrée charge la session de son jeton.
	/// </summary>
	public static class SessionManager {
		private const char separateur = '\n';

		private static Session currentSession;

		public static string GetTokenSession(string aSocieteGUID, string aCompteSEE, string aCodeUnique, int aTypeServeur) {
			return DonneJeton(new Session { SocieteGUID = aSocieteGUID, CompteSEE = aCompteSEE, CodeUnique = aCodeUnique, TypeServeur = aTypeServeur });
		}

		private static string DonneJeton(Session aSession) {
			string lTexte = string.Join(separateur.ToString(), aSession.SocieteGUID, aSession.CompteSEE, aSession.CodeUnique, aSession.TypeServeur, aSession.ForceLog ? 1 : 0);
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(lTexte));
		}

		private static Session LitJeton(string aToken) {
			string[] lChamps = Encoding.UTF8.GetString(Convert.FromBase64String(aToken)).Split(separateur);
			return new Session {
				SocieteGUID = lChamps[0],
				CompteSEE = lChamps[1],
				CodeUnique = lChamps[2],
				TypeServeur = Convert.ToInt32(lChamps[3]),
				ForceLog = lChamps[4] == "1"
			};
		}

		public static void LoadSession(string aToken) {
			currentSession = LitJeton(aToken);
		}

		public static Session GetCurrentSession() {
			return currentSession;
		}

		public static int GetEnv() {
			return currentSession.TypeServeur;
		}

		public static Environnement GetEnvironnement(int aTypeServeur) {
			switch (aTypeServeur) {
				case 0:
					return Environnement.prod;
				case 1:
					return Environnement.preprod;
				default:
					return Environnement.autre;
			}
		}

		public static string ForceLog(string aToken, int aForceLog) {
			Session lSession = LitJeton(aToken);
			lSession.ForceLog = aForceLog == 1;
			return DonneJeton(lSession);
		}

		/// <summary>
		/// Adresse du portail d'un type de serveur, lue dans SeeConnector.ini à côté de la
		/// bibliothèque, section [Portail], clé au nom de l'Environnement (prod, preprod, autre).
		/// </summary>
		public static string GetUrlPortail(int aTypeServeur) {
			string lDossier = Path.GetDirectoryName(new Uri(typeof(SessionManager).Assembly.CodeBase).LocalPath);
			var lIni = new IniFile(Path.Combine(lDossier, "SeeConnector.ini"));
			return lIni.IniReadValue("Portail", GetEnvironnement(aTypeServeur).ToString());
		}
	}
}
