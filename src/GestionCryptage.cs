using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SeeConnector
{
    /// <summary>
    /// RSA helpers built on BouncyCastle for the SEE exchange.
    /// </summary>
    class GestionCryptage
    {
        /// <summary>
        /// Récupère la clé publique (SubjectPublicKeyInfo X.509) depuis un buffer base64
        /// </summary>
        /// <param name="aKey">clé encodée en base64</param>
        /// <returns>la clé publique</returns>
        public AsymmetricKeyParameter DonneKeyEnPKCS8Public(string aKey)
        {
            AsymmetricKeyParameter akey = PublicKeyFactory.CreateKey(Convert.FromBase64String(aKey));

            // The parsed key is re-encoded as SubjectPublicKeyInfo and parsed again.
            SubjectPublicKeyInfo publicKeyInfo = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(akey);
            AsymmetricKeyParameter key2 = PublicKeyFactory.CreateKey(publicKeyInfo);

            return key2;
        }
        /// <summary>
        /// Récupère la clé privée au format PKCS8 depuis un buffer base64
        /// </summary>
        /// <param name="aKey">clé encodée en base64</param>
        /// <returns>la clé privée</returns>
        public AsymmetricKeyParameter DonneKeyEnPKCS8Private(string aKey)
        {
            AsymmetricKeyParameter akey = PrivateKeyFactory.CreateKey(Convert.FromBase64String(aKey));
            // No password is given, so the key is re-encoded as unencrypted PKCS#8 before being
            // parsed again.
            Pkcs8Generator pkcs8Generator = new Pkcs8Generator(akey);
            AsymmetricKeyParameter key2 = PrivateKeyFactory.CreateKey(pkcs8Generator.Generate().Content);

            return key2;
        }

        /// <summary>
        /// Cryptage clé privée/clé publique nécessaire à SEE : la clé est en Hexacode. On crypte avec la clé public
        /// </summary>
        /// <param name="aData">Données en Bytes. Il faut impérativement que les données aient été transformées en hexacode</param>
        /// <param name="aKey">Clé publique nécessaire à l'opération</param>
        /// <returns>buffer crypté</returns>
        public byte[] EncryptWithPublicKey(byte[] aData, string aKey)
        {
            try
            {
                AsymmetricKeyParameter key0 = PublicKeyFactory.CreateKey(Convert.FromBase64String(aKey));

                byte[] aDatabuffer = aData;

                // RsaEngine applies no padding scheme, so the receiving side must use raw RSA as
                // well.
                RsaEngine engine = new RsaEngine();
                //true pour cryptage, false pour décryptage
                engine.Init(true, key0);
                int inputBlockSize = engine.GetInputBlockSize();

                List<byte> ldata = new List<byte>();
                // The whole buffer goes through as a single block. Data longer than the input
                // block size makes ProcessBlock throw, and that error is wrapped below.
                ldata.AddRange(engine.ProcessBlock(aDatabuffer, 0, aDatabuffer.Length));

                return ldata.ToArray();
            }
            catch (Exception exception)
            {
                // The original error is kept as the inner exception.
                throw new Exception("EncryptWithPublicKey failed", exception);
            }
        }

        /// <summary>
        /// Cryptage clé privée/clé publique nécessaire à SEE : la clé est en Hexacode. On crypte avec la privée
        /// </summary>
        /// <param name="aData">Chaine de caractère. Il faut impérativement que les données aient été transformées en hexacode</param>
        /// <param name="akeyPair">Clé privée nécessaire à l'opération</param>
        /// <returns></returns>
        public byte[] EncryptWithPrivateKey(string aData, AsymmetricCipherKeyPair akeyPair)
        {
            // Encoding.Default depends on the machine's code page. Hex text is ASCII, so its bytes
            // stay the same everywhere.
            byte[] aDatabuffer = Encoding.Default.GetBytes(aData);

            RsaEngine rsaEngine = new RsaEngine();

            rsaEngine.Init(true, akeyPair.Private);
            int inputBlockSize = rsaEngine.GetInputBlockSize();
            List<byte> list = new List<byte>();
            int num = 0;
            for (int i = 0; i < aDatabuffer.Length; i += inputBlockSize)
            {
                // Example: a 2048-bit key gives 255-byte input blocks, so 300 bytes split into 255
                // and 45. Each block then produces a 256-byte output block.
                int length = Math.Min(inputBlockSize, aDatabuffer.Length - num++ * inputBlockSize);
                list.AddRange(rsaEngine.ProcessBlock(aDatabuffer, i, length));
            }
            return list.ToArray();
        }
    }
}
