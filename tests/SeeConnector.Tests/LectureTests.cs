/*
 * Drives the connector's read and export entry points against the test portal. Each test instance
 * gets its own Banc, links GUID-A to company 1001 and synchronises two employees, then keeps the
 * IdSEE the portal gave each one. A test builds a filter with Filtre, calls an entry point by name
 * through Banc.Appel and compares the Resultat children with Valeurs. Export tests download the
 * produced file with Telecharge, then check that a second preview no longer lists what was
 * exported.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace SeeConnector.Tests {
	/// <summary>
	/// Jobs 8 à 17 : lectures, exports marqués, téléchargement et options, sur les éléments du
	/// fichier de données du portail de test (société 1001, matricules M001 et M002).
	/// </summary>
	public class LectureTests : IDisposable {
		/// <summary>
		/// The field initializer runs before the constructor body, so the portal and the ini file
		/// are ready before Lie is called.
		/// </summary>
		private readonly Banc banc = new Banc();
		private readonly string token;
		private readonly string idM001;
		private readonly string idM002;

		/// <summary>
		/// M001 est dans l'organisation PRH "ACME Paie", M002 dans "ACME Sud".
		/// </summary>
		public LectureTests() {
			token = banc.Lie("GUID-A", "ACME Paie", "1001");
			// P1 has no organisation argument and lands in "ACME Paie"; P2 is placed in "ACME
			// Sud", which the expense and event filters rely on.
			XElement lResultats = Banc.Appel("SynchronisationListSalarie", token, "<Salaries>" + SynchronisationTests.Salarie("", "P1", "M001")
				+ SynchronisationTests.Salarie("", "P2", "M002", "ACME Sud") + "</Salaries>");
			// Later assertions compare the IdSEE of each result against these two values.
			idM001 = SynchronisationTests.IdSEE(lResultats, "P1");
			idM002 = SynchronisationTests.IdSEE(lResultats, "P2");
		}

		public void Dispose() {
			banc.Dispose();
		}

		/// <summary>
		/// The period is always March 2025. aSalaries is inserted as raw XML:
		/// "&lt;Salarie&gt;&lt;/Salarie&gt;" selects all employees, and
		/// "&lt;Salarie&gt;id&lt;/Salarie&gt;" selects one.
		/// </summary>
		private static string Filtre(string aRacine, string aRaisonSociale, string aSalaries = "") {
			return "<" + aRacine + "><DateDebut>01/03/2025</DateDebut><DateFin>31/03/2025</DateFin><RaisonSociale>" + aRaisonSociale + "</RaisonSociale>" + aSalaries + "</" + aRacine + ">";
		}

		/// <summary>
		/// Values come back in the order the portal lists the Resultat elements. A Resultat without
		/// aElement throws.
		/// </summary>
		private static string[] Valeurs(XElement aResultats, string aElement) {
			return aResultats.Elements("Resultat").Select(r => r.Element(aElement).Value).ToArray();
		}

		/// <summary>
		/// The export response gives the portal-side path in CheminFichier. DownloadFile copies it
		/// to a temporary file, which is read and then removed.
		/// </summary>
		private static string Telecharge(XElement aResultat) {
			string lFichier = Path.GetTempFileName();
			SeeConnectorCall.DownloadFile(aResultat.Element("CheminFichier").Value, lFichier, 0);
			string lTexte = File.ReadAllText(lFichier);
			File.Delete(lFichier);
			return lTexte;
		}

		[Fact]
		public void LesEvenementsDeLaPeriodeEtDeLOrganisationSontLusExportesPuisNePlusListes() {
			string lFiltre = Filtre("Evenement", "ACME Paie");
			XElement lApercu = Banc.Appel("LectureDesEvenementsSee", token, lFiltre);
			// The period and organisation filters both apply: "ACME Paie" sees only M001's leave,
			// and "ACME Sud" sees only M002's sick leave.
			Assert.Equal(new[] { "Congés payés du 10/03 au 12/03" }, Valeurs(lApercu, "Description"));
			Assert.Equal(new[] { idM001 }, Valeurs(lApercu, "IdSEE"));
			Assert.Equal(new[] { "Arrêt maladie du 18/03 au 20/03" }, Valeurs(Banc.Appel("LectureDesEvenementsSee", token, Filtre("Evenement", "ACME Sud")), "Description"));

			XElement lExport = Banc.Appel("MarqueEtRecuperationFichier", token, lFiltre);

			Assert.Equal("M001;12/03/2025;Congés payés du 10/03 au 12/03\r\n", Telecharge(lExport));
			// The export marks only the filtered organisation's items: "ACME Paie" is now empty,
			// while the "ACME Sud" event is still listed.
			Assert.Empty(Banc.Appel("LectureDesEvenementsSee", token, lFiltre).Elements());
			Assert.Single(Banc.Appel("LectureDesEvenementsSee", token, Filtre("Evenement", "ACME Sud")).Elements());
		}

		[Fact]
		public void LesElementsVariablesSontLusExportesPuisNePlusListes() {
			string lFiltre = Filtre("ElementVariablePaie", "ACME Paie");
			XElement lApercu = Banc.Appel("LectureDesElementsVariablesPaieSee", token, lFiltre);
			Assert.Equal(new[] { "Prime : 150" }, Valeurs(lApercu, "Description"));
			// The preview shows the employee as "first name last name", while the exported line
			// uses the matricule.
			Assert.Equal(new[] { "PrenomP1 NomP1" }, Valeurs(lApercu, "Salarie"));

			XElement lExport = Banc.Appel("MarqueEtRecuperationFichierElementVariablePaie", token, lFiltre);

			Assert.Equal("M001;31/03/2025;Prime;150\r\n", Telecharge(lExport));
			Assert.Empty(Banc.Appel("LectureDesElementsVariablesPaieSee", token, lFiltre).Elements());
		}

		[Fact]
		public void LesNotesDeFraisSontLuesExporteesPuisNePlusListees() {
			string lFiltre = Filtre("NotesDeFrais", "ACME Sud");
			XElement lApercu = Banc.Appel("LectureDesNotesDeFraiseSee", token, lFiltre);
			Assert.Equal(new[] { "Hôtel du Centre" }, Valeurs(lApercu, "Vendeur"));
			Assert.Equal(new[] { idM002 }, Valeurs(lApercu, "IdSEE"));

			XElement lExport = Banc.Appel("MarqueEtRecuperationFichierNotesDeFraisPaie", token, lFiltre);

			// The amount is written with a dot as the decimal separator.
			Assert.Equal("M002;14/03/2025;Hôtel du Centre;89.9\r\n", Telecharge(lExport));
			Assert.Empty(Banc.Appel("LectureDesNotesDeFraiseSee", token, lFiltre).Elements());
		}

		[Fact]
		public void LesDossiersSalariesValidesSontLusPourTousOuLesSalariesNommesEtClosALExportNominatif() {
			// M002 is re-synchronised with its id and no organisation, which makes its IBAN change
			// appear under the "ACME Paie" filter.
			Banc.Appel("SynchronisationListSalarie", token, "<Salaries>" + SynchronisationTests.Salarie(idM002, "P2", "M002") + "</Salaries>");
			string lTous = Filtre("DossierSalarie", "ACME Paie", "<Salarie></Salarie>");
			string lNomme = Filtre("DossierSalarie", "ACME Paie", "<Salarie>" + idM002 + "</Salarie>");

			Assert.Equal(new[] { "Adresse", "IBAN" }, Valeurs(Banc.Appel("LectureDesDossiersSalariesSee", token, lTous), "Description"));
			XElement lApercu = Banc.Appel("LectureDesDossiersSalariesSee", token, lNomme);
			Assert.Equal(new[] { "FR76 2222" }, Valeurs(lApercu, "NewValue"));
			Assert.Equal(new[] { idM002 }, Valeurs(lApercu, "IdSEE"));

			// Each line carries the old value, then the new one.
			Assert.Equal("M001;05/03/2025;Adresse;1 rue des Lilas;8 avenue des Roses\r\nM002;07/03/2025;IBAN;FR76 1111;FR76 2222\r\n",
				Telecharge(Banc.Appel("RecuperationDesFichiersDossiersSalariesSee", token, lTous)));
			// An export for all employees leaves both changes listed.
			Assert.Equal(2, Banc.Appel("LectureDesDossiersSalariesSee", token, lTous).Elements().Count());

			Assert.Equal("M002;07/03/2025;IBAN;FR76 1111;FR76 2222\r\n", Telecharge(Banc.Appel("RecuperationDesFichiersDossiersSalariesSee", token, lNomme)));
			// Only a nominal export closes items: the IBAN change named in it is gone, and Adresse
			// remains.
			Assert.Equal(new[] { "Adresse" }, Valeurs(Banc.Appel("LectureDesDossiersSalariesSee", token, lTous), "Description"));
		}

		[Fact]
		public void LesApercusRendentLesElementsDeToutesLesPages() {
			// One item per page, so any count above one shows that the connector follows the
			// following pages.
			banc.portail.taillePage = 1;
			Banc.Appel("SynchronisationListSalarie", token, "<Salaries>" + SynchronisationTests.Salarie(idM002, "P2", "M002") + "</Salaries>");
			// Only DateFin is replaced, which widens the period to June and reaches items outside
			// March.
			Func<string, string> lFiltre = aRacine => Filtre(aRacine, "ACME Paie", "<Salarie></Salarie>").Replace("31/03/2025", "30/06/2025");

			Assert.Equal(3, Banc.Appel("LectureDesEvenementsSee", token, lFiltre("Evenement")).Elements().Count());
			Assert.Equal(2, Banc.Appel("LectureDesElementsVariablesPaieSee", token, lFiltre("ElementVariablePaie")).Elements().Count());
			Assert.Equal(new[] { "Hôtel du Centre", "Train" }, Valeurs(Banc.Appel("LectureDesNotesDeFraiseSee", token, lFiltre("NotesDeFrais")), "Vendeur"));
			Assert.Equal(2, Banc.Appel("LectureDesDossiersSalariesSee", token, lFiltre("DossierSalarie")).Elements().Count());
		}

		[Fact]
		public void UneRaisonSocialeSansOrganisationDonneUneChaineVide() {
			// With no matching organisation the output string is empty, so Appel returns null.
			Assert.Null(Banc.Appel("LectureDesEvenementsSee", token, Filtre("Evenement", "Inconnue")));
			Assert.Null(Banc.Appel("LectureDesDossiersSalariesSee", token, Filtre("DossierSalarie", "Inconnue", "<Salarie></Salarie>")));
		}

		[Fact]
		public void OptionSeeRendLesAbonnementsDeLaSociete() {
			XElement lDroits = Banc.Appel("OptionSee", token, "<DroitSee/>");
			Assert.Equal("2000", lDroits.Element("CodeRetour").Value);
			// The rights are read in this order, and DossierSalarie is the only one off.
			Assert.Equal(new[] { "true", "true", "false", "true" },
				new[] { "Connecteur", "AbsenceConge", "DossierSalarie", "NoteDeFrais" }.Select(d => lDroits.Element(d).Value));
		}
	}
}
