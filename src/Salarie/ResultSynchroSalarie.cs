/*
 * Defines the XML result returned for each synchronised employee, and the sub-objects that
 * describe an employee's organization, address, phone, children and leave profile. Each sub-object
 * creates its own company instance in id along with the object, so id is not null right after
 * construction. The two-argument constructors fill only id.idCompany from aId and preset some
 * fixed fields. The parameterless constructors leave every field except id at its default.
 */
using System;
using System.Xml.Serialization;

namespace SeeConnector.Salarie
{
    #region XML RETOURNE

    /// <summary>
    /// -- REPONSE XML --
    /// Class de résultat XML à l'appel de création d'un salarié
    /// </summary>
    [XmlType("Resultat")]
    [XmlRoot("Resultat")]
    public class ResultSynchroSalarie : GenericResult
    {
        /// <summary>
        /// Identifiant Interne SEE de salarie créé
        /// Récupéré du json de reponse
        /// </summary>
        public String IdSEE;
        public String IdSalariePaie;
    }
    #endregion

    #region NORME SEE &21/02/2018

    #region classes d'envoi d'un salarié à SEE

    public class CompanyOrganizations
    {
        public SeeConnector.Company.company id
            = new Company.company();
        public String userCompanyOrganizationLabel;
        public String userCompanyOrganizationItemLabel;
        /// <summary>
        /// Sets id.idCompany from aId and the organization label, and leaves
        /// userCompanyOrganizationItemLabel null.
        /// </summary>
        public CompanyOrganizations(String aId, String aIdUser, String aLabel)
        {
            id.idCompany = aId;
            userCompanyOrganizationLabel = aLabel;
        }
        public CompanyOrganizations()
        { }
    }

    public class Address
    {
        public SeeConnector.Company.company id
            = new Company.company();
        public String addressType;
        public String addressCountry;
        public Boolean newone;
        public String addressDetail;
        public String addressCity;
        public String addressZipCode;
        /// <summary>
        /// Sets addressType to "perso". Country, detail, city and zip code stay null, and newone
        /// stays false, until the caller fills them.
        /// </summary>
        public Address(String aId, String aIdUser)
        {
            id.idCompany = aId;
            addressType = "perso";
        }
        public Address()
        { }
    }

    public class Telephone
    {
        public SeeConnector.Company.company id
            = new Company.company();
        public String phonesType;
        public String phonesPrefixCode;
        public String phonesNumber;
        public String phonesComment;
        /// <summary>
        /// Presets phonesPrefixCode to "33". Type, number and comment remain null.
        /// </summary>
        public Telephone(String aId, String aIdUser)
        {
            id.idCompany = aId;
            phonesPrefixCode = "33";
        }

        public Telephone()
        { }
    }

    public class Children
    {
        public SeeConnector.Company.company id
            = new Company.company();
        public Nullable<long> childrenBirthday;
        public String childrenFirstName;
        public String childrenGender;
        public String childrenLastName;
        /// <summary>
        /// Only id.idCompany is filled. The birthday, names and gender stay null until assigned.
        /// </summary>
        public Children(String aId, String aIdUser)
        {
            id.idCompany = aId;
        }

        public Children()
        { }
    }

    public class profilConge
    {
        public SeeConnector.Company.company id
            = new Company.company();
        public String leaveVacationProfileLabel;
        public String earnRateMode;
        public String leaveVacationProfileEndDate;
        public Nullable<long> leaveVacationProfileStartDate;
        /// <summary>
        /// Sets earnRateMode to "real" and writes the end date as null. The label and start date
        /// are also left null.
        /// </summary>
        public profilConge(String aId, String aIdUser)
        {
            id.idCompany = aId;
            earnRateMode = "real";
            leaveVacationProfileEndDate = null;
        }
        /// <summary>
        ///  Supraclasse héritée pour construction de la classe
        /// </summary>
        public profilConge()
        { }
    }

    #endregion


    #endregion
}
