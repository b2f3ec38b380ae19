using System;
using System.Text;
using System.Xml.Serialization;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using SeeConnector.Company;

namespace SeeConnector {
	/// <summary>
	/// -- ENVOI JSON --
	/// Preuve de la société : son compte portail et la signature, en hexadécimal, des données
	/// "compte;heure" faite avec sa clé privée.
	/// </summary>
	public class BodyAuthentification {
		public string login;
		public string signature;
	}

	/// <summary>
	/// -- REPONSE JSON --
	/// { "code": 2000, "message": [ "jeton" ] }, ou un autre code et le motif du refus.
	/// </summary>
	public class ResponseAuthentification : GenericResponse {
		public string link { get; set; }
		public object[] message { get; set; }
	}

	/// <summary>
	/// -- REPONSE XML --
	/// </summary>
	[XmlRoot("Resultat")]
	public class ResultAuthentification : GenericResult {
	}

	/// <summary>
	/// Prouve au portail l'identité de la société companyConfig avec ses propres clés ; le portail
	/// vérifie la signature avec la clé publique reçue à la création et répond un jeton.
	/// </summary>
	public class Authentification : ApiCall {
		public CompanyConfiguration companyConfig;

		private string jeton;

		protected override string Method { get; set; } = "companyUtil/noSession/token";
		protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Post;
		protected override Type InputType { get; } = null;
		protected override Type ResponseType { get; set; } = typeof(ResponseAuthentification);
		protected override Type ResultType { get; set; } = typeof(ResultAuthentification);

		/// <summary>
		/// La société est celle de la session courante.
		/// </summary>
		public Authentification() : base((object)null) {
			Session lSession = SessionManager.GetCurrentSession();
			companyConfig = CompanyManager.LoadCompany(lSession.SocieteGUID, lSession.CompteSEE);
		}

		protected override object GetBody() {
			var lGestionCryptage = new GestionCryptage();
			var lPaire = new AsymmetricCipherKeyPair(
				PublicKeyFactory.CreateKey(Convert.FromBase64String(companyConfig.PublicKeySage)),
				lGestionCryptage.DonneKeyEnPKCS8Private(companyConfig.PrivateKeySage));
			string lDonnees = companyConfig.CompteSEE + ";" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			byte[] lSignature = lGestionCryptage.EncryptWithPrivateKey(EnHexa(Encoding.UTF8.GetBytes(lDonnees)), lPaire);
			return new BodyAuthentification { login = companyConfig.CompteSEE, signature = EnHexa(lSignature) };
		}

		private static string EnHexa(byte[] aOctets) {
			var lHexa = new StringBuilder();
			foreach (byte lOctet in aOctets) {
				lHexa.Append(lOctet.ToString("x2"));
			}
			return lHexa.ToString();
		}

		protected override object GetOneObjectResult(object OneResponse) {
			return new ResultAuthentification();
		}

		protected override object ProcessObjectResult(object objectResult, object OneResponse) {
			var lResult = (ResultAuthentification)objectResult;
			var lResponse = (ResponseAuthentification)OneResponse;
			lResult.CodeRetour = lResponse.Code;
			if (lResponse.Code == 2000) {
				jeton = (string)lResponse.message[0];
				lResult.Message = "Authentification réussie";
			} else {
				lResult.Message = "Authentification refusée (code " + lResponse.Code + ")";
			}
			return lResult;
		}

		/// <summary>
		/// S'authentifie et rend le jeton du portail ; un refus lève une exception.
		/// </summary>
		public string DonneJeton() {
			SendRequest();
			if (jeton == null) {
				throw new UnauthorizedAccessException(Result());
			}
			return jeton;
		}
	}
}
