// Stand-in for the HR portal (a server that can't be had here): its data.
// The data file (JSON) holds only what the portal's own users create: the ordered companies with
// their subscriptions and, per company, the payroll events, variable pay items, expense reports and
// validated employee-file changes, each naming its employee by matricule (userSerial). Everything
// else (links, keys, employees, organisations, balances, exports) is made in memory by the calls.
using System.Collections.Generic;

namespace PortailSEE {
	public class FichierDonnees {
		public List<Societe> companies = new List<Societe>();
	}

	public class Societe {
		public string id;
		public string name;
		public Dictionary<string, bool> subscriptions = new Dictionary<string, bool>();
		public List<Element> events = new List<Element>();
		public List<Element> variableItems = new List<Element>();
		public List<Element> expenses = new List<Element>();
		public List<Element> fileChanges = new List<Element>();

		// Etat fait par les appels
		public bool lie;
		public string compteApi;
		public string clePublique;
		public string clePortail;
		public string referentFirstName;
		public string referentLastName;
		public List<Salarie> salaries = new List<Salarie>();
		public List<Organisation> organisations = new List<Organisation>();
	}

	/// <summary>
	/// Un élément de paie du fichier de données ; les champs servis dépendent de sa liste.
	/// </summary>
	public class Element {
		public string userSerial;
		public string date;
		public string shortDetail;
		public string dataLabel;
		public string value;
		public string seller;
		public double total;
		public string tagLabel;
		public string oldValue;
		public string newValue;
		public string status = "VALIDATED";
		public bool isPayrollData = true;
		public bool exported;
	}

	public class Salarie {
		public string idUser;
		public string userFirstName;
		public string userLastName;
		public string userSerial;
		public string userEmail;
		public string userGender;
		public string idOrganisation;
		public Dictionary<string, double> compteurs = new Dictionary<string, double>();
	}

	public class Organisation {
		public string id;
		public string detail;
	}
}
