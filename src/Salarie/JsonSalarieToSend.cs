/*
 * Builds the employee record sent to the API from an InputSynchroSalarie. SetObjetSalarie copies
 * identity and job fields, maps numeric codes and French labels to fixed API values, and converts
 * dates to timestamps through TraitementDivers.GetTimeStamp. It then appends organization,
 * address, phone, child, leave-profile, worked-hours, contract and manager entries. jsonHoraire,
 * jsonContrat, linkManager and jsonManager are the nested entry shapes. An empty IdSEE marks a new
 * employee: the user id is sent as null, and leave profiles are sent only in that case.
 */
using System;
using System.Collections.Generic;

namespace SeeConnector.Salarie
{
    /// <summary>
    /// Worked-hours entry. The two-argument constructor fills only id.idCompany and leaves
    /// workedHoursEndDate null; SetObjetSalarie sets the end date only when one is given.
    /// </summary>
    public class jsonHoraire
    {
        public SeeConnector.Company.company id = new SeeConnector.Company.company();
        public string userWorkedHoursLabel;
        public double workedHoursRateActivity;
        /// <summary>
        /// Nullable timestamps, so a period with no end can be sent without an end date.
        /// </summary>
        public Nullable<Int64> workedHoursStartDate;
        public Nullable<Int64> workedHoursEndDate;

        public jsonHoraire() { }

        public jsonHoraire(string aId, string aIdUser)
        {
            id.idCompany = aId;
            this.workedHoursEndDate = null;
        }
    }

    /// <summary>
    /// Contract entry; the three string codes below default to "0", and the two-argument
    /// constructor only resets the end date to null.
    /// </summary>
    public class jsonContrat
    {
        public string userWorkContractLabel;
        public string applicationDate;
        public Nullable<Int64> workContractStartDate;
        public Nullable<Int64> workContractEndDate;
        public string userDirectoryObjectId = "0";
        public string workContractCategory = "0";
        public string workContractEndReason = "0";

        public jsonContrat() { }
        public jsonContrat(string aId, string aIdUser)
        {
            this.workContractEndDate = null;
        }
    }


    /// <summary>
    /// Key of a manager link: the employee's company and user, then the manager's company and user.
    /// </summary>
    public class linkManager
    {
        public string idCompany;
        public string idUser;
        public string linkedManagerIdCompany;
        public string linkedManagerIdUser;

        public linkManager() { }
    }
    public class jsonManager
    {
        public linkManager id = new linkManager();
        /// <summary>
        /// Defaults sent with every link: newone true and relation manager_1.
        /// </summary>
        public bool newone = true;
        public string linkedManagerRelation = "manager_1";
        public SeeConnector.Company.company linkedIdManager = new SeeConnector.Company.company();

        public jsonManager() { }
        /// <summary>
        /// Uses the one company id for both employee and manager. stringOf is the company id, then
        /// "[]", then the manager id; for example, company "2" and manager "15" give "2[]15".
        /// </summary>
        public jsonManager(string aId, string aIdUser, string aIdManager)
        {
            id.idCompany = aId;
            id.idUser = aIdUser;
            id.linkedManagerIdCompany = aId;
            id.linkedManagerIdUser = aIdManager;
            linkedIdManager.idCompany = aId;
            linkedIdManager.idUser = aIdManager;
            linkedIdManager.stringOf = aId + "[]" + aIdManager;
        }
    }
    /// <summary>
    /// Lists start empty and SetObjetSalarie only appends to them, so calling it twice on one
    /// instance duplicates every entry.
    /// </summary>
    public class SalarieToSend
    {
        public SeeConnector.Company.company id;
        public string userGender;
        public string userFirstName;
        public string userLastName;
        public string userEmail;
        public string userSerial;
        public string socialSecurityNumber;
        public string userFunction;
        public Int64? userBirthDay;
        public string userProfileLabel;
        public string userPayroll;
        public string userWorkCategory;
        public string userWorkLevel;
        public string userEchelon;
        public string qualification;
        public Int64? userHiringDate;
        public Int64? userDepartureDate;
        public string userMaritalStatus;
        public string nationality;
        public double workContractPackageNbUnit;
        public string workContractPackage;
        public string userLocale = "fr_FR";
        public List<CompanyOrganizations> userCompanyOrganizations = new List<CompanyOrganizations>();
        public List<Address> userAddress = new List<Address>();
        public List<Telephone> userPhones = new List<Telephone>();
        public List<Children> userChildren = new List<Children>();
        public List<profilConge> userLeaveVacationProfiles = new List<profilConge>();
        public List<jsonHoraire> userWorkedHours = new List<jsonHoraire>();
        public List<jsonContrat> userWorkContracts = new List<jsonContrat>();
        public List<jsonManager> linkedManagerRelation = new List<jsonManager>();

