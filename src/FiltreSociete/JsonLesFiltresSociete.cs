/*
 * Data shapes for the company filter lookup: an XML input with the company name and a reply whose
 * message is a jagged array of labeled filters, each listing items with detail text and an id.
 */
using System.Xml.Serialization;


namespace SeeConnector.FiltreSociete
{
    [XmlRoot("FiltreSociete")]
    public class InputFiltreSociete
    {
        public string RaisonSociale;
    }

    public class ResponseFiltreSociete : GenericResponse
    {
        public string link { get; set; }
        public MessageFiltreSociete[][] message { get; set; }

        public int totalCount { get; set; }
    }

    public class MessageFiltreSociete
    {
        public ContentFiltreSociete[] filterItems { get; set; }
        public string filterLabel { get; set; }
    }

    public class ContentFiltreSociete
    {
        public string detail { get; set; }
        public string id { get; set; }
    }

    public class FiltreSociete
    {
    }
}
