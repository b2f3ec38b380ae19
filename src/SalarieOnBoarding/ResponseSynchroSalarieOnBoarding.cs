using System;

namespace SeeConnector.SalarieOnBoarding
{
    /// <summary>
    /// -- REPONSE JSON --
    /// Classe de la réponse d'un call de synchronisation de salarie
    /// { "message": [ {...}, {...} ], "link": "api/payroll/users", "code": 0 }
    /// </summary>
    public class ResponseSynchroSalarieOnBoarding : GenericResponse
    {
        public String link { get; set; }
        /// <summary>
        /// Entries are left untyped as Object, so readers have to convert them themselves.
        /// </summary>
        public Object[] message { get; set; }
    }
}
