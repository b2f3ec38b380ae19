using System.Xml.Serialization;

namespace SeeConnector.CompanyDelete
{
    /// <summary>
    /// No criteria are needed; the company of the session is removed.
    /// </summary>
    [XmlRootAttribute("DeleteCompany", Namespace = "", IsNullable = false)]
    public class InputDeleteCompany
    {
    }
}
