/*
 * Data shapes for events. There is an XML input with a date range and company name, and a reply
 * whose message is a jagged array of events, each with an id, a short detail and a user detail. A
 * second reply has a string-array message, and list types serialize results under a Resultats root
 * with each item as a Resultat element.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Serialization;


namespace SeeConnector.Evenements
{
    [XmlRoot("Evenement",Namespace ="",IsNullable =false)]
    public class InputEvenement
    {
        public string DateDebut;
        public string DateFin;
        public string RaisonSociale;
    }

    public class ResponseDisplayEvenement : GenericResponse
    {
        public string link { get; set; }
        /// <summary>
        /// Outer array of groups, each an array of events.
        /// </summary>
        public MessageEvenement[][] message { get; set; }

        public int totalCount { get; set; }
    }

    public class MessageEvenement
    {
        /// <summary>
        /// Nested object carrying only the user id.
        /// </summary>
        public IdEvenement id { get; set; }
        public string shortDetail { get; set; }
        public string userDetail { get; set; }
    }


    [XmlRootAttribute("Resultats", Namespace = "", IsNullable = false)]
    public class ResultatsDisplayEvenement : List<ResultDisplayEvenement>
    {
    }

    [XmlRoot("Resultat")]
    [XmlType(TypeName = "Resultat")]
    public class ResultDisplayEvenement : GenericResult
    {
        public string IdSEE;
        public string Description;
        public string Salarie;
    }

    [XmlRootAttribute("Resultats", Namespace = "", IsNullable = false)]
    public class ResultatsMarquageEvenement : List<ResultMarquageEvenement>
    {
    }

    [XmlRoot("Resultat")]
    [XmlType(TypeName = "Resultat")]
    public class ResultMarquageEvenement: GenericResult
    {
        public string CheminFichier;
    }

    public class IdEvenement
    {
        public string idUser { get; set; }
    }

    /// <summary>
    /// No totalCount, unlike ResponseDisplayEvenement.
    /// </summary>
    public class ResponseMarquageEvenement:GenericResponse
    {
        public string link { get; set; }
        public string[] message { get; set; }
    }

    public class Evenement
    {
    }
}
