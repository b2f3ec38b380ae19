/*
 * Data shapes for checking subscribed options. The reply's message entries list subscriptions,
 * each with a composite identifier and an isActive flag, and the result carries four flags
 * serialized under a Resultat root.
 */
using System.Xml.Serialization;

namespace SeeConnector.DroitSee
{
    [XmlRootAttribute("DroitSee", Namespace = "", IsNullable = false)]
    public class InputDroitSee
    {
    }

    [XmlRoot("Resultat")]
    public class ResultDroitSee : GenericResult
    {
        public bool Connecteur;
        public bool AbsenceConge;
        public bool DossierSalarie;
        public bool NoteDeFrais;

        /// <summary>
        /// Sets every flag to false, the same as the bool defaults, so a result reports nothing
        /// enabled until a caller sets flags.
        /// </summary>
        public ResultDroitSee()
        {
            Connecteur = false;
            AbsenceConge = false;
            DossierSalarie = false;
            NoteDeFrais = false;
        }
    }

    public class ResponseDroitSee : GenericResponse
    {
        public string link { get; set; }
        public Message[] message { get; set; }
        public int totalCount { get; set; }
    }

    public class Message
    {
        public OptionPriseDansSee[] companyProductSubscription { get; set; }
    }

    public class OptionPriseDansSee
    {
        public IdentifiantOption id { get; set; }
        public bool isActive { get; set; }
        /// <summary>
        /// Typed as object, so whatever value the reply holds here is kept without a fixed type.
        /// </summary>
        public object nbConsumed { get; set; }
    }

    public class IdentifiantOption
    {
        public string idCompany { get; set; }
        public string idProduct { get; set; }
        public object idUser { get; set; }
        public string parentclass { get; set; }
        public object stringOf { get; set; }
    }

    public class DroitSee
    {
    }
}
