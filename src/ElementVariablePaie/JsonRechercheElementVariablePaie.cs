/*
 * Data shapes for variable payroll items. There is an XML input with a date range and company
 * name, and reply types whose message is either a jagged array of items or a string array; each
 * item has a label, a value and a nested User. List types serialize results under a Resultats
 * root, with each item written as a Resultat element. ResponseDisplayElementVariablePaie and
 * ResponseElementVariablePaie share the same shape.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Serialization;


namespace SeeConnector.ElementVariablePaie
{
    [XmlRoot("ElementVariablePaie", Namespace = "", IsNullable = false)]
    public class InputElementVariablePaie
    {
        public string DateDebut;
        public string DateFin;
        public string RaisonSociale;
    }

    public class ResponseDisplayElementVariablePaie : GenericResponse
    {
        public string link { get; set; }
        /// <summary>
        /// Outer array of groups, each an array of items.
        /// </summary>
        public MessageElementVariablePaie[][] message { get; set; }

        public int totalCount { get; set; }
    }

    public class MessageElementVariablePaie
    {
        public string dataLabel { get; set; }
        /// <summary>
        /// Nested object with the id, email, names and gender of the user the item belongs to.
        /// </summary>
        public User user { get; set; }
        public string value { get; set; }
    }

    [XmlRootAttribute("Resultats", Namespace = "", IsNullable = false)]
    public class ResultatsDisplayElementVariablePaie : List<ResultDisplayElementVariablePaie>
    {
    }

    [XmlRoot("Resultat")]
    [XmlType(TypeName = "Resultat")]
    public class ResultDisplayElementVariablePaie : GenericResult
    {
        public string IdSEE;
        public string Description;
        public string Salarie;
    }

    [XmlRootAttribute("Resultats", Namespace = "", IsNullable = false)]
    public class ResultatsMarquageElementVariablePaie : List<ResultMarquageElementVariablePaie>
    {
    }

    [XmlRoot("Resultat")]
    [XmlType(TypeName = "Resultat")]
    public class ResultMarquageElementVariablePaie : GenericResult
    {
        /// <summary>
        /// Single field on top of GenericResult, holding a file path as text.
        /// </summary>
        public string CheminFichier;
    }

    public class ResponseElementVariablePaie : GenericResponse
    {
        public string link { get; set; }
        public MessageElementVariablePaie[][] message { get; set; }
        public int totalCount { get; set; }
    }
    public class User
    {
        public string idUser { get; set; }
        public string userEmail { get; set; }
        public string userFirstName { get; set; }
        public string userGender { get; set; }
        public string userLastName { get; set; }
    }

    /// <summary>
    /// Unlike the other reply types here, has no totalCount.
    /// </summary>
    public class ResponseMarquageElementVariablePaie : GenericResponse
    {
        public string link { get; set; }
        public string[] message { get; set; }
    }
}
