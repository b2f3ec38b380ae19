/*
 * Shows a modal dialog that gathers a SEE identifier, a creation type (Liaison or Fusion), a
 * company name and referent details. Affiche fills the controls from the input and lays out one of
 * two views: a free-text identifier for a first link, or a combo of known companies. After the
 * dialog closes, it writes the field values back into the ref parameters only if Creer_click
 * confirmed. For a link that is not the first, it then loads a company configuration and session.
 * The selection handlers keep the enabled referent fields and the shown company name in step with
 * the chosen type.
 */
using SeeConnector.Company;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace SeeConnector
{
	public partial class FormCompanyCreation : Form
	{
		#region private properties	

		/// <summary>
		/// Set to true only by Creer_click after validation; cancelling or closing the window
		/// leaves it false, and Affiche returns it.
		/// </summary>
		private bool TypeClose;

		/// <summary>
		/// Maps the display label "RaisonSociale (IdSocieteSEE)" to IdSocieteSEE; the ContainsValue
		/// check keeps only the first configuration for each id.
		/// </summary>
		private Dictionary<string, string> Companies;

		private CompaniesConfiguration AllCompany;

		/// <summary>
		/// Input company name, restored when the type goes back to Liaison.
		/// </summary>
		private string NomSociete;
		#endregion

		#region private methods
		/// <summary>
		/// Referent fields are editable for a Liaison (index 0) and disabled for a Fusion.
		/// </summary>
		private void EnabledForFusionOrLiaison(bool aLiaison)
		{
			txtNom.Enabled = aLiaison;
			txtPrenom.Enabled = aLiaison;
			cbxSexe.Enabled = aLiaison;
			txtEmail.Enabled = aLiaison;
			txtTelephone.Enabled = aLiaison;
		}
		public FormCompanyCreation()
		{
			InitializeComponent();
		}


		private void MainForm_Load(object sender, EventArgs e)
		{
			// Selecting index 0 here fires cbbTypeCreation_SelectedIndexChanged, which enables the
			// referent fields for Liaison.
			cbxSexe.SelectedIndex = 0;
			cbbTypeCreation.SelectedIndex = 0;
		}


		/// <summary>
		/// Compact first-link layout: free-text identifier, no referent group, creation type
		/// locked, and the window shrunk to 307 pixels high.
		/// </summary>
		private void AffichagePremiereLiaison()
		{
			txtclesee.Visible = true;
			cbbCleSee.Visible = false;
			groupBox1.Visible = false;
			lblFirstCleSee.Visible = true;

			LblTypeCreation.Location = new Point(19, 108);
			cbbTypeCreation.Location = new Point(19, 138);

			LblNomSociete.Location = new Point(19, 174);
			TxtSociete.Location = new Point(19, 202);

			btnCreer.Location = new Point(263, 260);
			btnAnnuler.Location = new Point(362, 260);

			ClientSize = new Size(488, 307);


			cbbTypeCreation.Enabled = false;
			TxtSociete.Enabled = false;
			btnaide.Visible = false;


		}

		private void AffichageLiaisonetFusion()
		{
			txtclesee.Visible = false;
			cbbCleSee.Visible = true;
			groupBox1.Visible = false;
			lblFirstCleSee.Visible = true;

		}

		public bool Affiche(ref InputCreateCompany aCompany, ref bool aLiaison, bool aPremiereLiaison, CompaniesConfiguration aAllCompany)
		{
			CompanyConfiguration currentconf = null;
			AllCompany = aAllCompany;
			txtEmail.Text = aCompany.referentEmailAddress;
			TxtSociete.Text = aCompany.companyName;
			NomSociete = aCompany.companyName;

			if (aPremiereLiaison)
			{
				AffichagePremiereLiaison();
			}
			else
			{

				Companies = new Dictionary<string, string>();
				// currentconf ends as the last configuration whose id was new, and the session
				// step below uses it.
				foreach (CompanyConfiguration A in aAllCompany)
				{
					if (!Companies.ContainsValue(A.IdSocieteSEE))
					{
						currentconf = A;
						Companies.Add($"{A.RaisonSociale} ({A.IdSocieteSEE})", A.IdSocieteSEE);
					}

				}
				cbbCleSee.DataSource = new BindingSource(Companies, null);
				cbbCleSee.DisplayMember = "Key";
				cbbCleSee.ValueMember = "Value";
				// Setting index 0 needs at least one entry in Companies.
				cbbCleSee.SelectedIndex = 0;
				txtclesee.Visible = false;
				cbbCleSee.Visible = true;
			}

			// Blocks until Close; MainForm_Load runs during this call.
			ShowDialog();


			if (TypeClose)
			{
				if (!aPremiereLiaison)
				{
					aCompany.destIdCompany = ((KeyValuePair<string, string>)cbbCleSee.SelectedItem).Value;
				}
				else
				{
					aCompany.destIdCompany = txtclesee.Text;
				}
				aCompany.companyName = TxtSociete.Text;
				aCompany.referentEmailAddress = txtEmail.Text.ToLower();
				// Index 1 ("Monsieur") gives "mister"; any other index gives "miss".
				if (cbxSexe.SelectedIndex == 1)
				{
					aCompany.referentGender = "mister";
				}
				else
				{
					aCompany.referentGender = "miss";
				}
				aCompany.referentFirstName = txtPrenom.Text;
				aCompany.referentLastName = txtNom.Text;
				aCompany.phone = txtTelephone.Text;
				aLiaison = cbbTypeCreation.SelectedIndex == 0;
			}
			// Runs whether or not the user confirmed the dialog.
			if (!aPremiereLiaison)
			{
				Authentification lAuth = new Authentification();
				string lcodeunique;
				using (SHA256 lMySHA256 = SHA256.Create())
				{
					lcodeunique = currentconf.CompteSEE + CompanyManager.GetSalt();

					// SHA-256 yields 32 bytes, so the Base64 code is always 44 characters.
					lcodeunique = Convert.ToBase64String(lMySHA256.ComputeHash(Encoding.UTF8.GetBytes(lcodeunique)), Base64FormattingOptions.None);
				}

				lAuth.companyConfig = CompanyManager.LoadCompany(currentconf.GUID, lcodeunique);
				SessionManager.LoadSession(SessionManager.GetTokenSession(currentconf.GUID, lcodeunique, SessionManager.GetCurrentSession().CodeUnique, SessionManager.GetEnv()));
			}


			// The form is disposed here, so this instance cannot be shown again.
			Dispose();
			return TypeClose;
		}

		private void Creer_click(object sender, EventArgs e)
		{
			// Only the identifier control that is currently visible is checked.
			if ((cbbCleSee.Text == "" && cbbCleSee.Visible) || (txtclesee.Text == "" && txtclesee.Visible))
			{
				MessageBox.Show("Merci de renseigner un identfiant See.",
					"Champ identifiant See Vide.", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Referent fields are required only for a Liaison chosen from the combo, not in
			// first-link mode.
			if (cbbCleSee.Visible && cbbTypeCreation.SelectedIndex == 0)
			{
				if (txtEmail.Text == "" || txtNom.Text == "" || txtPrenom.Text == "" || txtTelephone.Text == "")
				{
					MessageBox.Show("Merci de renseigner les éléments du référent.",
						"Champs référents incomplets.", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			TypeClose = true;
			Close();
		}

		private void Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void cbbTypeCreation_SelectedIndexChanged(object sender, EventArgs e)
		{
			EnabledForFusionOrLiaison(cbbTypeCreation.SelectedIndex == 0);

			// For a Fusion, the combo goes back to its first entry, and the name is read from
			// AllCompany by the same index.
			if (cbbTypeCreation.SelectedIndex == 1)
			{
				cbbCleSee.SelectedIndex = 0;
				TxtSociete.Text = AllCompany[cbbCleSee.SelectedIndex].RaisonSociale;
			}
			else
			{
				TxtSociete.Text = NomSociete;
			}
		}

		/// <summary>
		/// In Fusion mode the company name follows the chosen identifier; in Liaison mode the text
		/// is left unchanged.
		/// </summary>
		private void cbbCleSee_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo keeps one entry per IdSocieteSEE, so the company is found by the chosen id.
			if (cbbTypeCreation.SelectedIndex == 1)
			{
				TxtSociete.Text = AllCompany.Find(c => c.IdSocieteSEE == ((KeyValuePair<string, string>)cbbCleSee.SelectedItem).Value).RaisonSociale;
			}
		}
		private void FormCompanyCreation_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		private void toolTip1_Popup(object sender, PopupEventArgs e)
		{

		}

		private void btnaide_Click(object sender, EventArgs e)
		{
			AideFusionLiaison test = new AideFusionLiaison();
			test.ShowDialog();
		}
		#endregion
	}
}
