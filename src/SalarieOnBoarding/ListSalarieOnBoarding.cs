using System.Xml.Serialization;

namespace SeeConnector.SalarieOnBoarding
{
    #region envoi $orienté SEE
    /// <summary>
    /// Serialized as &lt;Salaries&gt; containing one &lt;Salarie&gt; element per employee.
    /// </summary>
    [XmlRoot("Salaries")]
    public class ListSalarieOnBoarding: System.Collections.Generic.List<InputSynchroSalarieOnBoarding>
    { }

    /// <summary>
    /// The element name matches the list items in ListSalarieOnBoarding.
    /// </summary>
    [XmlRoot("Salarie")]
    [XmlType("Salarie")]
    public class InputSynchroSalarieOnBoarding
    {
        /// <summary>
        /// Id du salarié SEE
        /// </summary>
        public string IdSEE;
        /// <summary>
        /// Id du Salarié Paie
        /// </summary>
        public string IdSalariePaie;
        /// <summary>
        /// Nom de famille du salarié
        /// </summary>
        public string Nom;
        /// <summary>
        /// prénom du salarié
        /// </summary>
        public string Prenom;
        /// <summary>
        /// Code salarié de paie 
        /// (propriété userSerial)
        /// </summary>
        public string Matricule;
    }
    #endregion
}
