/*
 * Parses the caller's XML company description and turns it, through the creation dialog, into an
 * InputCreateCompany for CompanyCreation. OpenCreationDialog prefills the request, then lets the
 * dialog edit both it and the link mode by reference. It then prepares either a merge onto an
 * existing company, with isMerged true and the referent fields cleared, or a new linked company
 * with empty texts turned into null. A cancelled dialog yields null.
 */
using System;

using log4net;
using System.Xml.Serialization;
using System.IO;

namespace SeeConnector.Company {
    public class FormInputCompany {		
		private bool modeLinkCompany = false;

		private InputFormCreateCompany inputData;
		private bool FFirstSynchronisation;

		public FormInputCompany(string inputData) {
			// CRLF pairs are removed so the logged XML fits on one line.
			LogFactory.Debug("Input data : " + inputData.Replace("\r\n", ""));
			using (var reader = new StringReader(inputData)) {
				this.inputData = TraitementDivers.DeserializeXML<InputFormCreateCompany>(reader);
			}
		}
		public InputCreateCompany OpenCreationDialog() {
			FormCompanyCreation lFormCompanyCreation = new FormCompanyCreation();
			InputCreateCompany lInputCreateCompany = new InputCreateCompany();
			// A first synchronisation means no company is stored yet. In that case no referent
			// email is prefilled, and destIdCompany is later not moved to companyBillingIdCompany.
			FFirstSynchronisation = (CompanyManager.GetAllCompanies().Count == 0);
			lInputCreateCompany.companyName = inputData.RaisonSociale;

			if (!FFirstSynchronisation) {
				lInputCreateCompany.referentEmailAddress = inputData.Email;
			} else {
				lInputCreateCompany.referentEmailAddress = null;
			}
			lInputCreateCompany.numberOfEmployee = (Convert.ToInt32(inputData.NbEmploye));
			// internalCode gets a new GUID on every call, while internalGUID comes from the input.
			lInputCreateCompany.internalCode = Guid.NewGuid().ToString();
			lInputCreateCompany.internalGUID = inputData.Guid;
			if(lFormCompanyCreation.Affiche(ref lInputCreateCompany, ref modeLinkCompany, FFirstSynchronisation, CompanyManager.GetAllCompanies())){
				// modeLinkCompany false after the dialog means merge. The selected destIdCompany
				// becomes companyBillingIdCompany, which CompanyCreation looks up to reuse that
				// company's keys.
				if (!modeLinkCompany) {
					lInputCreateCompany.referentGender = null;
					lInputCreateCompany.referentFirstName = null;
					lInputCreateCompany.referentLastName = null;
					lInputCreateCompany.referentEmailAddress = null;
					lInputCreateCompany.phone = null;
					lInputCreateCompany.locale = null;
					lInputCreateCompany.companyType = null;
					lInputCreateCompany.isMerged = true;
					lInputCreateCompany.companyBillingIdCompany = lInputCreateCompany.destIdCompany;
					lInputCreateCompany.destIdCompany = null;
				}
				else {
					lInputCreateCompany.isMerged = false;
					if (!FFirstSynchronisation) {
						lInputCreateCompany.companyBillingIdCompany = lInputCreateCompany.destIdCompany;
						lInputCreateCompany.destIdCompany = null;
					}
					// Empty texts are sent as null; locale and companyType are not normalised
					// here.
					if(lInputCreateCompany.referentGender == "") {
						lInputCreateCompany.referentGender = null;
					}
					if(lInputCreateCompany.referentFirstName == "") {
						lInputCreateCompany.referentFirstName = null;
					}
					if(lInputCreateCompany.referentLastName == "") {
						lInputCreateCompany.referentLastName = null;
					}
					if(lInputCreateCompany.referentEmailAddress == "") {
						lInputCreateCompany.referentEmailAddress = null;
					}
					if(lInputCreateCompany.phone == "") {
						lInputCreateCompany.phone = null;
					}
				}
				return lInputCreateCompany;
			} else {
				return null;
			}

		}
	}
}
