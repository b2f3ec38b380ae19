/*
 * Data shapes for employee-file changes. InputDossierSalarie is an XML input with a date range, a
 * company name and repeated Salarie elements. There are two reply types with link, message and
 * totalCount: one whose message is a jagged array of change records, and one whose message is a
 * string array. Two list types serialize results under a Resultats root, with each item written as
 * a Resultat element.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Serialization;


namespace SeeConnector.DossiersSalaries
{
    [XmlRoot("DossierSalarie")]
    public class InputDossierSalarie
    {
        public string DateDebut;
        public string DateFin;
        public string RaisonSociale;
        /// <summary>
        /// XmlElement makes each array item a Salarie element placed directly under the root, with
        /// no wrapper element.
        /// </summary>
        [XmlElement("Salarie")]
        public string[] Salarie;
    }

    [XmlRootAttribute("Resultats",Namespace ="",IsNullable =false)]
    public class ResultatDisplayDossierSalarie :List<ResultDisplayDossierSalarie>
    {
    }

    [XmlRoot("Resultat")]
    [XmlType(TypeName = "Resultat")]
    public class ResultDisplayDossierSalarie : GenericResult
    {
        public string IdSEE;
        public string Description;
        public string OldValue;
        public string NewValue;
        public string Salarie;
    }


    [XmlRootAttribute("Resultats", Namespace = "", IsNullable = false)]
    public class ResultatsDossierSalarie : List<ResultDossierSalarie>
    {
    }

    [XmlRoot("Resultat")]
    [XmlType(TypeName = "Resultat")]
    public class ResultDossierSalarie : GenericResult
    {
        public string CheminFichier;
    }

    public class ResponseDisplayDossierSalarie : GenericResponse
    {
        public string link { get; set; }
        /// <summary>
        /// Outer array of groups, each holding an array of change records.
        /// </summary>
        public MessageDisplayDossierSalarie[][] message { get; set; }

        public int totalCount { get; set; }
    }


    public class MessageDisplayDossierSalarie
    {
        public string idUser { get; set; }
        public string newValueToDescr { get; set; }
        public string oldValueToDescr { get; set; }
        public string ownerName { get; set; }
        public string tagLabel { get; set; }

    }
    public class ResponseFichierDossierSalarie:GenericResponse

    {
        public string link { get; set; }
        public string[] message { get; set; }
        public int totalCount { get; set; }
    }

    public class DossierSalarie
    {
    }
}
