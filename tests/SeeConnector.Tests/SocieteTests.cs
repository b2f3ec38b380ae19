/*
 * Checks session logging, company linking, authentication and deletion through SeeConnectorCall,
 * with a fresh Banc per test. Linking goes through Banc.CreationCompany, which fills and submits
 * the creation window. Results are checked in three places: in the returned XML, in the companies
 * file read back through Societes, and once in the portal's private data through reflection. Hache
 * recomputes the hashed account that the connector returns, so it can be compared to the stored
 * CompteSEE.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using SeeConnector.Company;
using Xunit;

namespace SeeConnector.Tests {
	/// <summary>
	/// Jobs 1 à 4 et 18 : session, journal, rattachement des sociétés, authentification, suppression.
	/// </summary>
	public class SocieteTests : IDisposable {
		private readonly Banc banc = new Banc();

		public void Dispose() {
			banc.Dispose();
		}

		/// <summary>
		/// The session named by the token is loaded before every company in the companies file is
		/// listed.
		/// </summary>
		private static CompaniesConfiguration Societes(string aToken) {
			SessionManager.LoadSession(aToken);
			return CompanyManager.GetAllCompanies();
		}

		/// <summary>
		/// SHA-256 over the UTF-8 bytes of the account followed by the connector's salt, encoded in
		/// Base64.
		/// </summary>
		private static string Hache(string aCompte) {
			using (SHA256 lSha = SHA256.Create()) {
				return Convert.ToBase64String(lSha.ComputeHash(Encoding.UTF8.GetBytes(aCompte + CompanyManager.GetSalt())));
			}
		}

		[Fact]
		public void LeJournalForceRecoitLesLignesDebugEtPasLeJournalNonForce() {
			string lToken = banc.Lie("GUID-A", "ACME Paie", "1001");
			string lJournal = Path.Combine(Path.GetTempPath(), "SeeConnector.log");
			// The log file lives in the temporary folder and is shared between runs, so only lines
			// mentioning this company's admin URL are counted.
			Func<int> lLignes = () => File.Exists(lJournal) ? File.ReadAllLines(lJournal).Count(l => l.Contains("admin/company/1001")) : 0;

			int lAvant = lLignes();
			Banc.Appel("OptionSee", lToken, "<DroitSee/>");
			// A token that was not forced adds no such lines.
			Assert.Equal(lAvant, lLignes());

			// ForceLog with 1 returns a new token, and only calls made with it write debug lines.
			SeeConnectorCall.ForceLog(lToken, 1, out string lTokenForce);
			Banc.Appel("OptionSee", lTokenForce, "<DroitSee/>");
			Assert.True(lLignes() > lAvant);
		}

		[Fact]
		public void LaPremiereLiaisonEnregistreLaSocieteEtRendLeCompteHache() {
			// An empty account makes this a first linking, where the window asks for the portal
			// identifier.
			string lResultat = banc.CreationCompany(Banc.Token("GUID-A", ""), "ACME Paie", "GUID-A", f => {
				Banc.Controle<TextBox>(f, "txtclesee").Text = "1001";
				return "btnCreer";
			});

			CompanyConfiguration lSociete = Societes(Banc.Token("GUID-A", "")).Single();
			Assert.Equal("1001", lSociete.IdSocieteSEE);
			Assert.Equal("ACME Paie", lSociete.RaisonSociale);
			Assert.Equal("2000", XElement.Parse(lResultat).Element("CodeRetour").Value);
			// The caller receives the hash of the account; the plain account stays in the
			// companies file.
			Assert.Equal(Hache(lSociete.CompteSEE), XElement.Parse(lResultat).Element("CompteSEE").Value);
		}

		[Fact]
		public void AnnulerOuUnIdentifiantVideNEnregistrentRien() {
			string lToken = Banc.Token("GUID-A", "");
			Assert.Equal("", banc.CreationCompany(lToken, "ACME Paie", "GUID-A", f => "btnAnnuler"));
			Assert.Null(banc.messageErreur);

			// With an empty identifier the window shows an error message. Banc captures it and
			// then cancels the window, so the result is empty as well.
			Assert.Equal("", banc.CreationCompany(lToken, "ACME Paie", "GUID-A", f => "btnCreer"));
			Assert.NotNull(banc.messageErreur);
			Assert.Empty(Societes(lToken));
		}

		[Fact]
		public void UnIdentifiantInconnuOuDejaLieEstRefuseParLePortail() {
			banc.Lie("GUID-A", "ACME Paie", "1001");
			// An empty companies file makes GUID-B a first linking, while the portal still records
			// 1001 as linked to GUID-A.
			CompanyManager.SetConfigFile(banc.fichierSocietes + ".autre");
			try {
				foreach (string lIdentifiant in new[] { "9999", "1001" }) {
					string lResultat = banc.CreationCompany(Banc.Token("GUID-B", ""), "Autre", "GUID-B", f => {
						Banc.Controle<TextBox>(f, "txtclesee").Text = lIdentifiant;
						return "btnCreer";
					});
					// The portal refuses both an unknown identifier and one that is already
					// linked, with code 4030.
					Assert.Equal("4030", XElement.Parse(lResultat).Element("CodeRetour").Value);
				}
				Assert.Empty(Societes(Banc.Token("GUID-B", "")));
			} finally {
				File.Delete(banc.fichierSocietes + ".autre");
				// The original file is restored so that Dispose deletes the right one.
				CompanyManager.SetConfigFile(banc.fichierSocietes);
			}
		}

		[Fact]
		public void LaLiaisonExigeLeReferentPuisCreeUneSocieteAvecSesPropresCles() {
			string lToken = banc.Lie("GUID-A", "ACME Paie", "1001");
			// When a company is already linked, the window asks for a referent instead of an
			// identifier. Leaving it empty fails.
			Assert.Equal("", banc.CreationCompany(lToken, "ACME Services", "GUID-B", f => "btnCreer"));
			Assert.NotNull(banc.messageErreur);

			string lResultat = banc.CreationCompany(lToken, "ACME Services", "GUID-B", f => {
				Banc.Controle<TextBox>(f, "txtNom").Text = "Durand";
				Banc.Controle<TextBox>(f, "txtPrenom").Text = "Anne";
				Banc.Controle<TextBox>(f, "txtEmail").Text = "Anne.Durand@Exemple.test";
				Banc.Controle<TextBox>(f, "txtTelephone").Text = "0102030405";
				return "btnCreer";
			});

			CompaniesConfiguration lSocietes = Societes(lToken);
			CompanyConfiguration lLiee = lSocietes.Single(s => s.GUID == "GUID-B");
			Assert.Equal("ACME Services", lLiee.RaisonSociale);
			// The portal creates a new company, and the connector generates a separate key pair
			// for it.
			Assert.NotEqual("1001", lLiee.IdSocieteSEE);
			Assert.NotEqual(lSocietes[0].PublicKeySage, lLiee.PublicKeySage);
			Assert.Equal(Hache(lLiee.CompteSEE), XElement.Parse(lResultat).Element("CompteSEE").Value);
			// The portal's data is private, so it is read by reflection to check that the referent
			// was sent.
			var lDonnees = (PortailSEE.FichierDonnees)typeof(PortailSEE.Portail).GetField("donnees", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(banc.portail);
			PortailSEE.Societe lSocietePortail = lDonnees.companies.Single(s => s.id == lLiee.IdSocieteSEE);
			Assert.Equal(new[] { "Anne", "Durand" }, new[] { lSocietePortail.referentFirstName, lSocietePortail.referentLastName });
			// The new company authenticates with its own GUID and hashed account.
			SeeConnectorCall.Authentification(Banc.Token("GUID-B", Hache(lLiee.CompteSEE)), out string lAuthentification);
			Assert.Equal("2000", XElement.Parse(lAuthentification).Element("CodeRetour").Value);
		}

		[Fact]
		public void LaFusionRejointLaSocieteChoisieEtReprendSesCles() {
			string lToken = banc.Lie("GUID-A", "ACME Paie", "1001");
			string lResultat = banc.CreationCompany(lToken, "ACME Logistique", "GUID-C", f => {
				// Index 1 of the creation type joins an existing portal company instead of
				// creating one.
				Banc.Controle<ComboBox>(f, "cbbTypeCreation").SelectedIndex = 1;
				return "btnCreer";
			});

			CompaniesConfiguration lSocietes = Societes(lToken);
			CompanyConfiguration lFusionnee = lSocietes.Single(s => s.GUID == "GUID-C");
			Assert.Equal("1001", lFusionnee.IdSocieteSEE);
			// The merged company reuses the first company's keys and account rather than
			// generating new ones.
			Assert.Equal(lSocietes[0].PrivateKeySage, lFusionnee.PrivateKeySage);
			Assert.Equal(lSocietes[0].CompteSEE, lFusionnee.CompteSEE);
			Assert.Equal(Hache(lFusionnee.CompteSEE), XElement.Parse(lResultat).Element("CompteSEE").Value);

			// La liste n'a qu'une ligne par société du portail : "ACME Services" y est la deuxième,
			// la troisième des sociétés enregistrées.
			banc.CreationCompany(lToken, "ACME Services", "GUID-B", f => {
				Banc.Controle<TextBox>(f, "txtNom").Text = "Durand";
				Banc.Controle<TextBox>(f, "txtPrenom").Text = "Anne";
				// No email is given here, yet GUID-B is still registered, as the later lookup by
				// GUID relies on.
				Banc.Controle<TextBox>(f, "txtTelephone").Text = "0102030405";
				return "btnCreer";
			});
			banc.CreationCompany(lToken, "ACME Transports", "GUID-D", f => {
				Banc.Controle<ComboBox>(f, "cbbTypeCreation").SelectedIndex = 1;
				Banc.Controle<ComboBox>(f, "cbbCleSee").SelectedIndex = 1;
				return "btnCreer";
			});
			lSocietes = Societes(lToken);
			CompanyConfiguration lTransports = lSocietes.Single(s => s.GUID == "GUID-D");
			// The registered name comes from the chosen portal company, not from the name passed
			// in.
			Assert.Equal("ACME Services", lTransports.RaisonSociale);
			Assert.Equal(lSocietes.Single(s => s.GUID == "GUID-B").IdSocieteSEE, lTransports.IdSocieteSEE);
		}

		[Fact]
		public void LAuthentificationEstRefuseeQuandLaCleNeCorrespondPas() {
			string lToken = banc.Lie("GUID-A", "ACME Paie", "1001");
			SeeConnectorCall.Authentification(lToken, out string lResultat);
			Assert.Equal("2000", XElement.Parse(lResultat).Element("CodeRetour").Value);

			CompanyConfiguration lSociete = Societes(lToken).Single();
			CompanyKeyPair lAutresCles = KeyManager.CreateNewKeyPair();
			lSociete.PublicKeySage = lAutresCles.PublicKey;
			lSociete.PrivateKeySage = lAutresCles.PrivateKey;
			// New keys are stored locally that the portal never received.
			CompanyManager.UpdateCompanyConfiguration(lSociete.GUID, lSociete.CompteSEE, lSociete);

			SeeConnectorCall.Authentification(lToken, out lResultat);
			// The mismatch gives 4010, and later calls return an empty output.
			Assert.Equal("4010", XElement.Parse(lResultat).Element("CodeRetour").Value);
			Assert.Null(Banc.Appel("OptionSee", lToken, "<DroitSee/>"));
		}

		[Fact]
		public void DeleteCompanyRetireLaSocieteDeLaSessionEtGardeLesAutres() {
			string lToken = banc.Lie("GUID-A", "ACME Paie", "1001");
			banc.CreationCompany(lToken, "ACME Logistique", "GUID-C", f => {
				Banc.Controle<ComboBox>(f, "cbbTypeCreation").SelectedIndex = 1;
				return "btnCreer";
			});

			// The token's own company, GUID-A, is removed, while GUID-C, which was merged into
			// 1001, stays registered.
			SeeConnectorCall.DeleteCompany(lToken, "<DeleteCompany/>");

			Assert.Equal("GUID-C", Societes(lToken).Single().GUID);
		}
	}
}