        /// <summary>
        /// Copies aSalarie into this object, with IdSocieteSEE as the company id of every entry it
        /// creates.
        /// </summary>
        public void SetObjetSalarie(InputSynchroSalarie aSalarie, string GUID, string IdSocieteSEE)
        {
            //Reformule les dates au bon format
            TraitementDivers traite = new TraitementDivers();
            // id is set before any child entry because the entries below are constructed from
            // id.idCompany and id.idUser.
            this.id = new Company.company { idCompany = IdSocieteSEE, idUser = aSalarie.IdSEE };

            // Id en cas de mise a jour d'un salarie existant
            if (aSalarie.IdSEE == "")
            {
                // Empty IdSEE marks a new employee: a null user id is sent, and the child entries
                // built below are also passed null.
                this.id.idUser = null;
            }

            // Codes 0 to 2 map to mister, mrs and miss; any other code leaves userGender null.
            switch (Convert.ToInt32(aSalarie.Genre))
            {
                case 0:
                    this.userGender = "mister";
                    break;
                case 1:
                    this.userGender = "mrs";
                    break;
                case 2:
                    this.userGender = "miss";
                    break;
            }
            this.userFirstName = aSalarie.Prenom;
            this.userLastName = aSalarie.Nom;

            this.userEmail = aSalarie.Email;
            // Empty email is sent as null; a null email stays null.
            if (userEmail == "")
            {
                this.userEmail = null;
            }
            this.userSerial = aSalarie.Matricule;

            this.socialSecurityNumber = aSalarie.NumeroSecuriteSociale;
            this.userFunction = aSalarie.Fonction;
            this.userBirthDay = traite.GetTimeStamp(aSalarie.DateAnniversaire);
            this.userPayroll = aSalarie.Salaire;

            // Codes 5 and 6 both give cohabitation; 4 or any unlisted code leaves the status null.
            switch (Convert.ToInt32(aSalarie.StatutMarital))
            {
                case 0:
                    this.userMaritalStatus = "single";
                    break;
                case 5:
                    this.userMaritalStatus = "cohabitation";
                    break;
                case 6:
                    this.userMaritalStatus = "cohabitation";
                    break;
                case 3:
                    this.userMaritalStatus = "divorced";
                    break;
                case 1:
                    this.userMaritalStatus = "maried";
                    break;
                case 2:
                    this.userMaritalStatus = "widower";
                    break;
            }


            // French labels are matched exactly and case-sensitively; any other value, null
            // included, gives null.
            switch (aSalarie.CategorieSalarie)
            {
                case "Cadre":
                    this.userWorkCategory = "frame";
                    break;
                case "Non Cadre":
                    this.userWorkCategory = "nonframe";
                    break;
                case "ETAM":
                    this.userWorkCategory = "etam";
                    break;
                case "Ouvrier":
                    this.userWorkCategory = "worker";
                    break;
                case "Direction":
                    this.userWorkCategory = "executive";
                    break;
                case "Stagiaire":
                    this.userWorkCategory = "trainee";
                    break;
                case "Apprenti":
                    this.userWorkCategory = "apprentice";
                    break;
                case "Autre":
                    this.userWorkCategory = "other";
                    break;
                default:
                    this.userWorkCategory = null;
                    break;
            }


            this.userWorkLevel = aSalarie.Niveau;
            this.userEchelon = aSalarie.Echelon;
            this.qualification = aSalarie.Qualification;
            this.userHiringDate = traite.GetTimeStamp(aSalarie.DateEmbauche);
            this.userDepartureDate = traite.GetTimeStamp(aSalarie.DateSortie);

            // Sets the current thread's culture to fr-FR with '.' as decimal separator. The
            // culture stays set after this method returns, and the worked-hours rates below are
            // parsed with it too.
            var customSythem = new System.Globalization.CultureInfo("fr-FR");
            customSythem.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = customSythem;
            // Commas become dots first, so "0,8" and "0.8" both give 0.8; a null value throws.
            this.workContractPackageNbUnit = Convert.ToDouble(aSalarie.QuotiteDeTravail.Replace(',', '.'));
            this.nationality = aSalarie.Nationalite;
            this.userProfileLabel = aSalarie.ProfilUtilisateur;
            // Unit code "20" gives day and "21" gives hour; any other value gives null.
            switch (aSalarie.UniteTempsTravail)
            {
                case "20":
                    this.workContractPackage = "day";
                    break;
                case "21":
                    this.workContractPackage = "hour";
                    break;
                default:
                    this.workContractPackage = null;
                    break;
            }


            // Five organization entries are always added, for the levels PRH, Départements,
            // Services, Unités and Etablissements, each labeled with the employee's value even
            // when it is empty.
            CompanyOrganizations raisonSociale = new CompanyOrganizations(id.idCompany, id.idUser, "PRH") { userCompanyOrganizationItemLabel = aSalarie.RaisonSociale };
            this.userCompanyOrganizations.Add(raisonSociale);

            CompanyOrganizations departement = new CompanyOrganizations(id.idCompany, id.idUser, "Départements") { userCompanyOrganizationItemLabel = aSalarie.Departement };
            this.userCompanyOrganizations.Add(departement);

            CompanyOrganizations service = new CompanyOrganizations(id.idCompany, id.idUser, "Services") { userCompanyOrganizationItemLabel = aSalarie.Service };
            this.userCompanyOrganizations.Add(service);

            CompanyOrganizations unite = new CompanyOrganizations(id.idCompany, id.idUser, "Unités") { userCompanyOrganizationItemLabel = aSalarie.Unite };
            this.userCompanyOrganizations.Add(unite);

            CompanyOrganizations etablissement = new CompanyOrganizations(id.idCompany, id.idUser, "Etablissements") { userCompanyOrganizationItemLabel = aSalarie.Etablissement };
            this.userCompanyOrganizations.Add(etablissement);

            // Exactly one address entry is added, whatever its fields contain.
            Address adresse = new Address(id.idCompany, id.idUser)
            {
                addressCountry = aSalarie.Pays,
                addressDetail = aSalarie.Adresse,
                addressZipCode = aSalarie.CodePostal,
                addressCity = aSalarie.Ville
            };
            this.userAddress.Add(adresse);

            foreach (TelephonePaie leTel in aSalarie.Telephones)
            {
                // Phones with an empty number are dropped; null numbers are not equal to empty
                // text and are kept.
                if (leTel.Numero != "")
                {
                    Telephone mesTelephones = new Telephone(id.idCompany, id.idUser)
                    {
                        phonesNumber = leTel.Numero,
                        phonesType = leTel.Type
                    };
                    this.userPhones.Add(mesTelephones);
                }
            }


            foreach (Enfant UnNfant in aSalarie.enfants)
            {
                Children UnEnfant = new Children(id.idCompany, id.idUser)
                {
                    childrenFirstName = UnNfant.Prenom,
                    childrenLastName = UnNfant.Nom
                };
                // Child gender codes other than 0 and 1 leave childrenGender null.
                switch (Convert.ToInt32(UnNfant.Genre))
                {
                    case 0:
                        UnEnfant.childrenGender = "male";
                        break;
                    case 1:
                        UnEnfant.childrenGender = "female";
                        break;
                }
                UnEnfant.childrenBirthday = traite.GetTimeStamp(UnNfant.DateAnniversaire);
                this.userChildren.Add(UnEnfant);
            }

            //Profils congés envoyés uniquement pour 1er import
            //Si salarié existant, on n'envoie rien. 
            if (aSalarie.IdSEE == "")
            {
                // The test is on IdSEE itself, so a null IdSEE sends no leave profiles, even
                // though its user id is null as for a new employee.
                foreach (ProfilConges UnProfil in aSalarie.profilconges)
                {
                    profilConge unProfil = new profilConge(id.idCompany, id.idUser)
                    {
                        leaveVacationProfileLabel = UnProfil.Intitule,
                        leaveVacationProfileStartDate = traite.GetTimeStamp(UnProfil.DateDebut)
                    };
                    this.userLeaveVacationProfiles.Add(unProfil);
                }
            }

            //Horaire
            foreach (Horaire UnHoraire in aSalarie.horaires)
            {
                // Each rate is parsed with ',' replaced by '.', under the culture set above; for
                // example, "35,5" gives 35.5.
                jsonHoraire uneHoraire = new jsonHoraire(id.idCompany, id.idUser)
                {
                    userWorkedHoursLabel = UnHoraire.intitulehoraire,
                    workedHoursRateActivity = Convert.ToDouble(UnHoraire.tauxhoraire.Replace(',', '.')),
                    workedHoursStartDate = traite.GetTimeStamp(UnHoraire.datedebut)
                };
                // Empty end date leaves workedHoursEndDate null for an open-ended period.
                if (UnHoraire.datefin != "")
                {
                    uneHoraire.workedHoursEndDate = traite.GetTimeStamp(UnHoraire.datefin);
                }
                this.userWorkedHours.Add(uneHoraire);
            }

            //Contrat
            foreach (Contrat unContrat in aSalarie.contrats)
            {
                jsonContrat Contrat = new jsonContrat(id.idCompany, id.idUser);

                // CDI and CDD are recognized in any case and keep their original spelling; any
                // other title is sent as Autre. For example, "cdd" stays "cdd" and "Interim"
                // becomes "Autre".
                switch (unContrat.Intitule.ToUpper())
                {
                    case "CDI":
                        Contrat.userWorkContractLabel = unContrat.Intitule;
                        break;
                    case "CDD":
                        Contrat.userWorkContractLabel = unContrat.Intitule;
                        break;
                    default:
                        Contrat.userWorkContractLabel = "Autre";
                        break;
                }

                // applicationDate takes the hiring-date text as is, while start and end dates are
                // converted to timestamps.
                Contrat.applicationDate = unContrat.DateEmbauche;
                Contrat.workContractStartDate = traite.GetTimeStamp(unContrat.DateDebut);

                // Empty end date leaves the contract open with a null end.
                if (unContrat.DateFin != "")
                {
                    Contrat.workContractEndDate = traite.GetTimeStamp(unContrat.DateFin);
                }

                this.userWorkContracts.Add(Contrat);
            }

            //Login du manager
            if (aSalarie.IdManager != null && aSalarie.IdManager != "")
            {
                // At most one manager link, and only for a non-empty IdManager; it carries the
                // employee's user id, which is null for a new employee.
                jsonManager manager = new jsonManager(id.idCompany, id.idUser, aSalarie.IdManager);
                this.linkedManagerRelation.Add(manager);
            }
        }
    }
}
