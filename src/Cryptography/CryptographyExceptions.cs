/*
 * Declares two serializable exception types that add nothing to System.Exception beyond passing a
 * message to its constructor.
 */
using System;

namespace SeeConnector.Cryptography
{
    [Serializable()]
    public class DecryptExcpetion : System.Exception
    {
        public DecryptExcpetion(string message) : base(message) { }
    }

    [Serializable()]
    public class CryptExcpetion : System.Exception
    {
        public CryptExcpetion(string message) : base(message) { }
    }

}
