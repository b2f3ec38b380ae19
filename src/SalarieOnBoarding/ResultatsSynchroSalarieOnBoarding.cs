using System.Collections.Generic;
using System.Xml.Serialization;

namespace SeeConnector.SalarieOnBoarding
{
    /// <summary>
    /// -- REPONSE XML --
    /// Classe de la réponse XML du call de synchronisation de salarie
    /// contient au moins un object ResultSynchroSalarie
    /// </summary>
    [XmlRoot("Resultats")]
    public class ResultatsSynchroSalarieOnBoarding : List<ResultSynchroSalarieOnBoarding>
    { }
}
