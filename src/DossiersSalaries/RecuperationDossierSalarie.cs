using System;
using System.Xml.Serialization;
using System.Linq;
using System.Xml.Linq;

namespace SeeConnector.DossiersSalaries
{
    /// <summary>
    /// Récupère les modifications validées des dossiers salariés
    /// (prévisualisation ou export du fichier texte)
    /// </summary>
    internal class RecuperationDossierSalarie : ApiCallWithAuthentification
    {
        /// <summary>
        /// True selects the change listing, false selects the text-file export. This is the reverse
        /// sense of the flag used by the other exports.
        /// </summary>
        private bool Preview;

        /// <summary>
        /// Url appelée en GET
        /// </summary>
        /// <returns></returns>
        public string GetUrl()
        {
            if (Preview)
                return "datauserchanges";
            else
                return "datauserchanges/export/txt";
        }

        /// <summary>
        /// Resolves the organization id through a separate authenticated request, filtered on the
        /// company name taken from the input.
        /// </summary>
        public string GetIdPrh(string aidSocieteSEE)
        {
            String lstrIdPrh = "";
            XElement lxFiltreSociete = new XElement("FiltreDossierSalarie",
                new XElement("RaisonSociale", ((InputDossierSalarie)this.inputData).RaisonSociale)
                );
            using (FiltreDossierSalarie.RecuperationFiltreDossierSalarie lrecuperationFiltreDossierSalarie = new FiltreDossierSalarie.RecuperationFiltreDossierSalarie(lxFiltreSociete.ToString()))
            {
                lrecuperationFiltreDossierSalarie.RecupereFiltreDossierSalarie();
                lrecuperationFiltreDossierSalarie.SendRequest();
                string lstrResultFiltreDossierSalarie = lrecuperationFiltreDossierSalarie.Result();

                var lFiltreSociete = TransformInputStringToObject<FiltreDossierSalarie.ResultFiltreDossierSalarie>(lstrResultFiltreDossierSalarie);
                lstrIdPrh = lFiltreSociete.IdPrh;
            }

            return lstrIdPrh;
        }

        /// <summary>
        /// Generate the string of filter 
        /// </summary>
        /// <param name="MyInputDossierSalarie"></param>
        /// <returns></returns>
        public string GenereFiltre(InputDossierSalarie MyInputDossierSalarie, string aidSocieteSEE)
        {
            String lstrFiltreEvenement;

            // Keeps only validated changes flagged as payroll data. The closing brace is left off
            // on purpose, so that an idUser array can still be appended before it.
            lstrFiltreEvenement = "{\"idCompany\":[\"" + aidSocieteSEE + "\"],\"idCompanyOrganization\":[[\"" + GetIdPrh(aidSocieteSEE) + "\"]],\"fromDate\":[\"" + MyInputDossierSalarie.DateDebut + "\"],\"toDate\":[\"" + MyInputDossierSalarie.DateFin + "\"],\"status\":[\"VALIDATED\"],\"isPayrollData\":[\"true\"]";

            // The employee filter is added only when the first entry is non-empty. A null Salarie
            // array throws here.
            if ((MyInputDossierSalarie.Salarie.Length > 0) && (MyInputDossierSalarie.Salarie[0] != ""))
            {
                lstrFiltreEvenement += ",\"idUser\":[";

                for (int i = 0; i < MyInputDossierSalarie.Salarie.Length; i++)
                {
                    if (i != 0)
                        lstrFiltreEvenement += ",";
                    // Each user id is the company id, then "[]", then the employee code, e.g.
                    // "42[]1001".
                    lstrFiltreEvenement += "\"" + aidSocieteSEE + "[]" + MyInputDossierSalarie.Salarie[i] + "\"";
                }
                lstrFiltreEvenement += "]";
            }
            // Closes the JSON object left open above, in both the filtered and the unfiltered
            // case.
            lstrFiltreEvenement += "}";

            return lstrFiltreEvenement;
        }


        #region Overload appelant les méthodes abstraites


        protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Get;

        protected override string Method { get; set; }

        protected override Type InputType { get; } = typeof(InputDossierSalarie);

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
            InitProgress("Lecture des filtres sur les dossiers salariés", "Lecture des filtres sur les dossiers salariés", 0, 100);

            UpdateProgress("Lecture des filtres sur les dossiers salariés", "Lecture des filtres sur les dossiers salariés", 50);
            return null;
        }

