using System;

namespace SeeConnector.Salarie
{
    /// <summary>
    /// -- REPONSE JSON --
    /// Classe de la réponse d'un call de synchronisation de salarie
    /// { "message": [ {...}, {...} ], "link": "api/payroll/users", "code": 0 }
    /// </summary>
    public class ResponseSynchroSalarie : GenericResponse
    {
        public String link { get; set; }
        public Object[] message { get; set; }
    }
}
