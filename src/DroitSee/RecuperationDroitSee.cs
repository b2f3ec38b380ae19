using System;
using System.Linq;

namespace SeeConnector.DroitSee
{
    /// <summary>
    /// Classe pour récupérer les droits de la société
    /// </summary>
    internal class RecuperationDroitSee : ApiCallWithAuthentification
    {
        #region Overload appelant les méthodes abstraites
        protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Get;


        protected override string Method { get; set; }

        protected override Type InputType { get; } = typeof(InputDroitSee);


        protected override Type ResponseType { get; set; }

        protected override Type ResultType { get; set; }


        /// <summary>
        /// The company id is appended directly after the trailing slash, e.g. "admin/company/42".
        /// </summary>
        public string GetUrl()
        {
            return "admin/company/" ;
        }

        /// <summary>
        /// Generation du filtre
        /// </summary>
        /// <param name="aidSocieteSEE"></param>
        /// <returns></returns>
        public string GenereFiltre(string aidSocieteSEE)
        {
            return aidSocieteSEE;
        }



        /// <summary>
        /// Opens the progress form before the GET. GetOneObjectResult closes it. No body is sent.
        /// </summary>
        protected override object GetBody()
        {
            // Affichage de la form progress
            FormProgress = new ProgressBarForm();
            FormProgress.OpenProgress();
            InitProgress("Lecture des options actives", "Lecture des options sur la société", 0, 100);

            UpdateProgress("Lecture des options actives", "Lecture des options sur la société", 50);

            return null;
        }

        /// <summary>
        /// Maps the subscriptions of message[0] onto four flags. Any flag whose product is absent
        /// from the response keeps its initial value.
        /// </summary>
        private object GetDroitSee(object response)
        {
            var ldroitsSee = new ResultDroitSee();
            var lresponse = (ResponseDroitSee) response;
            ldroitsSee.CodeRetour = lresponse.Code;
            int licompanyProductSubscription = lresponse.message[0].companyProductSubscription.Count();
            for (int i = 0; i < licompanyProductSubscription ; i++)
            {
                // Product ids not listed here are ignored. If a product appears more than once,
                // the last occurrence wins.
                switch (lresponse.message[0].companyProductSubscription[i].id.idProduct)
                {
                    case "payroll_api_connection":
                        ldroitsSee.Connecteur = lresponse.message[0].companyProductSubscription[i].isActive;
                        break;
                    case "leave_request":
                        ldroitsSee.AbsenceConge = lresponse.message[0].companyProductSubscription[i].isActive;
                        break;
                    case "user_directory":
                        ldroitsSee.DossierSalarie = lresponse.message[0].companyProductSubscription[i].isActive;
                        break;
                    case "expenses":
                        ldroitsSee.NoteDeFrais = lresponse.message[0].companyProductSubscription[i].isActive;
                        break;
                    default:
                        break;
                }
            }

            return ldroitsSee;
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
            // The finally block closes the progress form even when the cast or the mapping throws.
            try
            {
                if (ResultType == typeof(ResultDroitSee))
                    return GetDroitSee(OneResponse);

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

        #region Constructors and Public Methods
        /// <summary>
        /// Constructor avec les informations de la société
        /// </summary>
        /// <param name="aDroitSee"></param>
        public RecuperationDroitSee(String aDroitSee)
          : base(aDroitSee)
        { }

        /// <summary>
        /// Prepares the call that retrieves the active
        /// subscriptions of the company
        /// </summary>

        public void RecupereDroitSee()
        {
            TraitementDivers TraitementDivers = new TraitementDivers();
            string lstrFiltreDroit = GenereFiltre(MyAuthentification.companyConfig.IdSocieteSEE);

            // The id is appended with no separator because GetUrl already ends with a slash.
            Method = GetUrl() + lstrFiltreDroit;

            // Initialisation des types de Response et de Résult
            ResponseType = typeof(ResponseDroitSee);
            // This type selects GetDroitSee in GetOneObjectResult.
            ResultType = typeof(ResultDroitSee);
        }
        #endregion

    }
}
