using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace SeeConnector.Compteur
{
    /// <summary>
    /// Serialized as &lt;Compteurs&gt; containing one &lt;Compteur&gt; element per leave balance.
    /// </summary>
    [XmlRoot("Compteurs")]
    public class ListCompteur : List<InputSynchroCompteur>
    { }

    [XmlRoot("Compteur")]
    [XmlType("Compteur")]
    public class InputSynchroCompteur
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
        /// Intitulé du compteur (CP N, RTT...)
        /// </summary>
        public string Intitule;
        /// <summary>
        /// Solde, virgule ou point décimal
        /// </summary>
        public string Valeur;
    }

    /// <summary>
    /// Solde de congés au format JSON de admin/leavevacationright.
    /// </summary>
    public class CompteurToSend
    {
        public SeeConnector.Company.company id;
        public string leaveVacationRightLabel;
        public double leaveVacationRightValue;

        public void SetObjetCompteur(InputSynchroCompteur aCompteur, string GUID, string IdSocieteSEE)
        {
            id = new SeeConnector.Company.company { idCompany = IdSocieteSEE, idUser = aCompteur.IdSEE };
            leaveVacationRightLabel = aCompteur.Intitule;
            // "2,5" et "2.5" donnent 2.5, quelle que soit la culture de la machine.
            leaveVacationRightValue = Convert.ToDouble(aCompteur.Valeur.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// -- REPONSE JSON --
    /// </summary>
    public class ResponseSynchroCompteur : GenericResponse
    {
        public String link { get; set; }
        public Object[] message { get; set; }
    }

    [XmlRoot("Resultats")]
    public class ResultatsSynchroCompteur : List<ResultSynchroCompteur>
    { }

    [XmlRoot("Resultat")]
    [XmlType("Resultat")]
    public class ResultSynchroCompteur : GenericResult
    {
        public String IdSalariePaie;
    }
}
