using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SeeConnector.Salarie
{
    #region XML RETOURNE DU SEE

    /// <summary>
    /// Serialized as &lt;Salaries&gt; containing one &lt;Salarie&gt; element per employee.
    /// </summary>
    [XmlRoot("Salaries")]
    public class ListSalarie : List<InputSynchroSalarie>
    { }

    /// <summary>
    /// Object xml en retour du get des salaries
    /// </summary>
    [XmlRoot("Salarie")]
    [XmlType("Salarie")]
    public class InputSynchroSalarie
    {
        /// <summary>
        /// Id du salarié SEE
        /// </summary>
        public String IdSEE;
        /// <summary>
        /// Id externe du Salarié
        /// </summary>
        public String IdSalariePaie;
        /// <summary>
        /// Raison sociale de rattachement du salarié
        /// </summary>
        public String RaisonSociale;
        /// <summary>
        /// Mr ou Mme 
        /// (utilisé par logiciel de paie)
        /// </summary>
        public String Genre;
        /// <summary>
        /// Nom de famille du salarié
        /// </summary>
        public String Nom;
        /// <summary>
        /// prénom du salarié
        /// </summary>
        public String Prenom;
        /// <summary>
        /// Email du salarié
        /// </summary>
        public String Email;
        /// <summary>
        /// Code salarié de paie 
        /// (propriété userSerial)
        /// </summary>
        public String Matricule;
        /// <summary>
        /// Numéro sécurité sociale
        /// (propriété userFrenchSocialSecurityNumber)
        /// </summary>
        public String NumeroSecuriteSociale;
        /// <summary>
        /// Le posste occupé
        /// (Propriété userEmployeeStatus)
        /// </summary>
        public String Fonction;
        /// <summary>
        /// Date d'anniversaire 
        /// </summary>
        public String DateAnniversaire;
        /// <summary>
        /// Profil utilisateur configuré dans l'outils de paie
        /// </summary>
        public String ProfilUtilisateur;
        /// <summary>
        /// Salaire de base de l'utilisateur
        /// </summary>
        public String Salaire;
        /// <summary>
        /// Catégorie de personnel (cadre ou non cadre)
        /// </summary>
        public String CategorieSalarie;
        /// <summary>
        /// Niveau du salarié
        /// </summary>
        public String Niveau;
        /// <summary>
        /// Echelon du salarié
        /// </summary>
        public String Echelon;
        /// <summary>
        /// Qualification
        /// </summary>
        public String Qualification;
        /// <summary>
        /// Date de début de contrat
        /// </summary>
        public String DateEmbauche;
        /// <summary>
        /// Date de sortie du salarié
        /// </summary>
        public String DateSortie;
        /// <summary>
        /// Statut marital du salarié (couple, célibataire, divorcé...)
        /// </summary>
        public String StatutMarital;
        /// <summary>
        /// Nationalité du salarié
        /// </summary>
        public String Nationalite;
        /// <summary>
        /// Nom du département
        /// </summary>
        public String Departement;
        /// <summary>
        /// Unité du salarié
        /// </summary>
        public String Unite;
        /// <summary>
        /// Service surlequel est attaché le salarié
        /// </summary>
        public String Service;
        /// <summary>
        /// Etablissement d'appartenance du collaborateur
        /// </summary>
        public String Etablissement;
        /// <summary>
        /// Quotité de travail du collaborateur
        /// </summary>
        public String QuotiteDeTravail;
        /// <summary>
        /// Pays lieu de résidence du collaborateur
        /// </summary>
        public String Pays;
        /// <summary>
        /// Adresse du collaborateur
        /// </summary>
        public String Adresse;
        /// <summary>
        /// Ville de résidence du collaborateur
        /// </summary>
        public String Ville;
        /// <summary>
        /// Code postal du Salarié
        /// </summary>
        public String CodePostal;
        /// <summary>
        /// The lists are initialized so that the serializer and callers never meet null
        /// collections. Each list is wrapped in its own container element.
        /// </summary>
        [XmlArray("Telephones")]
        [XmlArrayItem("Telephone")]
        public System.Collections.Generic.List<TelephonePaie> Telephones
            = new System.Collections.Generic.List<TelephonePaie>();
        [XmlArray("Enfants")]
        [XmlArrayItem("Enfant")]
        public System.Collections.Generic.List<Enfant> enfants
            = new System.Collections.Generic.List<Enfant>();
        [XmlArray("ProfilsConges")]
        [XmlArrayItem("ProfilConges")]
        public System.Collections.Generic.List<ProfilConges> profilconges
            = new System.Collections.Generic.List<ProfilConges>();
        [XmlArray("Horaires")]
        [XmlArrayItem("Horaire")]
        public System.Collections.Generic.List<Horaire> horaires
            = new System.Collections.Generic.List<Horaire>();
        [XmlArray("Contrats")]
        [XmlArrayItem("Contrat")]
        public System.Collections.Generic.List<Contrat> contrats
            = new System.Collections.Generic.List<Contrat>();
        /// <summary>
        /// Identifier of the employee's manager, kept as text like the other fields.
        /// </summary>
        public String IdManager;
        /// <summary>
        /// Unité de temps de travail du collaborateur
        /// </summary>
        public String UniteTempsTravail;
    }
    public class TelephonePaie
    {
        public String Numero;
        public String Type;
    }
    public class Enfant
    {
        public String Genre;
        public String Nom;
        public String Prenom;
        public String DateAnniversaire;
    }
    public class ProfilConges
    {
        public String Intitule;
        public String DateDebut;
    }
    public class Horaire
    {
        public String intitulehoraire;
        public String datedebut;
        public String datefin;
        public String tauxhoraire;
    }
    public class Contrat
    {
        public String DateEmbauche;
        public String DateDebut;
        public String DateFin;
        public String Intitule;
    }
    #endregion
}
