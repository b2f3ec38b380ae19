using System;
using System.Xml.Serialization;
using System.Linq;
using System.Xml.Linq;

namespace SeeConnector.ElementVariablePaie
{
    /// <summary>
    /// Récupère les éléments variables de paie d'une société sur une période
    /// (prévisualisation ou export du fichier avec marquage)
    /// </summary>
    internal class RecuperationElementsVariablesPaie : ApiCallWithAuthentification
    {
        /// <summary>
        /// Set to false for preview and to true for export. GetUrl and GenereFiltre both read it,
        /// so it must be assigned before they run.
        /// </summary>
        private bool marquageEvenement;

        /// <summary>
        /// Url appelée en GET
        /// </summary>
        /// <returns></returns>
        public string GetUrl()
        {
            if (marquageEvenement)
                return "userdataevent/export";
            else
                return "userdataevent/export/preview";

        }

        /// <summary>
        /// Resolves the organization id through an extra authenticated request, filtered on the
        /// company name taken from the input.
        /// </summary>
        public string GetIdPrh(string aidSocieteSEE)
        {
            String lstrIdPrh = "";
            XElement lxFiltreSociete = new XElement("FiltreSociete",
                new XElement("RaisonSociale", ((InputElementVariablePaie)this.inputData).RaisonSociale)
               );
            using (FiltreSociete.RecuperationFiltreSociete lrecupererFiltreRaisonSociale = new FiltreSociete.RecuperationFiltreSociete(lxFiltreSociete.ToString()))
            {
                lrecupererFiltreRaisonSociale.RecupereFiltreSociete();
                lrecupererFiltreRaisonSociale.SendRequest();
                string lstrResultFiltreSociete = lrecupererFiltreRaisonSociale.Result();

                var lFiltreSociete = TransformInputStringToObject<FiltreSociete.ResultFiltreSociete>(lstrResultFiltreSociete);
                lstrIdPrh = lFiltreSociete.IdPrh;
            }

            return lstrIdPrh;
        }

        /// <summary>
        /// Generate the string of filter 
        /// </summary>
        /// <param name="MyInputFilterVariablePaie"></param>
        /// <returns></returns>
        public string GenereFiltre(InputElementVariablePaie MyInputFilterVariablePaie, string aidSocieteSEE)
        {
            String lstrFiltreEvenement;

            // Same array-wrapped JSON as the other exports, e.g.
            // {"idCompany":["42"],"idCompanyOrganization":[["7"]],"fromDate":["d1"],"toDate":["d2"]}.
            // The dates are passed through unchanged.
            lstrFiltreEvenement = "{\"idCompany\":[\"" + aidSocieteSEE + "\"],\"idCompanyOrganization\":[[\"" + GetIdPrh(aidSocieteSEE) + "\"]],\"fromDate\":[\"" + MyInputFilterVariablePaie.DateDebut + "\"],\"toDate\":[\"" + MyInputFilterVariablePaie.DateFin + "\"]}";

            // In export mode the closing parameters come after the JSON, which makes them separate
            // query parameters.
            if (marquageEvenement)
                lstrFiltreEvenement += "&closePayroll=true&preview=false";


            return lstrFiltreEvenement;
        }


        #region Overload appelant les méthodes abstraites


        protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Get;

        protected override string Method { get; set; }

        protected override Type InputType { get; } = typeof(InputElementVariablePaie);

        protected override Type ResponseType { get; set; }

        protected override Type ResultType { get; set; }

        /// <summary>
        /// Opens the progress form before the GET. The form is closed in the finally block of
        /// GetOneObjectResult. No body is sent.
        /// </summary>
        protected override object GetBody()
        {
            // Affichage de la form progress
            FormProgress = new ProgressBarForm();
            FormProgress.OpenProgress();
            InitProgress("Lecture des filtres sur les éléments variable de paie", "Lecture des filtres sur les  éléments variable de paie", 0, 100);

            UpdateProgress("Lecture des filtres sur les  éléments variable de paie", "Lecture des filtres sur les  éléments variable de paie", 50);
            return null;
        }

        /// <summary>
        /// Returns the result of the export call (path of the file)
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private object GetFileResult(object response)
        {

            // message[0] is the path of the exported file. An empty message array throws.
            var lresponseMarquageEvenement = (ResponseMarquageElementVariablePaie)response;

            ResultMarquageElementVariablePaie lresultMarquageEvenement = new ResultMarquageElementVariablePaie
            {
                CodeRetour = lresponseMarquageEvenement.Code,
                CheminFichier = lresponseMarquageEvenement.message[0]
            };

            return lresultMarquageEvenement;
        }

