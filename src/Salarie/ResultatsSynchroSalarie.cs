using System.Collections.Generic;
using System.Xml.Serialization;

namespace SeeConnector.Salarie
{
    /// <summary>
    /// -- REPONSE XML --
    /// Classe de la réponse XML du call de synchronisation de salarie
    /// contient au moins un object ResultSynchroSalarie
    /// </summary>
    [XmlRoot("Resultats")]
    public class ResultatsSynchroSalarie : List<ResultSynchroSalarie>
    { }
}
