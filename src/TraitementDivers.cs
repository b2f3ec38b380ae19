using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Xml.Serialization;

namespace SeeConnector {
	/// <summary>
	/// Outils communs : lecture XML, dates de paie, téléchargement d'un fichier du portail.
	/// </summary>
	public class TraitementDivers {
		public static T DeserializeXML<T>(TextReader aReader) {
			return (T)new XmlSerializer(typeof(T)).Deserialize(aReader);
		}

		/// <summary>
		/// Temps Unix en millisecondes d'une date de paie jj/mm/aaaa (à minuit UTC) ; null pour une
		/// date vide.
		/// </summary>
		public Int64? GetTimeStamp(string aDate) {
			if (string.IsNullOrEmpty(aDate)) {
				return null;
			}
			DateTime lDate = DateTime.ParseExact(aDate, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
			return new DateTimeOffset(lDate).ToUnixTimeMilliseconds();
		}

		/// <summary>
		/// Enregistre dans aFileName le fichier au chemin aFileUrl du portail du type de serveur.
		/// </summary>
		public void DownloadMyFile(string aFileUrl, string aFileName, int aTypeServeur) {
			using (var lClient = new WebClient()) {
				lClient.DownloadFile(SessionManager.GetUrlPortail(aTypeServeur) + aFileUrl, aFileName);
			}
		}
	}
}
