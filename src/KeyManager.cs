/*
 * Generates a new 2048-bit RSA key pair on each call, seeded by a new SecureRandom, and returns it
 * as CompanyKeyPair strings.
 */
using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace SeeConnector {
	/// <summary>
	/// Paire de clés RSA en Base64 DER : publique en SubjectPublicKeyInfo, privée en PKCS#8.
	/// </summary>
	public class CompanyKeyPair {
		public string PublicKey;
		public string PrivateKey;
	}

	public static class KeyManager {
		public static CompanyKeyPair CreateNewKeyPair() {
			var lGenerateur = new RsaKeyPairGenerator();
			// Plain KeyGenerationParameters carry no exponent, so BouncyCastle's default public
			// exponent is used.
			lGenerateur.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
			AsymmetricCipherKeyPair lPaire = lGenerateur.GenerateKeyPair();
			// Both strings can be read back with BouncyCastle's PublicKeyFactory and
			// PrivateKeyFactory.
			return new CompanyKeyPair {
				PublicKey = Convert.ToBase64String(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(lPaire.Public).GetDerEncoded()),
				PrivateKey = Convert.ToBase64String(PrivateKeyInfoFactory.CreatePrivateKeyInfo(lPaire.Private).GetDerEncoded())
			};
		}
	}
}