        /// <summary>
        /// Returns the result of the preview call
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private object GetPreviewResult(object response)
        {

            var lResultAll = new ResultatsDisplayElementVariablePaie();
            var lresponseDisplayEvenement = (ResponseDisplayElementVariablePaie)response;
            // Preview entries sit in message[0]. The employee name is the first name and last name
            // joined by a space, and the description is "label : value", e.g. "Prime : 150".
            // The pages of message are joined into message[0] first.
            lresponseDisplayEvenement.message = new[] { lresponseDisplayEvenement.message.SelectMany(p => p).ToArray() };
            for (int i = 0; i < lresponseDisplayEvenement.message[0].Length; i++)
            {
                // Pour chaque Salarie
                ResultDisplayElementVariablePaie lresultDisplayEvenement = new ResultDisplayElementVariablePaie
                {
                    CodeRetour = lresponseDisplayEvenement.Code,
                    Salarie = lresponseDisplayEvenement.message[0][i].user.userFirstName + " " + lresponseDisplayEvenement.message[0][i].user.userLastName,
                    Description = lresponseDisplayEvenement.message[0][i].dataLabel + " : " + lresponseDisplayEvenement.message[0][i].value,
                    IdSEE = lresponseDisplayEvenement.message[0][i].user.idUser
                };

                lResultAll.Add(lresultDisplayEvenement);
            }


            return lResultAll;
        }

        /// <summary>
        /// Gets the result from the call of the API
        /// </summary>
        /// <param name="OneResponse">The result from the call of the API</param>
        /// <returns></returns>
        protected override object GetOneObjectResult(object OneResponse)
        {
            // The finally block closes the progress form even when a mapping or cast throws.
            try
            {
                if (ResultType == typeof(ResultatsDisplayElementVariablePaie))
                    return GetPreviewResult(OneResponse);

                if (ResultType == typeof(ResultMarquageElementVariablePaie))
                    return GetFileResult(OneResponse);

                // Returned when no Preview or export method has set ResultType.
                return null;
            }
            finally
            {
                FormProgress.CloseProgress();
            }
        }

        /// <summary>
        /// We have all the result in one shot
        /// So we return the result
        /// </summary>
        /// <param name="objectResult"></param>
        /// <returns></returns>
        protected override object ProcessObjectResult(object objectResult, object OneResponse)
        {
            // On fait rien
            return objectResult;
        }

        #endregion

        #region Constructors and Public Methods
        /// <summary>
        /// Constructor with the information of ConnexionSEE
        /// </summary>
        /// <param name="aFiltreElementVariablePaie"></param>
        public RecuperationElementsVariablesPaie(String aFiltreElementVariablePaie)
          : base(aFiltreElementVariablePaie)
        { }


        /// <summary>
        /// Retrieves the variable pay items with limited data like
        /// identifiers information and Date
        /// </summary>
        public void PreviewElementsVariablesPaie()
        {
            TraitementDivers LTraitementDivers = new TraitementDivers();
            // Must precede GenereFiltre so the preview filter carries no closing parameters.
            marquageEvenement = false;

            string lstrFiltreEvenement = this.GenereFiltre((InputElementVariablePaie)this.inputData, MyAuthentification.companyConfig.IdSocieteSEE);

            Method = GetUrl() + "?filters=" + lstrFiltreEvenement;
            // Log du SEE
            LogFactory.Debug("DownloadFile => Call PreviewElementsVariablesPaie() --> URL : " + Method, null);

            // Initialisation des types de Response et de Résult
            ResponseType = typeof(ResponseDisplayElementVariablePaie);
            // This type drives the dispatch to GetPreviewResult.
            ResultType = typeof(ResultatsDisplayElementVariablePaie);
        }
        public void MarqueEtRecuperationFichier()
        {
            TraitementDivers LTraitementDivers = new TraitementDivers();
            // Must precede GenereFiltre and GetUrl to select the export URL and its closing
            // parameters.
            marquageEvenement = true;

            string lstrFiltreEvenement = this.GenereFiltre((InputElementVariablePaie)this.inputData, MyAuthentification.companyConfig.IdSocieteSEE);

            Method = GetUrl() + "?filters=" + lstrFiltreEvenement;
            // Log du SEE
            LogFactory.Debug("DownloadFile => Call PreviewElementsVariablesPaie() --> URL : " + Method, null);

            // Initialisation des types de Response et de Résult
            ResponseType = typeof(ResponseMarquageElementVariablePaie);
            // This type drives the dispatch to GetFileResult.
            ResultType = typeof(ResultMarquageElementVariablePaie);
        }
        #endregion
    }
}
