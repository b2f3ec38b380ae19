using System;
using System.Xml.Serialization;
using System.Linq;
using System.Xml.Linq;

namespace SeeConnector.Evenements
{
    /// <summary>
    /// Récupère les événements de paie d'une société sur une période
    /// (prévisualisation ou export du fichier avec marquage)
    /// </summary>
    internal class RecuperationEvenement : ApiCallWithAuthentification
    {
        /// <summary>
        /// Set to false by PreviewEvenement and to true by MarqueEtRecuperationFichier. It selects
        /// both the URL and the extra closing parameters, so it must be set before GetUrl and
        /// GenereFiltre are called.
        /// </summary>
        private bool marquageEvenement;

        /// <summary>
        /// Url appelée en GET
        /// </summary>
        /// <returns></returns>
        public string GetUrl()
        {
            if (marquageEvenement)
                return "payroll/export";
            else
                return "payroll/export/preview";
        }

        /// <summary>
        /// Looks up the organization id with a separate authenticated request, filtered on the
        /// company name of the input. Each filter generation therefore sends one extra request
        /// before the main call.
        /// </summary>
        public string GetIdPrh(string aidSocieteSEE)
        {
            String lstrIdPrh = "";
            XElement lxFiltreSociete = new XElement("FiltreSociete",
                new XElement("RaisonSociale", ((InputEvenement)this.inputData).RaisonSociale)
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
        /// <param name="MyInputFilterEvenement"></param>
        /// <returns></returns>
        public string GenereFiltre(InputEvenement MyInputFilterEvenement, string aidSocieteSEE)
        {
            String lstrFiltreEvenement;

            // JSON built by concatenation, with every value wrapped in an array and the
            // organization id nested twice, e.g.
            // {"idCompany":["42"],"idCompanyOrganization":[["7"]],"fromDate":["d1"],"toDate":["d2"]}.
            // The dates are inserted exactly as given in the input.
            lstrFiltreEvenement = "{\"idCompany\":[\"" + aidSocieteSEE + "\"],\"idCompanyOrganization\":[[\"" + GetIdPrh(aidSocieteSEE) + "\"]],\"fromDate\":[\"" + MyInputFilterEvenement.DateDebut + "\"],\"toDate\":[\"" + MyInputFilterEvenement.DateFin + "\"]}";

            // In export mode these parameters are appended after the closing brace. They follow
            // filters= in the URL as separate query parameters.
            if (marquageEvenement)
                lstrFiltreEvenement += "&closePayroll=true&preview=false";

            return lstrFiltreEvenement;
        }


        #region Overload appelant les méthodes abstraites


        protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Get;

        protected override string Method { get; set; }

        protected override Type InputType { get; } = typeof(InputEvenement);

        protected override Type ResponseType { get; set; }

        protected override Type ResultType { get; set; }

        /// <summary>
        /// GetBody runs before the request, so the progress form is opened here and closed in
        /// GetOneObjectResult. A GET sends no body, so null is returned.
        /// </summary>
        protected override object GetBody()
        {
            // Affichage de la form progress
            FormProgress = new ProgressBarForm();
            FormProgress.OpenProgress();
            InitProgress("Lecture des filtres sur les évènements", "Lecture des filtres sur les évènements", 0, 100);

            UpdateProgress("Lecture des filtres sur les évènements", "Lecture des filtres sur les évènements", 50);
            return null;
        }

        /// <summary>
        /// Returns the result of the export call (path of the file)
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private object GetFileResult(object response)
        {

            // The export response carries the path of the produced file in message[0]. An empty
            // message array throws here.
            var lresponseMarquageEvenement = (ResponseMarquageEvenement)response;

            ResultMarquageEvenement lresultMarquageEvenement = new ResultMarquageEvenement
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

            var lResultAll = new ResultatsDisplayEvenement();
            var lresponseDisplayEvenement = (ResponseDisplayEvenement)response;
            // The preview response holds the employee entries in message[0]. Each entry gives one
            // result line, and every line copies the same return code.
            // The pages of message are joined into message[0] first.
            lresponseDisplayEvenement.message = new[] { lresponseDisplayEvenement.message.SelectMany(p => p).ToArray() };
            for (int i = 0; i < lresponseDisplayEvenement.message[0].Length; i++)
            {
                // Pour chaque Salarie
                ResultDisplayEvenement lresultDisplayEvenement = new ResultDisplayEvenement
                {
                    CodeRetour = lresponseDisplayEvenement.Code,
                    Salarie = lresponseDisplayEvenement.message[0][i].userDetail,
                    Description = lresponseDisplayEvenement.message[0][i].shortDetail,
                    IdSEE = lresponseDisplayEvenement.message[0][i].id.idUser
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
            // The finally block closes the progress form whichever branch returns, and also when a
            // cast throws.
            try
            {
                if (ResultType == typeof(ResultatsDisplayEvenement))
                    return GetPreviewResult(OneResponse);

                if (ResultType == typeof(ResultMarquageEvenement))
                    return GetFileResult(OneResponse);

                // Returned when neither PreviewEvenement nor MarqueEtRecuperationFichier set
                // ResultType.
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
        /// <param name="aFiltreEvenement"></param>
        public RecuperationEvenement(String aFiltreEvenement)
          : base(aFiltreEvenement)
        { }


        /// <summary>
        /// Retrieves the Evenement with limited data like
        /// identifiers information and Date
        /// </summary>
        public void PreviewEvenement()
        {
            TraitementDivers LTraitementDivers = new TraitementDivers();
            // Must precede GenereFiltre so the filter carries no closing parameters.
            marquageEvenement = false;

            string lstrFiltreEvenement = this.GenereFiltre((InputEvenement)this.inputData,MyAuthentification.companyConfig.IdSocieteSEE );

            Method = GetUrl() + "?filters=" + lstrFiltreEvenement;
            // Log du SEE
            LogFactory.Debug("DownloadFile => Call PreviewEvenement() --> URL : " + Method, null);

            // Initialisation des types de Response et de Résult
            ResponseType = typeof(ResponseDisplayEvenement);
            // GetOneObjectResult relies on this type to choose the preview mapping.
            ResultType = typeof(ResultatsDisplayEvenement);
        }
        public void MarqueEtRecuperationFichier()
        {
            TraitementDivers LTraitementDivers = new TraitementDivers();
            // Must precede GenereFiltre and GetUrl, so that both the export URL and
            // closePayroll=true&preview=false are used.
            marquageEvenement = true;
            string lstrFiltreEvenement = this.GenereFiltre((InputEvenement)this.inputData, MyAuthentification.companyConfig.IdSocieteSEE);
            Method = GetUrl() + "?filters=" + lstrFiltreEvenement;
            // Log du SEE
            LogFactory.Debug("DownloadFile => Call PreviewEvenement() --> URL : " + Method, null);

            // Initialisation des types de Response et de Résult
            ResponseType = typeof(ResponseMarquageEvenement);
            // GetOneObjectResult relies on this type to choose the file path mapping.
            ResultType = typeof(ResultMarquageEvenement);
        }
        #endregion
    }
}
