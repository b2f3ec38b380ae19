using SeeConnector;
using SeeConnector.Company;

namespace SeeConnector.SalarieOnBoarding
{
    /// <summary>
    /// Public fields make up the JSON sent to the platform. Their names are the platform's property
    /// names.
    /// </summary>
    public class SalarieToSendOnBoarding
    {
        public company id;
        public string userFirstName;
        public string userLastName;
        public string userSerial;

        /// <summary>
        /// Alimente l'objet en json pour appel de web service
        /// </summary>
        /// <param name="aSalarie">Objet salarie à envoyer au SEE</param>
        /// <param name="GUID">GUID de la societe</param>
        public void SetObjetSalarie(InputSynchroSalarieOnBoarding aSalarie, string GUID, string IdSocieteSEE)
        {
            var leTraitement = new TraitementDivers();
            

            // The composite id pairs the platform company id with the employee's platform id. It
            // is left empty for a new employee.
            id = new SeeConnector.Company.company()
            {
                idCompany = IdSocieteSEE,
                idUser = aSalarie.IdSEE
            };
            
            userFirstName = aSalarie.Prenom;
            userLastName = aSalarie.Nom;
            // Matricule is sent as userSerial.
            userSerial = aSalarie.Matricule;
        }
    }
}
