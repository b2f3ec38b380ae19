using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace SeeConnector.Company
{
    /// <summary>
    /// Société liée au portail, enregistrée chiffrée par CompanyManager : ses identifiants portail
    /// et ses clés.
    /// </summary>
    [XmlType("Company")]
    public class CompanyConfiguration
    {
        public string GUID;
        public string CodeInterne;
        public string RaisonSociale;
        public string CompteSEE;
        public string CleSEE;
        public string IdSocieteSEE;
        public string PublicKeySage;
        public string PrivateKeySage;
    }

    [XmlRoot("Companies")]
    public class CompaniesConfiguration : List<CompanyConfiguration>
    {
    }

    /// <summary>
    /// Société envoyée par le logiciel de paie pour la création.
    /// </summary>
    [XmlRoot("Societe")]
    public class InputFormCreateCompany
    {
        public string RaisonSociale;
        public string Email;
        public string NbEmploye;
        public string Guid;
    }

    /// <summary>
    /// -- ENVOI JSON -- de companyUtil/noSession/cny
    /// </summary>
    public class BodyCreateCompany
    {
        public string srcIdCompany;
        public string publicKey;
        public string companyName;
        public string referentGender;
        public string referentFirstName;
        public string referentLastName;
        public string referentEmailAddress;
        public string phone;
        public int numberOfEmployee;
        public string internalCode;
        public string locale;
        public string companyType;
        public bool isMerged;
        public string destIdCompany;
        public string companyBillingIdCompany;
    }

    /// <summary>
    /// La création telle que la remplit la fenêtre, avec le GUID de la société de paie, qui n'est
    /// pas envoyé.
    /// </summary>
    public class InputCreateCompany : BodyCreateCompany
    {
        [ScriptIgnore]
        public string internalGUID;
    }

    public class RetourMessage
    {
        public string apiUserEmail { get; set; }
        public string publicKeyAlsazo { get; set; }
        public string idCnyCreated { get; set; }
    }

    /// <summary>
    /// -- REPONSE JSON -- de companyUtil/noSession/cny
    /// </summary>
    public class ResponseCreateCompany : GenericResponse
    {
        public string link { get; set; }
        public RetourMessage[] message { get; set; }
    }

    /// <summary>
    /// -- REPONSE XML -- : le compte portail haché.
    /// </summary>
    [XmlRoot("Resultat")]
    public class ResultCreateCompany : GenericResult
    {
        public string CompteSEE;
    }
}
