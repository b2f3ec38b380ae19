using System;
using System.Xml.Serialization;
using System.Linq;
using System.Xml.Linq;

namespace SeeConnector.NotesDeFrais
{
    /// <summary>
    /// Récupère les notes de frais d'une société sur une période
    /// (prévisualisation ou export du fichier avec marquage)
    /// </summary>
    internal class RecuperationNotesDeFrais : ApiCallWithAuthentification
    {
        /// <summary>
        /// Set to false for preview and to true for export. It chooses the URL and whether closing
        /// parameters are appended, so it must be assigned before either is computed.
        /// </summary>
        private bool marquageEvenement;

        /// <summary>
        /// Url appelée en GET
        /// </summary>
        /// <returns></returns>
        public string GetUrl()
        {
            if (marquageEvenement)
                return "expenses/export";
            else
                return "expenses/export/preview";

        }

        /// <summary>
        /// Resolves the organization id through a separate authenticated request, filtered on the
        /// company name taken from the input.
        /// </summary>
        public string GetIdPrh(string aidSocieteSEE)
        {
            String lstrIdPrh = "";
            XElement lxFiltreSociete = new XElement("FiltreSociete",
                new XElement("RaisonSociale", ((InputNotesDeFrais)this.inputData).RaisonSociale)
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
        /// <param name="MyInputNotesDeFrais"></param>
        /// <returns></returns>
        public string GenereFiltre(InputNotesDeFrais MyInputNotesDeFrais, string aidSocieteSEE)
        {
            String lstrFiltreEvenement;

            // Array-wrapped JSON filter, e.g.
            // {"idCompany":["42"],"idCompanyOrganization":[["7"]],"fromDate":["d1"],"toDate":["d2"]}.
            // The dates are used as given.
            lstrFiltreEvenement = "{\"idCompany\":[\"" + aidSocieteSEE + "\"],\"idCompanyOrganization\":[[\"" + GetIdPrh(aidSocieteSEE) + "\"]],\"fromDate\":[\"" + MyInputNotesDeFrais.DateDebut + "\"],\"toDate\":[\"" + MyInputNotesDeFrais.DateFin + "\"]}";

            // In export mode the closing parameters are appended after the JSON as extra query
            // parameters.
            if (marquageEvenement)
                lstrFiltreEvenement += "&closePayroll=true&preview=false";

            return lstrFiltreEvenement;
        }


        #region Overload appelant les méthodes abstraites


        protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Get;

        protected override string Method { get; set; }

        protected override Type InputType { get; } = typeof(InputNotesDeFrais);

        protected override Type ResponseType { get; set; }

        protected override Type ResultType { get; set; }

        /// <summary>
        /// Opens the progress form before the GET. GetOneObjectResult closes it. No body is sent.
        /// </summary>
        protected override object GetBody()
        {
            // Affichage de la form progress
            FormProgress = new ProgressBarForm();
            FormProgress.OpenProgress();
            InitProgress("Lecture des filtres sur les notes de frais", "Lecture des filtres sur les  notes de frais", 0, 100);

            UpdateProgress("Lecture des filtres sur les notes de frais", "Lecture des filtres sur les  notes de frais", 50);
            return null;
        }

        /// <summary>
        /// Returns the result of the export call (path of the file)
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private object GetFileResult(object response)
        {

            // message[0] is the exported file path. An empty message array throws.
            var lresponseMarquageEvenement = (ResponseMarquageNotesDeFrais)response;

            ResultMarquageNotesDeFrais lresultMarquageEvenement = new ResultMarquageNotesDeFrais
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

            var lResultAll = new ResultatsDisplayNotesDeFrais();
            var lresponseDisplayEvenement = (ResponseDisplayNotesDeFrais)response;
            // One line per expense entry in message[0]. The total is turned into text with
            // ToString, which uses the formatting of the current culture.
            // The pages of message are joined into message[0] first.
            lresponseDisplayEvenement.message = new[] { lresponseDisplayEvenement.message.SelectMany(p => p).ToArray() };
            for (int i = 0; i < lresponseDisplayEvenement.message[0].Length; i++)
            {
                // Pour chaque Salarie
                ResultDisplayNotesDeFrais lresultDisplayEvenement = new ResultDisplayNotesDeFrais
                {
                    CodeRetour = lresponseDisplayEvenement.Code,
                    Vendeur = lresponseDisplayEvenement.message[0][i].seller,
                    IdSEE = lresponseDisplayEvenement.message[0][i].idUser,
                    Total = lresponseDisplayEvenement.message[0][i].total.ToString()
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
            // The finally block always closes the progress form, including on exceptions.
            try
            {
                if (ResultType == typeof(ResultatsDisplayNotesDeFrais))
                    return GetPreviewResult(OneResponse);

                if (ResultType == typeof(ResultMarquageNotesDeFrais))
                    return GetFileResult(OneResponse);

                // Returned when ResultType was not set by a Preview or export method.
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
        /// <param name="aFiltreNotesDeFrais"></param>
        public RecuperationNotesDeFrais(String aFiltreNotesDeFrais)
          : base(aFiltreNotesDeFrais)
        { }


        /// <summary>
        /// Retrieves the expense reports with limited data like
        /// identifiers information and amount
        /// </summary>
        public void PreviewNotesDeFrais()
        {
            TraitementDivers LTraitementDivers = new TraitementDivers();
            // Must precede GenereFiltre so the preview filter carries no closing parameters.
            marquageEvenement = false;

            string lstrFiltreEvenement = this.GenereFiltre((InputNotesDeFrais)this.inputData, MyAuthentification.companyConfig.IdSocieteSEE);

            Method = GetUrl() + "?filters=" + lstrFiltreEvenement;
            // Log du SEE
            LogFactory.Debug("DownloadFile => Call PreviewNotesDeFrais() --> URL : " + Method, null);

            // Initialisation des types de Response et de Résult
            ResponseType = typeof(ResponseDisplayNotesDeFrais);
            // This type selects GetPreviewResult in GetOneObjectResult.
            ResultType = typeof(ResultatsDisplayNotesDeFrais);
        }
        public void MarqueEtRecuperationFichier()
        {
            TraitementDivers LTraitementDivers = new TraitementDivers();
            // Must precede GenereFiltre and GetUrl to select the export URL and its closing
            // parameters.
            marquageEvenement = true;

            string lstrFiltreEvenement = this.GenereFiltre((InputNotesDeFrais)this.inputData, MyAuthentification.companyConfig.IdSocieteSEE);

            Method = GetUrl() + "?filters=" + lstrFiltreEvenement;
            // Log du SEE
            LogFactory.Debug("DownloadFile => Call PreviewNotesDeFrais() --> URL : " + Method, null);

            // Initialisation des types de Response et de Résult
            ResponseType = typeof(ResponseMarquageNotesDeFrais);
            // This type selects GetFileResult in GetOneObjectResult.
            ResultType = typeof(ResultMarquageNotesDeFrais);
        }
        #endregion
    }
}
