using System;
using System.Xml.Serialization;
using SeeConnector.Company;

namespace SeeConnector.CompanyDelete
{
    /// <summary>
    /// Suppression d'une Société
    /// </summary>

    internal class companyDelete : ApiCallWithAuthentification
    {
        #region Overload appelant les méthodes abstraites
        protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Get;


        protected override string Method { get; set; }

        protected override Type InputType { get; } = typeof(InputDeleteCompany);

        protected override Type ResponseType { get; set; }

        protected override Type ResultType { get; set; }

        public string GetUrl()
        {
            // Url appelée en GET
            return "";

        }



        /// <summary>
        /// Retourne le résultat d'un appel GET
        /// Comme on appelle les GET que un par un
        /// c'est le résultat qui importe
        /// </summary>
        /// <param name="OneResponse">Résultat du appel d'API</param>
        /// <returns></returns>
        protected override object GetOneObjectResult(object OneResponse)
        {
            try
            {
                // This call always yields a null result.
                return null;
            }
            finally
            {
                FormProgress.CloseProgress();
            }
        }

        /// <summary>
        /// Traitement du résultat de l'ensemble des appels
        /// au API
        /// Comme on a qu'un seul résultat, on retourne celui-ci
        /// </summary>
        /// <param name="objectResult"></param>
        /// <returns></returns>
        protected override object ProcessObjectResult(object objectResult, object OneResponse)
        {
            // On fait rien
            return objectResult;
        }

        #endregion

        protected override object GetBody()
        {

            return null;
        }

        #region Constructors and Public Methods
        /// <summary>
        /// Constructor avec les informations de la société
        /// </summary>
        /// <param name="aCompany"></param>
        public companyDelete(String aCompany)
          : base(aCompany)
        { }

        /// <summary>
        /// The deletion is handled locally through CompanyManager, using the company GUID and its
        /// portal account. No request is prepared by this method.
        /// </summary>
        public void DeleteCompany()
        {
            CompanyManager.DeleteCompanyConfiguration(MyAuthentification.companyConfig.GUID, MyAuthentification.companyConfig.CompteSEE);
        }
        #endregion
    }
}
