using System.Xml.Serialization;

namespace SeeConnector.SalarieOnBoarding
{
    /// <summary>
    /// -- REPONSE XML --
    /// Class de résultat XML à l'appel de création d'un salarié
    /// </summary>
    [XmlRoot("Resultat")]
    [XmlType("Resultat")]
    public class ResultSynchroSalarieOnBoarding : GenericResult
    {
        /// <summary>
        /// Identifiant Interne SEE de salarie créé
        /// Récupéré du json de reponse
        /// </summary>
        public string IdSEE;
        /// <summary>
        /// Payroll-side identifier, returned alongside the platform id so the two can be matched.
        /// </summary>
        public string IdSalariePaie;
    }
}
