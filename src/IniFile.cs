/*
 * Reads one setting by rescanning the whole .ini file on each call. Section and key names match
 * ignoring case, and the first match wins.
 */
using System;
using System.IO;

namespace SeeConnector {
	/// <summary>
	/// Lecture d'un fichier .ini en code managé : un fichier ou une clé absents donnent "".
	/// </summary>
	public class IniFile {
		private readonly string path;

		public IniFile(string aPath) {
			path = aPath;
		}

		public string IniReadValue(string aSection, string aKey) {
			if (!File.Exists(path)) {
				return "";
			}
			string lSection = "";
			foreach (string lLigne in File.ReadAllLines(path)) {
				string lTexte = lLigne.Trim();
				if (lTexte.StartsWith("[") && lTexte.EndsWith("]")) {
					lSection = lTexte.Substring(1, lTexte.Length - 2).Trim();
				} else if (lSection.Equals(aSection, StringComparison.OrdinalIgnoreCase) && lTexte.Contains("=")) {
					// The key ends at the first '=', so a value may itself contain '=': "prod =
					// a=b" under [Portail] gives "a=b" for prod.
					int lEgal = lTexte.IndexOf('=');
					if (lTexte.Substring(0, lEgal).Trim().Equals(aKey, StringComparison.OrdinalIgnoreCase)) {
						return lTexte.Substring(lEgal + 1).Trim();
					}
				}
			}
			return "";
		}
	}
}
