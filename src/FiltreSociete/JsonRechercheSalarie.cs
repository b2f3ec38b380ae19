/*
 * Finds the id of the PRH payroll filter item matching a company name. RecupereFiltreSociete must
 * run first: it sets Method to payroll/filters with an idCompany filter taken from the
 * authenticated company config, and sets the response and result types. GetBody opens a progress
 * form and returns no body. GetOneObjectResult searches the typed reply and closes the form in
 * finally, so FormProgress must already have been set by GetBody.
 */
using System;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Serialization;


namespace SeeConnector.FiltreSociete
{
    class RecuperationFiltreSociete : ApiCallWithAuthentification
    {
        protected override string Method { get; set; }
        protected override Type ResponseType { get; set; }
        protected override Type ResultType { get; set; }

        protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Get;

        public string GetUrl()
        {
            return "payroll/filters";
        }

        //Genere le filtre {"idCompany":["2"]}
        public string GenereFiltre(string aidSocieteSEE)
        {
            return "{\"idCompany\":[\"" + aidSocieteSEE + "\"]}";
        }

        public RecuperationFiltreSociete(string aFiltreSociete) : base(aFiltreSociete)
        {
        }

        protected override Type InputType { get; } = typeof(InputFiltreSociete);

        protected override object GetBody()
        {
            FormProgress = new ProgressBarForm();
            FormProgress.OpenProgress();
            InitProgress("Lecture des filtres de la société", "Lecture des filtres sur la société", 0, 100);

            UpdateProgress("Lecture des filtres sur la société", "Lecture des filtres sur la société", 50);

            return null;
        }

        //Recherche de l'identifiant PRH correspondant à la raison sociale
        private object GetFiltreSociete(object response)
        {
            // Only the first message group is scanned. Within it, PRH items are compared to
            // RaisonSociale with exact, case-sensitive equality, and the first match returns Code
            // and its id. If nothing matches, the result is an empty string, so a caller casting
            // to ResultFiltreSociete must check the type first.
            ResultFiltreSociete maTemp = new ResultFiltreSociete();
            ResponseFiltreSociete myFiltre = (ResponseFiltreSociete)response;

            for (int i = 0; i < myFiltre.message[0].Length; i++)
            {
                if (myFiltre.message[0][i].filterLabel == "PRH")
                {
                    for (int iFiltre = 0; iFiltre < myFiltre.message[0][i].filterItems.Length; iFiltre++)
                    {
                        if (myFiltre.message[0][i].filterItems[iFiltre].detail == ((InputFiltreSociete)inputData).RaisonSociale)
                        {
                            maTemp.CodeRetour = myFiltre.Code;
                            maTemp.IdPrh = myFiltre.message[0][i].filterItems[iFiltre].id;
                            return maTemp;
                        }
                    }
                }
            }
            return "";
        }

        protected override object GetOneObjectResult(object OneResponse)
        {
            try
            {
                // Other result types return null, while the finally still closes the progress
                // form.
                if (this.ResultType == typeof(ResultFiltreSociete))
                {
                    return GetFiltreSociete(OneResponse);
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                FormProgress.CloseProgress();
            }
        }

        //Retourne l'objet directement car pas de retour api
        protected override object ProcessObjectResult(object objectResult, object OneResponse)
        {
            return objectResult;
        }

        public void RecupereFiltreSociete()
        {
            TraitementDivers outilsDivers = new TraitementDivers();
            // For example, IdSocieteSEE "2" yields Method
            // payroll/filters?filters={"idCompany":["2"]}.
            string _filtresSociete = GenereFiltre(MyAuthentification.companyConfig.IdSocieteSEE);
            Method = GetUrl() + "?filters=" + _filtresSociete;
            ResponseType = typeof(ResponseFiltreSociete);
            // Setting this type enables the search in GetOneObjectResult.
            ResultType = typeof(ResultFiltreSociete);
        }
    }

    [XmlRoot("Resultat")]
    public class ResultFiltreSociete : GenericResult
    {
        /// <summary>
        /// Id of the first matching PRH filter item, copied as text.
        /// </summary>
        public string IdPrh;
    }
}
