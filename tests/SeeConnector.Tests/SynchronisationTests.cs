/*
 * Exercises employee, onboarding-sheet and counter synchronisation, plus the conversion of input
 * objects into the JSON objects that are sent. The constructor links a company through Banc.Lie
 * and keeps the returned token, every Banc.Appel call passes that token, and Dispose releases the
 * bench. The XML tests build Salarie payloads as strings and find each Resultat by its
 * IdSalariePaie. The other tests fill SalarieToSend and CompteurToSend directly and check the
 * translated codes, epoch milliseconds and decimals.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SeeConnector.Compteur;
using SeeConnector.Salarie;
using Xunit;

namespace SeeConnector.Tests {
	/// <summary>
	/// Jobs 5 à 7 : salariés, fiches d'arrivée et compteurs, et les règles de leurs objets JSON.
	/// </summary>
	public class SynchronisationTests : IDisposable {
		private readonly Banc banc = new Banc();
		/// <summary>
		/// Set once in the constructor, and xUnit builds a new instance for each test, so every
		/// test works against its own freshly linked company.
		/// </summary>
		private readonly string token;

		public SynchronisationTests() {
			token = banc.Lie("GUID-A", "ACME Paie", "1001");
		}

		public void Dispose() {
			banc.Dispose();
		}

		/// <summary>
		/// Values are concatenated without escaping, so they must be XML-safe. Nom and Prenom come
		/// from aIdPaie, so "P1" gives NomP1 and PrenomP1. The tests pass an empty aIdSEE for an
		/// employee that is not yet known.
		/// </summary>
		public static string Salarie(string aIdSEE, string aIdPaie, string aMatricule, string aRaisonSociale = "ACME Paie") {
			return "<Salarie><IdSEE>" + aIdSEE + "</IdSEE><IdSalariePaie>" + aIdPaie + "</IdSalariePaie><RaisonSociale>" + aRaisonSociale
				+ "</RaisonSociale><Genre>0</Genre><Nom>Nom" + aIdPaie + "</Nom><Prenom>Prenom" + aIdPaie + "</Prenom><Email></Email><Matricule>" + aMatricule
				+ "</Matricule><StatutMarital>0</StatutMarital><QuotiteDeTravail>1</QuotiteDeTravail></Salarie>";
		}

		public static string IdSEE(XElement aResultats, string aIdPaie) {
			// Single throws unless exactly one Resultat has that IdSalariePaie. The ?. returns
			// null when the result has no IdSEE element, which is how the tests detect rejected
			// employees.
			return aResultats.Elements("Resultat").Single(r => r.Element("IdSalariePaie").Value == aIdPaie).Element("IdSEE")?.Value;
		}

		[Fact]
		public void LesSalariesNouveauxEtConnusRecoiventLeurIdEtUnInconnuSonMessage() {
			// A first call with an empty IdSEE creates P1, so the second call can send P1 as an
			// already known employee.
			string lP1 = IdSEE(Banc.Appel("SynchronisationListSalarie", token, "<Salaries>" + Salarie("", "P1", "M001") + "</Salaries>"), "P1");

			// Mixes a known employee (P1), an id absent from the portal (999999) and a new one
			// (P2) in a single batch.
			XElement lResultats = Banc.Appel("SynchronisationListSalarie", token,
				"<Salaries>" + Salarie(lP1, "P1", "M001") + Salarie("999999", "P9", "M009") + Salarie("", "P2", "M002") + "</Salaries>");

			Assert.Equal(lP1, IdSEE(lResultats, "P1"));
			Assert.NotNull(IdSEE(lResultats, "P2"));
			Assert.NotEqual(lP1, IdSEE(lResultats, "P2"));
			Assert.Null(IdSEE(lResultats, "P9"));
			Assert.Equal("Salarié inconnu du portail pour cette société.", lResultats.Elements("Resultat").Single(r => r.Element("IdSalariePaie").Value == "P9").Element("Message").Value);
			// After the call, no ProgressBarForm may still be visible.
			Assert.Empty(Application.OpenForms.OfType<ProgressBarForm>().Where(f => f.Visible));
		}

		[Fact]
		public void LesFichesDArriveeRecoiventLeurIdEtUnInconnuSonMessage() {
			XElement lResultats = Banc.Appel("SynchronisationListSalarieOnBoarding", token,
				"<Salaries><Salarie><IdSEE></IdSEE><IdSalariePaie>P1</IdSalariePaie><Nom>Durand</Nom><Prenom>Paul</Prenom><Matricule>M001</Matricule></Salarie>"
				+ "<Salarie><IdSEE>999999</IdSEE><IdSalariePaie>P9</IdSalariePaie><Nom>X</Nom><Prenom>Y</Prenom><Matricule>M009</Matricule></Salarie></Salaries>");
			string lP1 = IdSEE(lResultats, "P1");
			Assert.NotNull(lP1);
			Assert.Null(IdSEE(lResultats, "P9"));
			// Last() assumes results come back in input order, where P9 is second.
			Assert.Equal("Salarié inconnu du portail pour cette société.", lResultats.Elements("Resultat").Last().Element("Message").Value);

			// Resending P1 with its id and a changed first name must keep the same id rather than
			// create a new sheet.
			lResultats = Banc.Appel("SynchronisationListSalarieOnBoarding", token,
				"<Salaries><Salarie><IdSEE>" + lP1 + "</IdSEE><IdSalariePaie>P1</IdSalariePaie><Nom>Durand</Nom><Prenom>Paula</Prenom><Matricule>M001</Matricule></Salarie></Salaries>");
			Assert.Equal(lP1, IdSEE(lResultats, "P1"));
		}

		[Fact]
		public void LesCompteursDeSalariesConnusSontAcceptesEtUnInconnuRecoitSonMessage() {
			string lP1 = IdSEE(Banc.Appel("SynchronisationListSalarie", token, "<Salaries>" + Salarie("", "P1", "M001") + "</Salaries>"), "P1");

			// The first counter uses a comma decimal ("12,5").
			XElement lResultats = Banc.Appel("SynchronisationCompteurSalarie", token, "<Compteurs>"
				+ "<Compteur><IdSEE>" + lP1 + "</IdSEE><IdSalariePaie>P1</IdSalariePaie><Intitule>CP N</Intitule><Valeur>12,5</Valeur></Compteur>"
				+ "<Compteur><IdSEE>999999</IdSEE><IdSalariePaie>P9</IdSalariePaie><Intitule>CP N</Intitule><Valeur>3</Valeur></Compteur></Compteurs>");

			XElement[] lResultat = lResultats.Elements("Resultat").ToArray();
			// Codes are checked in input order: "2000" for known P1 and "4040" for the unknown
			// 999999.
			Assert.Equal(new[] { "2000", "4040" }, lResultat.Select(r => r.Element("CodeRetour").Value));
			Assert.Equal("Compteur non mis à jour : salarié inconnu du portail.", lResultat[1].Element("Message").Value);
		}

		[Fact]
		public void SetObjetSalarieTraduitCodesDatesEtDecimales() {
			// Empty Email and DateSortie must become null. Genre "2", StatutMarital "6" and
			// UniteTempsTravail "20" are checked against their translated values below.
			var lSalarie = new InputSynchroSalarie {
				IdSEE = "", Genre = "2", Email = "", StatutMarital = "6", CategorieSalarie = "Non Cadre", UniteTempsTravail = "20",
				DateAnniversaire = "01/02/1980", DateSortie = "", QuotiteDeTravail = "0,8"
			};
			lSalarie.profilconges.Add(new ProfilConges { Intitule = "CP", DateDebut = "01/06/2024" });
			// A phone with an empty number is expected to be dropped, leaving userPhones empty.
			lSalarie.Telephones.Add(new TelephonePaie { Numero = "", Type = "fixe" });
			lSalarie.horaires.Add(new Horaire { intitulehoraire = "35h", datedebut = "01/01/2024", datefin = "", tauxhoraire = "50,5" });
			var lEnvoi = new SalarieToSend();
			lEnvoi.SetObjetSalarie(lSalarie, "GUID-A", "1001");

			Assert.Null(lEnvoi.id.idUser);
			Assert.Null(lEnvoi.userEmail);
			Assert.Equal("miss", lEnvoi.userGender);
			Assert.Equal("cohabitation", lEnvoi.userMaritalStatus);
			Assert.Equal("nonframe", lEnvoi.userWorkCategory);
			Assert.Equal("day", lEnvoi.workContractPackage);
			// 1 February 1980 at UTC midnight, expressed in milliseconds since 1970.
			Assert.Equal(DepuisEpoque(1980, 2, 1), lEnvoi.userBirthDay);
			Assert.Null(lEnvoi.userDepartureDate);
			Assert.Equal(0.8, lEnvoi.workContractPackageNbUnit);
			Assert.Equal(50.5, lEnvoi.userWorkedHours.Single().workedHoursRateActivity);
			Assert.Null(lEnvoi.userWorkedHours.Single().workedHoursEndDate);
			Assert.Single(lEnvoi.userLeaveVacationProfiles);
			Assert.Empty(lEnvoi.userPhones);

			// A second pass with an id: the leave profile is kept only when IdSEE is empty and is
			// gone once the id is "42".
			lSalarie.IdSEE = "42";
			lEnvoi = new SalarieToSend();
			lEnvoi.SetObjetSalarie(lSalarie, "GUID-A", "1001");
			Assert.Equal("42", lEnvoi.id.idUser);
			Assert.Empty(lEnvoi.userLeaveVacationProfiles);
		}

		/// <summary>
		/// Counts milliseconds between two UTC midnights. For example, (1970, 1, 2) gives 86 400
		/// 000.
		/// </summary>
		private static long DepuisEpoque(int aAnnee, int aMois, int aJour) {
			return (long)(new DateTime(aAnnee, aMois, aJour, 0, 0, 0, DateTimeKind.Utc) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
		}

		[Fact]
		public void CompteurToSendLitLaVirguleEtLePointDecimaux() {
			// Both the comma and the point separator must parse to 2.5.
			foreach (string lValeur in new[] { "2,5", "2.5" }) {
				var lEnvoi = new CompteurToSend();
				lEnvoi.SetObjetCompteur(new InputSynchroCompteur { IdSEE = "7", Intitule = "RTT", Valeur = lValeur }, "GUID-A", "1001");
				Assert.Equal(2.5, lEnvoi.leaveVacationRightValue);
				Assert.Equal("1001", lEnvoi.id.idCompany);
				Assert.Equal("7", lEnvoi.id.idUser);
			}
		}

		[Fact]
		public void UnCodeDErreurInconnuDonneUnMessageQuiLeNomme() {
			// An unmapped code must still appear in the message, so 1234 has to be found in the
			// text.
			Assert.Contains("1234", ErrorTranslator.GetErrorMessage(typeof(SalarieToSend), 1234));
		}
	}
}
