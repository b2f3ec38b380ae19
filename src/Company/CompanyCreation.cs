/*
 * Creates or links a company on the remote service and then stores the resulting configuration
 * locally. GetBody fills the request body and opens a progress form. It picks the source company
 * id from the session's environment. It then either generates a fresh key pair, kept in kp, or,
 * for a merge, sends no public key. ProcessObjectResult reads the response and builds a
 * CompanyConfiguration holding either the new keys from kp or the merged company's stored keys. It
 * registers that configuration through CompanyManager and closes the progress form in its final
 * lines.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

using SeeConnector.Cryptography;

using log4net;
using System.IO;
using System.Xml.Serialization;

namespace SeeConnector.Company {
	internal class CompanyCreation : ApiCallWithAuthentification {

		/// <summary>
		/// Key pair generated in GetBody for a non-merged creation and read back in
		/// ProcessObjectResult. It stays null when isMerged is true, so both methods must see the
		/// same isMerged value.
		/// </summary>
		private CompanyKeyPair kp;

		protected override string Method { get; set; } = "companyUtil/noSession/cny";

		protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Post;

		protected override Type InputType { get; } = typeof(InputCreateCompany);

		protected override Type ResponseType {  get; set; } = typeof(ResponseCreateCompany);

		protected override Type ResultType { get; set; } = typeof(ResultCreateCompany);

		public CompanyCreation(InputCreateCompany input) : base(input) {
		}

		//Appel en local
		public CompanyCreation(string input, string CodeUnique, int TypeServeur) : base(input) {
		
		}


		protected override object GetBody() {
			InputCreateCompany lInput = (InputCreateCompany)inputData;
			FormProgress = new ProgressBarForm();
			FormProgress.OpenProgress();
			
			InitProgress("Génération des clés d'identification", "Récupération des données d'identification", 0, 100);
			BodyCreateCompany lBodyCreateCompany = (BodyCreateCompany)inputData;
			
			// The source company id depends on the current session's environment: prod, preprod,
			// or any other value.
			if(SessionManager.GetCurrentSession().Env == Environnement.prod) {
				lBodyCreateCompany.srcIdCompany = "<SOURCE_COMPANY_ID>";
			} else if(SessionManager.GetCurrentSession().Env == Environnement.preprod) {
				lBodyCreateCompany.srcIdCompany = "<SOURCE_COMPANY_ID>";
			} else {
				lBodyCreateCompany.srcIdCompany = "<SOURCE_COMPANY_ID>";
			}


			// Optimisation (ne pas générer de clé inutilement)
			if (lInput.isMerged) {
				// on ne crée pas de clé, les clés de la société existante seront réutilisées
				if (CompanyManager.FindCompanyById(lInput.companyBillingIdCompany) != null) {
					lBodyCreateCompany.publicKey = null;
				} else {
					return null;
				}
			} else {
				kp = KeyManager.CreateNewKeyPair();
				lBodyCreateCompany.publicKey = kp.PublicKey;
			}
			UpdateProgress("Liaison avec Sage Espace employés", "Liaison avec Sage Espace employés", 50);
			return lBodyCreateCompany;
		}

		protected override object GetOneObjectResult(object OneResponse) {
			var ResultCreateCompany = new ResultCreateCompany();
			return ResultCreateCompany;
		}

		protected override object ProcessObjectResult(object objectResult, object OneResponse) {
			ResultCreateCompany resultCreateCompany = (ResultCreateCompany)objectResult;
			ResponseCreateCompany oneResponse = (ResponseCreateCompany)OneResponse;
			InputCreateCompany lInput = (InputCreateCompany)inputData;
			resultCreateCompany.CodeRetour = oneResponse.Code;
			// Only code 2000 leads to building and storing a configuration. For any other code,
			// the result carries just CodeRetour.
			if(oneResponse.Code == 2000) {
				UpdateProgress("Liaison réussie", "Liaison réussie avec Sage Espace employés ", 100);
				CompanyConfiguration configuration = new CompanyConfiguration();
				// If message holds several entries, each one overwrites the same three fields, so
				// the last entry's values win. With an empty message, these fields stay unset.
				foreach (RetourMessage x in oneResponse.message) {
					configuration.CompteSEE = x.apiUserEmail;
					configuration.CleSEE = x.publicKeyAlsazo;
					configuration.IdSocieteSEE = x.idCnyCreated;
				}
				
				configuration.GUID = lInput.internalGUID;
				configuration.CodeInterne = lInput.internalGUID;
				configuration.RaisonSociale = lInput.companyName;

				
				// A merge copies the account, both keys and the remote key from the company found
				// by companyBillingIdCompany, replacing what the response loop set.
				if (lInput.isMerged) {
					// on ne vient pas changer les clés, on les réutilise ce qui est déjà stocké dans le xml / la base de donnée car on doit garder les mêmes
					var lCompanyToMerged = CompanyManager.FindCompanyById(lInput.companyBillingIdCompany);
					if (lCompanyToMerged != null) {
						configuration.CompteSEE = lCompanyToMerged.CompteSEE;
						configuration.PublicKeySage = lCompanyToMerged.PublicKeySage;
						configuration.PrivateKeySage = lCompanyToMerged.PrivateKeySage;
						configuration.CleSEE = lCompanyToMerged.CleSEE;
					} else {
						return null;
					}
				} else {
					// La société n'est pas fusionné, on récupère les clés pour les mettre à jour dans le xml / en base pour la société en cours.
					configuration.PrivateKeySage = kp.PrivateKey;
					configuration.PublicKeySage = kp.PublicKey;
				}

				
				// The CompteSEE returned to the caller is not the account itself but
				// Base64(SHA-256(account + salt)). The 32 hash bytes always encode to a
				// 44-character string.
				using (SHA256 sha256Hash = SHA256.Create()) {
					resultCreateCompany.CompteSEE = configuration.CompteSEE + CompanyManager.GetSalt();
					byte[] bytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(resultCreateCompany.CompteSEE));
					resultCreateCompany.CompteSEE = Convert.ToBase64String(bytes);
				}
				CompanyManager.AddCompanyConfiguration(configuration);



			}
			FormProgress.CloseProgress();
			return resultCreateCompany;
		}
	}
}
