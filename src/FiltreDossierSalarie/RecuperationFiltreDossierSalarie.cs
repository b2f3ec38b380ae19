/*
 * Looks up the id of the PRH filter item whose detail equals a company name, through a GET on
 * datauserchanges/filters. RecupereFiltreDossierSalarie must be called first: it builds Method
 * with an idCompany filter from the authenticated company config and sets ResponseType and
 * ResultType. GetBody opens a progress form and sends no body. GetOneObjectResult runs the search
 * on the typed reply and closes that form in a finally block, so it relies on GetBody having set
 * FormProgress. ProcessObjectResult passes the search result through unchanged.
 */
using System;
using System.Web.Script.Serialization;
using System.Xml.Serialization;

namespace SeeConnector.FiltreDossierSalarie
{
    class RecuperationFiltreDossierSalarie : ApiCallWithAuthentification
    {
        /// <summary>
        /// Unset until RecupereFiltreDossierSalarie assigns Method, ResponseType and ResultType.
        /// </summary>
        protected override string Method { get; set; }
        protected override Type ResponseType { get; set; }
        protected override Type ResultType { get; set; }

        //Utilisation de la methode Get pour l'utilisateur pour que ce soit pertinent
        protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Get ;

        public string GetUrl()
        {
            return "datauserchanges/filters";
        }

        //Genere le filtre {"idCompany":["2"]}
        public string GenereFiltre(string aidSocieteSEE)
        {
            return "{\"idCompany\":[\"" + aidSocieteSEE + "\"]}";
        }

        public RecuperationFiltreDossierSalarie(string aFiltreSociete) : base(aFiltreSociete)
        {
        }

        /// <summary>
        /// GetFiltreDossierSalarie casts inputData to this type to read RaisonSociale.
        /// </summary>
        protected override Type InputType { get; } = typeof(InputFiltreDossierSalarie);

        protected override object GetBody()
        {
            // Each call creates a new progress form; GetOneObjectResult is what closes it.
            FormProgress = new ProgressBarForm();
            FormProgress.OpenProgress();
            InitProgress("Lecture des filtres liés au Dossier Salarié", "Lecture des filtres liés au Dossier Salarié", 0, 100);

            UpdateProgress("Lecture des filtres liés au Dossier Salarié", "Lecture des filtres liés au Dossier Salarié", 50);

            return null;
              
        }

        //Appel à la methode de récupération en fonction du type de filtre
        private object GetFiltreDossierSalarie(object response)
        {
            // Searches only message[0], so an empty message array throws IndexOutOfRangeException.
            // The first PRH item whose detail equals RaisonSociale exactly (case-sensitive) wins
            // and yields Code plus the item id. For example, an item with detail "Société A" and
            // id "7", matched against RaisonSociale "Société A", gives IdPrh "7". With no match
            // the method returns an empty string, not a result object.
            ResultFiltreDossierSalarie maTemp = new ResultFiltreDossierSalarie();
            ResponseFiltreDossierSalarie myFiltre = (ResponseFiltreDossierSalarie)response;

            for (int i = 0; i < myFiltre.message[0].Length; i++)
            {
                //Le numéro du filtre correspond au type de filtre retourné par solutions SEE
                if (myFiltre.message[0][i].filterLabel == "PRH")
                {
                    for (int iFiltre = 0; iFiltre < myFiltre.message[0][i].filterItems.Length; iFiltre++)
                    {
                        if (myFiltre.message[0][i].filterItems[iFiltre].detail == ((InputFiltreDossierSalarie)inputData).RaisonSociale)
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
                // Any other ResultType returns null.
                if (this.ResultType == typeof(ResultFiltreDossierSalarie))
                {
                    return GetFiltreDossierSalarie(OneResponse);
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

        public void RecupereFiltreDossierSalarie()
        {
            //Recuperation de la société et de l'utilisateur connecté pour l'appel à l'API
            TraitementDivers outilsDivers = new TraitementDivers();
            // With IdSocieteSEE "2", Method becomes
            // datauserchanges/filters?filters={"idCompany":["2"]}.
            string _filtresDossierSalarie = GenereFiltre(MyAuthentification.companyConfig.IdSocieteSEE);
            Method = GetUrl() + "?filters=" + _filtresDossierSalarie;
            ResponseType = typeof(ResponseFiltreDossierSalarie);
            // This ResultType is what makes GetOneObjectResult run the search.
            ResultType = typeof(ResultFiltreDossierSalarie);
        }
    }

    [XmlRoot("Resultat")]
    public class ResultFiltreDossierSalarie : GenericResult
    {
        /// <summary>
        /// Id of the matched PRH filter item, copied as text.
        /// </summary>
        public string IdPrh;
    }
}
