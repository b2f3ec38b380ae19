/*
 * Data shapes for the employee-file filter lookup: an XML input holding the company name and a
 * reply whose message is a jagged array of filters, each a label with items of detail text and id.
 */
using System.Xml.Serialization;


namespace SeeConnector.FiltreDossierSalarie
{
    [XmlRoot("FiltreDossierSalarie")]
    public class InputFiltreDossierSalarie
    {
        public string RaisonSociale;
    }

    public class ResponseFiltreDossierSalarie : GenericResponse
    {
        public string link { get; set; }
        public MessageFiltreDossierSalarie[][] message { get; set; }

        public int totalCount { get; set; }
    }

    public class MessageFiltreDossierSalarie
    {
        public ContentFiltreDossierSalarie[] filterItems { get; set; }
        public string filterLabel { get; set; }
    }

    public class ContentFiltreDossierSalarie
    {
        public string detail { get; set; }
        public string id { get; set; }
    }

    public class FiltreDossierSalarie
    {
    }
}
