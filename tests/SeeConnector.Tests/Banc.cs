using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using SeeConnector;
using SeeConnector.Company;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeeConnector.Tests {
	/// <summary>
	/// Banc d'essai : le portail de test démarré sur un port libre, SeeConnector.ini pointé dessus,
	/// les sociétés enregistrées dans un fichier à part ; et la fenêtre de rattachement pilotée comme
	/// le ferait une personne.
	/// </summary>
	public class Banc : IDisposable {
		public readonly PortailSEE.Portail portail;
		public readonly string fichierSocietes = Path.Combine(Path.GetTempPath(), "societes-" + Guid.NewGuid().ToString("N") + ".dat");
		public string messageErreur;

		public Banc() {
			var lEcoute = new TcpListener(IPAddress.Loopback, 0);
			lEcoute.Start();
			int lPort = ((IPEndPoint)lEcoute.LocalEndpoint).Port;
			lEcoute.Stop();
			string lDossier = Path.GetDirectoryName(new Uri(typeof(SeeConnectorCall).Assembly.CodeBase).LocalPath);
			portail = new PortailSEE.Portail(Path.Combine(lDossier, "portail.json"));
			portail.Demarre(lPort);
			File.WriteAllText(Path.Combine(lDossier, "SeeConnector.ini"), "[Portail]\nprod=http://127.0.0.1:" + lPort + "/\n");
			CompanyManager.SetConfigFile(fichierSocietes);
		}

		public void Dispose() {
			portail.Arrete();
			File.Delete(fichierSocietes);
		}

		public static string Token(string aGuid, string aCompte, int aForceLog = 0) {
			SeeConnectorCall.GetTokenSession(aGuid, aCompte, "CODE-UNIQUE", 0, out string lToken);
			SeeConnectorCall.ForceLog(lToken, aForceLog, out lToken);
			return lToken;
		}

		public static T Controle<T>(Form aForm, string aNom) {
			return (T)aForm.GetType().GetField(aNom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aForm);
		}

		/// <summary>
		/// Appelle CreationCompany ; quand la fenêtre est affichée, aRemplir la remplit et dit le
		/// bouton à presser ("btnCreer" ou "btnAnnuler"). Un message d'erreur affiché est fermé et
		/// gardé dans messageErreur, puis la fenêtre, restée ouverte, est annulée.
		/// </summary>
		public string CreationCompany(string aToken, string aRaisonSociale, string aGuid, Func<Form, string> aRemplir) {
			messageErreur = null;
			bool lRempli = false;
			EventHandler lPilote = (aSender, aArgs) => {
				Form lMessage = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
				Form lFenetre = Application.OpenForms.OfType<FormCompanyCreation>().FirstOrDefault(f => f.Visible);
				if (lMessage != null) {
					messageErreur = lMessage.Text;
					lMessage.Close();
				} else if (lFenetre != null && !lRempli) {
					lRempli = true;
					Controle<Button>(lFenetre, aRemplir(lFenetre)).PerformClick();
				} else if (lFenetre != null && messageErreur != null) {
					Controle<Button>(lFenetre, "btnAnnuler").PerformClick();
				}
			};
			Application.Idle += lPilote;
			try {
				string lSociete = new XElement("Societe", new XElement("RaisonSociale", aRaisonSociale), new XElement("Email", "rh@exemple.test"),
					new XElement("NbEmploye", "12"), new XElement("Guid", aGuid)).ToString();
				SeeConnectorCall.CreationCompany(aToken, lSociete, out string lResultat);
				return lResultat;
			} finally {
				Application.Idle -= lPilote;
			}
		}

		/// <summary>
		/// Première liaison de la société aGuid à la société commandée aIdentifiant ; rend le jeton
		/// de sa session, forcé ou non.
		/// </summary>
		public string Lie(string aGuid, string aRaisonSociale, string aIdentifiant, int aForceLog = 0) {
			string lResultat = CreationCompany(Token(aGuid, ""), aRaisonSociale, aGuid, f => {
				Controle<TextBox>(f, "txtclesee").Text = aIdentifiant;
				return "btnCreer";
			});
			return Token(aGuid, XElement.Parse(lResultat).Element("CompteSEE").Value, aForceLog);
		}

		public static XElement Appel(string aEntree, string aToken, string aXml) {
			var lArguments = new object[] { aToken, aXml, null };
			typeof(SeeConnectorCall).GetMethod(aEntree).Invoke(null, lArguments);
			return ((string)lArguments[2]) == "" ? null : XElement.Parse((string)lArguments[2]);
		}
	}
}
