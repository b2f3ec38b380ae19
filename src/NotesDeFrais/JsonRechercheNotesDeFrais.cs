/*
 * Data shapes for expense reports. There is an XML input with a date range and company name, and
 * replies whose message is either a jagged array of reports or a string array; each report has a
 * user id, a seller and a total. List types serialize results under a Resultats root, with each
 * item written as a Resultat element.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace SeeConnector.NotesDeFrais
{
    [XmlRootAttribute("NotesDeFrais", Namespace = "", IsNullable = false)]
    public class InputNotesDeFrais
    {
        public string DateDebut;
        public string DateFin;
        public string RaisonSociale;
    }

    public class ResponseDisplayNotesDeFrais : GenericResponse
    {
        public string link { get; set; }
        public MessageNotesDeFrais[][] message { get; set; }
        public int totalCount { get; set; }
    }

    public class MessageNotesDeFrais
    {
        public string idUser { get; set; }
        public string seller { get; set; }
        /// <summary>
        /// Total arrives as a float here, while ResultDisplayNotesDeFrais stores it as text.
        /// </summary>
        public float total { get; set; }
    }

    [XmlRootAttribute("Resultats", Namespace = "", IsNullable = false)]
    public class ResultatsDisplayNotesDeFrais : List<ResultDisplayNotesDeFrais>
    {
    }

    [XmlRoot("Resultat")]
    [XmlType(TypeName = "Resultat")]
    public class ResultDisplayNotesDeFrais : GenericResult
    {
        public string IdSEE;
        public string Vendeur;
        public string Total;
    }

    [XmlRootAttribute("Resultats", Namespace = "", IsNullable = false)]
    public class ResultatsMarquageNotesDeFraise : List<ResultMarquageNotesDeFrais>
    {
    }

    /// <summary>
    /// Attributes name both the type and root Resultat, so items serialize as Resultat elements
    /// inside ResultatsMarquageNotesDeFraise.
    /// </summary>
    [XmlType(TypeName = "Resultat")]
    [XmlRoot("Resultat")]
    public class ResultMarquageNotesDeFrais : GenericResult
    {
        public string CheminFichier;
    }

    /// <summary>
    /// Same fields as ResponseDisplayNotesDeFrais.
    /// </summary>
    public class ResponseNotesDeFrais : GenericResponse
    {
        public string link { get; set; }
        public MessageNotesDeFrais[][] message { get; set; }
        public int totalCount { get; set; }
    }
    /// <summary>
    /// No totalCount; message is a plain string array.
    /// </summary>
    public class ResponseMarquageNotesDeFrais : GenericResponse
    {
        public string link { get; set; }
        public string[] message { get; set; }
    }
}