        /// <summary>
        /// Returns the result of the export call (path of the file)
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private object GetFileResult(object response)
        {

            // message[0] is the path of the exported text file. An empty message array throws.
            var lresponseFichierDossierSalarie = (ResponseFichierDossierSalarie)response;

            ResultDossierSalarie lresultDossierSalarie = new ResultDossierSalarie
            {
                CodeRetour = lresponseFichierDossierSalarie.Code,
                CheminFichier = lresponseFichierDossierSalarie.message[0]
            };

            return lresultDossierSalarie;
        }

        /// <summary>
        /// Returns the result of the preview call
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private object GetPreviewResult(object response)
        {

            var lResultAll = new ResultatDisplayDossierSalarie();
            var lresponseDisplayDossierSalarie = (ResponseDisplayDossierSalarie)response;
            // One line per change in message[0], holding the old and new value descriptions of the
            // field.
            // The pages of message are joined into message[0] first.
            lresponseDisplayDossierSalarie.message = new[] { lresponseDisplayDossierSalarie.message.SelectMany(p => p).ToArray() };
            for (int i = 0; i < lresponseDisplayDossierSalarie.message[0].Length; i++)
            {
                // Pour chaque Salarie
                ResultDisplayDossierSalarie lresultDisplayDossierSalarie = new ResultDisplayDossierSalarie
                {
                    CodeRetour = lresponseDisplayDossierSalarie.Code,
                    Salarie = lresponseDisplayDossierSalarie.message[0][i].ownerName,
                    Description = lresponseDisplayDossierSalarie.message[0][i].tagLabel,
                    OldValue = lresponseDisplayDossierSalarie.message[0][i].oldValueToDescr,
                    NewValue = lresponseDisplayDossierSalarie.message[0][i].newValueToDescr,
                    IdSEE = lresponseDisplayDossierSalarie.message[0][i].idUser
                };

                lResultAll.Add(lresultDisplayDossierSalarie);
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
            // The finally block closes the progress form on every path.
            try
            {
                if (ResultType == typeof(ResultatDisplayDossierSalarie))
                    return GetPreviewResult(OneResponse);

                if (ResultType == typeof(ResultDossierSalarie))
                    return GetFileResult(OneResponse);

                // Returned when no preparation method has set ResultType.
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
        /// <param name="aFiltreDossierSalarie"></param>
        public RecuperationDossierSalarie(String aFiltreDossierSalarie)
          : base(aFiltreDossierSalarie)
        { }


        /// <summary>
        /// Retrieves the changes of the employee files with limited data like
        /// identifiers information, old and new values
        /// </summary>
        public void PreviewDossierSalarie()
        {
            TraitementDivers LTraitementDivers = new TraitementDivers();
            // Must precede GenereFiltre and GetUrl so that the change listing URL is used.
            Preview = true;
            // Pas de object pour appeler Get. Tous les filtres passent en param
            string lstrFiltreSalarie = this.GenereFiltre((InputDossierSalarie)this.inputData, MyAuthentification.companyConfig.IdSocieteSEE);

            Method = GetUrl() + "?filters=" + lstrFiltreSalarie;
            // Log du SEE
            LogFactory.Debug("RécupérationDossierSlarie => Call PreviewDossierSalarie() --> URL : " + Method, null);

            // Initialisation des types de Response et de Résult
            ResponseType = typeof(ResponseDisplayDossierSalarie);
            // This type selects GetPreviewResult.
            ResultType = typeof(ResultatDisplayDossierSalarie);
        }
        public void RecuperationFichierDossierSalarie()
        {
            TraitementDivers LTraitementDivers = new TraitementDivers();
            // Must precede GetUrl so that the text-file export URL is used.
            Preview = false;
            string lstrFiltreSalarie = this.GenereFiltre((InputDossierSalarie)this.inputData, MyAuthentification.companyConfig.IdSocieteSEE);

            string[] lSalaries = ((InputDossierSalarie)this.inputData).Salarie;
            // closePayroll=true is sent only when specific employees are requested. An empty, null
            // or blank first entry exports without it.
            if (lSalaries.Length == 0 || lSalaries[0] == null || lSalaries[0].Trim().Length == 0)
                Method = GetUrl() + "?filters=" + lstrFiltreSalarie;
            else
                Method = GetUrl() + "?closePayroll=true&filters=" + lstrFiltreSalarie;

            // Log du SEE
            LogFactory.Debug(" RécupérationDossierSlarie => Call RecuperationFichierDossierSalarie() --> URL : " + Method, null);

            // Initialisation des types de Response et de Résult
            ResponseType = typeof(ResponseFichierDossierSalarie);
            // This type selects GetFileResult.
            ResultType = typeof(ResultDossierSalarie);
        }
        #endregion
    }
}
