/*
 * Holds SEE error entries as key/value string pairs that XmlSerializer maps to an Errors root of
 * Error elements.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows;
using System.Xml.Serialization;

namespace SeeConnector
{
    #region SEEErrors
    [XmlRoot("Errors")]
    public class SEEErrors : List<SEEError<string,string>>
    {
        /// <summary>
        /// Wraps the two strings in a new entry, key first.
        /// </summary>
        internal void Add(string v1, string v2)
        {
            this.Add(new SEEError<string,string>(v1,v2));
        }

        /// <summary>
        /// Returns the first entry whose key equals code, or null when none matches.
        /// </summary>
        public SEEError<string, string> GetErrorByCode(string code)
        {
            return this.Find(x => x.key.Equals(code));
        }
    }

    [XmlType("Error")]
    [XmlRoot("Error")]
    public class SEEError<k, v>
    {
        public string key { get; set; }
        public string value { get; set; }

        public SEEError()
        {
        }
        public SEEError(string key, string value)
        {
            this.key = key;
            this.value = value;
        }
    }
    #endregion
}
