/*
 * Builds a fresh table of French messages for portal error codes on each call, looks the code up,
 * and falls back to a generic text with the code when the lookup gives null.
 */
using System;

namespace SeeConnector {
	/// <summary>
	/// Traduit en français les codes d'erreur du portail, selon la classe d'appel.
	/// </summary>
	public static class ErrorTranslator {
		public static string GetErrorMessage(Type aTypeAppel, int aCode) {
			var lErreurs = new SEEErrors();
			lErreurs.Add("4000", "Données refusées par le portail.");
			lErreurs.Add("4010", "Authentification refusée par le portail.");
			// Counter synchronisation gets its own 4040 wording and no 4090 entry, so a 4090 there
			// gives the fallback message.
			if (aTypeAppel == typeof(Compteur.CompteurSynchronisation)) {
				lErreurs.Add("4040", "Compteur non mis à jour : salarié inconnu du portail.");
			} else {
				lErreurs.Add("4040", "Salarié inconnu du portail pour cette société.");
				lErreurs.Add("4090", "Adresse email déjà utilisée par un autre salarié.");
			}
			SEEError<string, string> lErreur = lErreurs.GetErrorByCode(aCode.ToString());
			return lErreur != null ? lErreur.value : "Erreur inconnue du portail (code " + aCode + ").";
		}
	}
}
