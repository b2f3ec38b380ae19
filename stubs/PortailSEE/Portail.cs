// Stand-in for the HR portal (a server that can't be had here): an HTTP server on 127.0.0.1 that
// does the portal's work for the paths SeeConnector calls, its state in memory. Replies are
// {"code": …, "link": …, "message": [ … ]}, a refusal's message [{"error": …}]: 2000 on success, 4000 bad request, 4010 no valid token
// or signature, 4030 refused company link, 4040 unknown employee or path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace PortailSEE {
	public class Portail {
		private class Refus : Exception {
			public readonly int code;
			public Refus(int aCode, string aMessage) : base(aMessage) {
				code = aCode;
			}
		}

		private readonly JavaScriptSerializer serializer = new JavaScriptSerializer();
		private readonly HttpListener listener = new HttpListener();
		private readonly FichierDonnees donnees;
		private readonly Dictionary<string, Societe> jetons = new Dictionary<string, Societe>();
		private readonly Dictionary<string, string> fichiers = new Dictionary<string, string>();
		private int sequence = 5000;

		/// <summary>
		/// Les aperçus répondent par pages : message est un tableau de pages d'au plus taillePage éléments.
		/// </summary>
		public int taillePage = 50;

		public Portail(string aFichierDonnees) {
			donnees = serializer.Deserialize<FichierDonnees>(File.ReadAllText(aFichierDonnees));
		}

		public void Demarre(int aPort) {
			listener.Prefixes.Add("http://127.0.0.1:" + aPort + "/");
			listener.Start();
			new Thread(Ecoute) { IsBackground = true }.Start();
		}

		public void Arrete() {
			listener.Close();
		}

		private void Ecoute() {
			while (listener.IsListening) {
				HttpListenerContext lContexte;
				try {
					lContexte = listener.GetContext();
				} catch (Exception) {
					return;
				}
				lock (donnees) {
					Traite(lContexte);
				}
			}
		}

		private string NouvelId() {
			return (++sequence).ToString();
		}

		private void Traite(HttpListenerContext aContexte) {
			HttpListenerRequest lRequete = aContexte.Request;
			string lChemin = lRequete.Url.AbsolutePath.Trim('/');
			string lCorps = new StreamReader(lRequete.InputStream, Encoding.UTF8).ReadToEnd();
			int lCode = 2000;
			object lMessage;
			try {
				if (lChemin.StartsWith("files/")) {
					if (!fichiers.TryGetValue(lChemin, out string lContenu)) {
						throw new Refus(4040, "Fichier inconnu : " + lChemin);
					}
					Ecrit(aContexte.Response, 200, "text/plain", lContenu);
					return;
				}
				var lFiltre = lRequete.QueryString["filters"] == null ? null : serializer.Deserialize<Dictionary<string, object>>(lRequete.QueryString["filters"]);
				bool lCloture = lRequete.QueryString["closePayroll"] == "true";
				string lRoute = lRequete.HttpMethod + " " + lChemin;
				if (lRoute == "POST companyUtil/noSession/cny") {
					lMessage = CreeSociete(serializer.Deserialize<Dictionary<string, object>>(lCorps));
				} else if (lRoute == "POST companyUtil/noSession/token") {
					lMessage = Authentifie(serializer.Deserialize<Dictionary<string, object>>(lCorps));
				} else {
					Societe lSociete = SocieteDuJeton(lRequete.Headers["Authorization"]);
					if (lFiltre != null) {
						VerifieSociete(lSociete, Premier(lFiltre, "idCompany"));
					}
					switch (lRoute) {
						case "PATCH admin/user/userEmail":
							lMessage = SynchroniseSalarie(lSociete, serializer.Deserialize<Dictionary<string, object>>(lCorps));
							break;
						case "PATCH admin/leavevacationright":
							lMessage = SynchroniseCompteur(lSociete, serializer.Deserialize<Dictionary<string, object>>(lCorps));
							break;
						case "GET payroll/filters":
						case "GET datauserchanges/filters":
							lMessage = new object[] { new object[] { new { filterLabel = "PRH", filterItems = lSociete.organisations } } };
							break;
						case "GET payroll/export/preview":
							lMessage = Pages(Selection(lSociete, lSociete.events, lFiltre).Select(s => (object)new { id = new { s.Item2.idUser }, s.Item1.shortDetail, userDetail = s.Item2.userFirstName + " " + s.Item2.userLastName }));
							break;
						case "GET userdataevent/export/preview":
							lMessage = Pages(Selection(lSociete, lSociete.variableItems, lFiltre).Select(s => (object)new { s.Item1.dataLabel, s.Item1.value, user = new { s.Item2.idUser, s.Item2.userEmail, s.Item2.userFirstName, s.Item2.userGender, s.Item2.userLastName } }));
							break;
						case "GET expenses/export/preview":
							lMessage = Pages(Selection(lSociete, lSociete.expenses, lFiltre).Select(s => (object)new { s.Item2.idUser, s.Item1.seller, s.Item1.total }));
							break;
						case "GET datauserchanges":
							lMessage = Pages(Selection(lSociete, lSociete.fileChanges, lFiltre).Select(s => (object)new { s.Item2.idUser, newValueToDescr = s.Item1.newValue, oldValueToDescr = s.Item1.oldValue, ownerName = s.Item2.userFirstName + " " + s.Item2.userLastName, s.Item1.tagLabel }));
							break;
						case "GET payroll/export":
							lMessage = Exporte(lSociete, "evenements", Selection(lSociete, lSociete.events, lFiltre), e => e.shortDetail, lCloture);
							break;
						case "GET userdataevent/export":
							lMessage = Exporte(lSociete, "elementsvariables", Selection(lSociete, lSociete.variableItems, lFiltre), e => e.dataLabel + ";" + e.value, lCloture);
							break;
						case "GET expenses/export":
							lMessage = Exporte(lSociete, "notesdefrais", Selection(lSociete, lSociete.expenses, lFiltre), e => e.seller + ";" + e.total.ToString(CultureInfo.InvariantCulture), lCloture);
							break;
						case "GET datauserchanges/export/txt":
							lMessage = Exporte(lSociete, "dossierssalaries", Selection(lSociete, lSociete.fileChanges, lFiltre), e => e.tagLabel + ";" + e.oldValue + ";" + e.newValue, lCloture);
							break;
						default:
							if (lRequete.HttpMethod == "GET" && lChemin.StartsWith("admin/company/")) {
								lMessage = Abonnements(lSociete, lChemin.Substring("admin/company/".Length));
								break;
							}
							throw new Refus(4040, "Chemin inconnu : " + lRoute);
					}
				}
			} catch (Refus e) {
				lCode = e.code;
				lMessage = new[] { new { error = e.Message } };
			} catch (Exception e) {
				lCode = 4000;
				lMessage = new[] { new { error = e.Message } };
			}
			Ecrit(aContexte.Response, lCode == 2000 ? 200 : lCode / 10, "application/json",
				serializer.Serialize(new { code = lCode, link = lChemin, message = lMessage }));
		}

		private static void Ecrit(HttpListenerResponse aReponse, int aStatut, string aType, string aTexte) {
			byte[] lOctets = Encoding.UTF8.GetBytes(aTexte);
			aReponse.StatusCode = aStatut;
			aReponse.ContentType = aType + "; charset=utf-8";
			aReponse.ContentLength64 = lOctets.Length;
			aReponse.OutputStream.Write(lOctets, 0, lOctets.Length);
			aReponse.Close();
		}

		private static string Texte(Dictionary<string, object> aObjet, string aCle) {
			return aObjet.TryGetValue(aCle, out object lValeur) && lValeur != null ? Convert.ToString(lValeur, CultureInfo.InvariantCulture) : null;
		}

		/// <summary>
		/// Les valeurs d'un filtre, tableaux imbriqués aplatis : {"idCompanyOrganization":[["7"]]} donne 7.
		/// </summary>
		private static List<string> Tous(Dictionary<string, object> aFiltre, string aCle) {
			var lValeurs = new List<string>();
			void Ajoute(object aValeur) {
				if (aValeur is IEnumerable lListe && !(aValeur is string)) {
					foreach (object lElement in lListe) {
						Ajoute(lElement);
					}
				} else if (aValeur != null) {
					lValeurs.Add(Convert.ToString(aValeur, CultureInfo.InvariantCulture));
				}
			}
			if (aFiltre.TryGetValue(aCle, out object lValeur)) {
				Ajoute(lValeur);
			}
			return lValeurs;
		}

		/// <summary>
		/// Les éléments en pages de taillePage ; sans élément, une page vide.
		/// </summary>
		private object[] Pages(IEnumerable<object> aElements) {
			object[] lElements = aElements.ToArray();
			var lPages = new List<object>();
			for (int i = 0; i == 0 || i < lElements.Length; i += taillePage) {
				lPages.Add(lElements.Skip(i).Take(taillePage).ToArray());
			}
			return lPages.ToArray();
		}

		private static string Premier(Dictionary<string, object> aFiltre, string aCle) {
			return Tous(aFiltre, aCle).FirstOrDefault();
		}

		private static void VerifieSociete(Societe aSociete, string aIdSociete) {
			if (aIdSociete != aSociete.id) {
				throw new Refus(4010, "Le jeton ne donne pas accès à la société " + aIdSociete);
			}
		}

		private Societe SocieteDuJeton(string aEntete) {
			if (aEntete == null || !aEntete.StartsWith("Bearer ") || !jetons.TryGetValue(aEntete.Substring(7), out Societe lSociete)) {
				throw new Refus(4010, "Jeton absent ou invalide");
			}
			return lSociete;
		}

		private static DateTime Date(string aDate) {
			return DateTime.ParseExact(aDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Création (première liaison), Liaison (nouvelle société facturée à une société liée) ou
		/// Fusion (la société de paie rejoint une société liée).
		/// </summary>
		private object CreeSociete(Dictionary<string, object> aCorps) {
			string lDestination = Texte(aCorps, "destIdCompany");
			string lFacturation = Texte(aCorps, "companyBillingIdCompany");
			Societe lSociete;
			if (lDestination != null) {
				lSociete = donnees.companies.Find(s => s.id == lDestination);
				if (lSociete == null || lSociete.lie) {
					throw new Refus(4030, "Identifiant inconnu ou déjà lié : " + lDestination);
				}
				Lie(lSociete, aCorps);
			} else {
				Societe lSocieteFacturation = donnees.companies.Find(s => s.id == lFacturation && s.lie);
				if (lSocieteFacturation == null) {
					throw new Refus(4030, "Société de facturation inconnue ou non liée : " + lFacturation);
				}
				if (aCorps.TryGetValue("isMerged", out object lFusion) && lFusion is bool lEstFusion && lEstFusion) {
					lSociete = lSocieteFacturation;
				} else {
					lSociete = new Societe {
						id = NouvelId(),
						name = Texte(aCorps, "companyName"),
						subscriptions = new Dictionary<string, bool>(lSocieteFacturation.subscriptions)
					};
					donnees.companies.Add(lSociete);
					Lie(lSociete, aCorps);
				}
			}
			return new[] { new { apiUserEmail = lSociete.compteApi, publicKeyAlsazo = lSociete.clePortail, idCnyCreated = lSociete.id } };
		}

		private static void Lie(Societe aSociete, Dictionary<string, object> aCorps) {
			string lClePublique = Texte(aCorps, "publicKey");
			if (lClePublique == null) {
				throw new Refus(4000, "Clé publique absente");
			}
			PublicKeyFactory.CreateKey(Convert.FromBase64String(lClePublique));
			var lGenerateur = new RsaKeyPairGenerator();
			lGenerateur.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
			aSociete.clePortail = Convert.ToBase64String(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(lGenerateur.GenerateKeyPair().Public).GetDerEncoded());
			aSociete.clePublique = lClePublique;
			aSociete.referentFirstName = Texte(aCorps, "referentFirstName");
			aSociete.referentLastName = Texte(aCorps, "referentLastName");
			aSociete.compteApi = "api." + aSociete.id + "@portail.test";
			aSociete.lie = true;
		}

		/// <summary>
		/// Vérifie, avec la clé publique reçue à la liaison, la signature des données
		/// "compte;heure en ms" (en hexadécimal) et leur heure ; répond un jeton.
		/// </summary>
		private object Authentifie(Dictionary<string, object> aCorps) {
			string lCompte = Texte(aCorps, "login");
			Societe lSociete = donnees.companies.Find(s => s.lie && s.compteApi == lCompte);
			if (lSociete == null) {
				throw new Refus(4010, "Compte inconnu : " + lCompte);
			}
			var lMoteur = new RsaEngine();
			lMoteur.Init(false, PublicKeyFactory.CreateKey(Convert.FromBase64String(lSociete.clePublique)));
			byte[] lSignature = DeHexa(Texte(aCorps, "signature") ?? "");
			int lTailleBloc = lMoteur.GetInputBlockSize();
			var lHexa = new List<byte>();
			try {
				for (int i = 0; i < lSignature.Length; i += lTailleBloc) {
					lHexa.AddRange(lMoteur.ProcessBlock(lSignature, i, Math.Min(lTailleBloc, lSignature.Length - i)));
				}
				string lDonnees = Encoding.UTF8.GetString(DeHexa(Encoding.ASCII.GetString(lHexa.ToArray())));
				string[] lChamps = lDonnees.Split(';');
				long lEcart = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - long.Parse(lChamps[1]);
				if (lChamps[0] == lCompte && Math.Abs(lEcart) < 300000) {
					string lJeton = Guid.NewGuid().ToString("N");
					jetons[lJeton] = lSociete;
					return new[] { lJeton };
				}
			} catch (Exception) {
			}
			throw new Refus(4010, "Signature refusée");
		}

		private static byte[] DeHexa(string aHexa) {
			var lOctets = new byte[aHexa.Length / 2];
			for (int i = 0; i < lOctets.Length; i++) {
				lOctets[i] = Convert.ToByte(aHexa.Substring(2 * i, 2), 16);
			}
			return lOctets;
		}

		/// <summary>
		/// Crée le salarié (sans id.idUser) ou met à jour celui de la société ; son organisation
		/// "PRH" devient une organisation de la société. Répond l'id en message[1].idUser.
		/// </summary>
		private object SynchroniseSalarie(Societe aSociete, Dictionary<string, object> aCorps) {
			var lId = (Dictionary<string, object>)aCorps["id"];
			VerifieSociete(aSociete, Texte(lId, "idCompany"));
			string lIdUser = Texte(lId, "idUser");
			Salarie lSalarie;
			if (string.IsNullOrEmpty(lIdUser)) {
				lSalarie = new Salarie { idUser = NouvelId() };
				aSociete.salaries.Add(lSalarie);
			} else {
				lSalarie = aSociete.salaries.Find(s => s.idUser == lIdUser);
				if (lSalarie == null) {
					throw new Refus(4040, "Salarié inconnu : " + lIdUser);
				}
			}
			lSalarie.userFirstName = Texte(aCorps, "userFirstName");
			lSalarie.userLastName = Texte(aCorps, "userLastName");
			lSalarie.userSerial = Texte(aCorps, "userSerial");
			lSalarie.userEmail = Texte(aCorps, "userEmail") ?? lSalarie.userEmail;
			lSalarie.userGender = Texte(aCorps, "userGender") ?? lSalarie.userGender;
			if (aCorps.TryGetValue("userCompanyOrganizations", out object lOrganisations)) {
				foreach (Dictionary<string, object> lOrganisation in (IEnumerable)lOrganisations) {
					string lLibelle = Texte(lOrganisation, "userCompanyOrganizationItemLabel");
					if (Texte(lOrganisation, "userCompanyOrganizationLabel") == "PRH" && !string.IsNullOrEmpty(lLibelle)) {
						Organisation lPrh = aSociete.organisations.Find(o => o.detail == lLibelle);
						if (lPrh == null) {
							lPrh = new Organisation { id = NouvelId(), detail = lLibelle };
							aSociete.organisations.Add(lPrh);
						}
						lSalarie.idOrganisation = lPrh.id;
					}
				}
			}
			return new object[] { string.IsNullOrEmpty(lIdUser) ? "créé" : "mis à jour", new { lSalarie.idUser, idCompany = aSociete.id } };
		}

		private object SynchroniseCompteur(Societe aSociete, Dictionary<string, object> aCorps) {
			var lId = (Dictionary<string, object>)aCorps["id"];
			VerifieSociete(aSociete, Texte(lId, "idCompany"));
			string lIdUser = Texte(lId, "idUser");
			Salarie lSalarie = aSociete.salaries.Find(s => s.idUser == lIdUser);
			if (lSalarie == null) {
				throw new Refus(4040, "Salarié inconnu : " + lIdUser);
			}
			string lLibelle = Texte(aCorps, "leaveVacationRightLabel");
			lSalarie.compteurs[lLibelle] = Convert.ToDouble(aCorps["leaveVacationRightValue"], CultureInfo.InvariantCulture);
			return new object[] { "mis à jour", new { lSalarie.idUser, leaveVacationRightLabel = lLibelle, leaveVacationRightValue = lSalarie.compteurs[lLibelle] } };
		}

		/// <summary>
		/// Les éléments non exportés de la période dont le salarié est dans l'organisation filtrée
		/// (et, pour les dossiers salariés, du statut demandé et des salariés nommés).
		/// </summary>
		private static List<Tuple<Element, Salarie>> Selection(Societe aSociete, List<Element> aElements, Dictionary<string, object> aFiltre) {
			string lOrganisation = Premier(aFiltre, "idCompanyOrganization");
			DateTime lDebut = Date(Premier(aFiltre, "fromDate"));
			DateTime lFin = Date(Premier(aFiltre, "toDate"));
			List<string> lStatuts = Tous(aFiltre, "status");
			List<string> lDonneesPaie = Tous(aFiltre, "isPayrollData");
			List<string> lSalaries = Tous(aFiltre, "idUser");
			var lSelection = new List<Tuple<Element, Salarie>>();
			foreach (Element lElement in aElements) {
				Salarie lSalarie = aSociete.salaries.Find(s => s.userSerial == lElement.userSerial);
				DateTime lDate = Date(lElement.date);
				if (lSalarie == null || lSalarie.idOrganisation != lOrganisation || lDate < lDebut || lDate > lFin || lElement.exported
					|| (lStatuts.Count > 0 && !lStatuts.Contains(lElement.status))
					|| (lDonneesPaie.Count > 0 && !lDonneesPaie.Contains(lElement.isPayrollData ? "true" : "false"))
					|| (lSalaries.Count > 0 && !lSalaries.Contains(aSociete.id + "[]" + lSalarie.idUser))) {
					continue;
				}
				lSelection.Add(Tuple.Create(lElement, lSalarie));
			}
			return lSelection;
		}

		/// <summary>
		/// Ecrit les éléments dans un fichier servi sous files/, les marque exportés si closePayroll,
		/// et répond le chemin du fichier.
		/// </summary>
		private object Exporte(Societe aSociete, string aNature, List<Tuple<Element, Salarie>> aSelection, Func<Element, string> aDetail, bool aCloture) {
			var lContenu = new StringBuilder();
			foreach (Tuple<Element, Salarie> lLigne in aSelection) {
				lContenu.Append(lLigne.Item2.userSerial + ";" + lLigne.Item1.date + ";" + aDetail(lLigne.Item1) + "\r\n");
				lLigne.Item1.exported |= aCloture;
			}
			string lChemin = "files/" + aNature + "_" + aSociete.id + "_" + NouvelId() + ".txt";
			fichiers[lChemin] = lContenu.ToString();
			return new[] { lChemin };
		}

		private object Abonnements(Societe aSociete, string aIdSociete) {
			VerifieSociete(aSociete, aIdSociete);
			return new[] {
				new {
					companyProductSubscription = aSociete.subscriptions.Select(a => new {
						id = new { idCompany = aSociete.id, idProduct = a.Key, idUser = (string)null, parentclass = "company", stringOf = aSociete.id + "[]" + a.Key },
						isActive = a.Value,
						nbConsumed = 0
					}).ToArray()
				}
			};
		}
	}
}
