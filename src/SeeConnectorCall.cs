/*
 * Exposes static entry points that an unmanaged caller uses, with strings marshalled as BSTRs.
 * Most follow one sequence: load the session from the token, build a call object from the input
 * string, and optionally run a preparation method. They then call SendRequest and copy Result()
 * into the out parameter. Failures are logged as fatal and return an empty string, or null for the
 * two employee synchronisations, while Authentification lets exceptions escape. Every entry point
 * with a try releases the log through LogFactory.Free in finally, which still runs after the early
 * return statements.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using log4net;
using System.Runtime.InteropServices;
using System.Web;
using DataTable = System.Collections.Generic.Dictionary<string, object>;
namespace SeeConnector {
	public class SeeConnectorCall {
		
		/// <summary>
		/// Returns a session token for the company GUID, account, unique code and server type.
		/// Unlike the calls below, it loads no session, catches nothing and does not call
		/// LogFactory.Free.
		/// </summary>
		public static void GetTokenSession(
		[MarshalAs(UnmanagedType.BStr)] string societyGUID,
		[MarshalAs(UnmanagedType.BStr)] string accountSEE,
		[MarshalAs(UnmanagedType.BStr)] string uniqueCode,
		 int aTypeServeur,
		[MarshalAs(UnmanagedType.BStr)] out string tokenSession) {
			tokenSession = SessionManager.GetTokenSession(societyGUID, accountSEE, uniqueCode, aTypeServeur);
		}

        
		/// <summary>
		/// Passes a token and a forceLog flag to SessionManager.ForceLog and returns the token it
		/// gives back. There is no catch or log release here.
		/// </summary>
		public static void ForceLog(
			[MarshalAs(UnmanagedType.BStr)] string inputTokenSession,
			int forceLog,
			[MarshalAs(UnmanagedType.BStr)] out string outputTokenSession) {
				outputTokenSession = SessionManager.ForceLog(inputTokenSession, forceLog);
		}
	

		/// <summary>
		/// Shows the company creation dialog before any request is made. A cancelled dialog returns
		/// an empty string without contacting the service. Otherwise CompanyCreation sends the
		/// request and its Result() is returned, and using disposes the call object afterwards.
		/// </summary>
		public static void CreationCompany(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string aInputCompany,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {
			try {
				SessionManager.LoadSession(tokenSession);
				var _formInput = new Company.FormInputCompany(aInputCompany);
				Company.InputCreateCompany lInputCreateCompany = _formInput.OpenCreationDialog();
				if (lInputCreateCompany != null) {
					using (var creation = new Company.CompanyCreation(lInputCreateCompany)) {
						creation.SendRequest();
						aValue = creation.Result();
					}
				} else {
					aValue = "";
				}
			} catch(Exception e) {
				LogFactory.Fatal("CreationCompany failed", e);
				aValue = "";
			} finally {
				LogFactory.Free();
			}
		}
		
		/// <summary>
		/// Has no catch, so a failure in LoadSession or in the request reaches the caller, though
		/// LogFactory.Free still runs.
		/// </summary>
		public static void Authentification(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {
			try {
				SessionManager.LoadSession(tokenSession);
				
				using (var authentification = new Authentification()) {
					authentification.SendRequest();
					aValue = authentification.Result();
				}
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// On failure, aValue is null rather than the empty string most other entry points return,
		/// so callers must handle both.
		/// </summary>
		public static void SynchronisationListSalarie(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string aSalaries,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {
			try {
				SessionManager.LoadSession(tokenSession);
				using (var synchroniserListSalarie = new Salarie.SalarieSynchronisation(aSalaries)) {
					synchroniserListSalarie.SendRequest();
					aValue = synchroniserListSalarie.Result();
				}
			} catch(Exception e) {
				LogFactory.Fatal("SynchronisationListSalarie failed", e);
				aValue = null;
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// Same as SynchronisationListSalarie but with the onboarding call. Failures also give null
		/// and are logged under the SynchronisationListSalarie label.
		/// </summary>
		public static void SynchronisationListSalarieOnBoarding(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string aSalaries,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {
			try {
				SessionManager.LoadSession(tokenSession);
				using (var synchroniserListSalarie = new SalarieOnBoarding.SalarieSynchronisationOnBoarding(aSalaries)) {
					synchroniserListSalarie.SendRequest();
					aValue = synchroniserListSalarie.Result();
				}
			} catch (Exception e) {
				LogFactory.Fatal("SynchronisationListSalarie failed", e);
				aValue = null;
			} finally {
				LogFactory.Free();
			}
		}





		/// <summary>
		/// The counter synchronisation returns an empty string on failure, unlike the two employee
		/// synchronisations above.
		/// </summary>
		public static void SynchronisationCompteurSalarie(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string aCompteur,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {
			try {
				SessionManager.LoadSession(tokenSession);
				using (var synchroniserListCompteur = new Compteur.CompteurSynchronisation(aCompteur)) {
					synchroniserListCompteur.SendRequest();
					aValue = synchroniserListCompteur.Result();
				}
				return;
			} catch (Exception e) {
				LogFactory.Fatal("SynchronisationCompteurSalarie failed", e);
				aValue = "";
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// PreviewEvenement runs on the call object before SendRequest. MarqueEtRecuperationFichier
		/// below uses the same class, and only the call made before SendRequest differs.
		/// </summary>
		public static void LectureDesEvenementsSee(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string afiltre,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {
		
			try {
				SessionManager.LoadSession(tokenSession);
				using (var recuperationEvenements = new Evenements.RecuperationEvenement(afiltre)) {
					recuperationEvenements.PreviewEvenement();
					recuperationEvenements.SendRequest();
					aValue = recuperationEvenements.Result();
				}
				return;
			} catch (Exception e) {
				LogFactory.Fatal("LectureDesEvenementsSee failed", e);
				aValue = "";
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// Same sequence with RecuperationElementsVariablesPaie, prepared by
		/// PreviewElementsVariablesPaie.
		/// </summary>
		public static void LectureDesElementsVariablesPaieSee(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string afiltre,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {

			try {
				SessionManager.LoadSession(tokenSession);
				using (var recuperationEvenements = new ElementVariablePaie.RecuperationElementsVariablesPaie(afiltre)) {
					recuperationEvenements.PreviewElementsVariablesPaie();
					recuperationEvenements.SendRequest();
					aValue = recuperationEvenements.Result();
				}
				return;
			} catch (Exception e) {
				LogFactory.Fatal("LectureDesElementsVariablesPaieSee failed", e);
				aValue = "";
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// Same sequence with RecuperationNotesDeFrais, prepared by PreviewNotesDeFrais.
		/// </summary>
		public static void LectureDesNotesDeFraiseSee(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string afiltre,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {

			try {
				SessionManager.LoadSession(tokenSession);
				using (var recuperationNotesDeFrais = new NotesDeFrais.RecuperationNotesDeFrais(afiltre)) {
					recuperationNotesDeFrais.PreviewNotesDeFrais();
					recuperationNotesDeFrais.SendRequest();
					aValue = recuperationNotesDeFrais.Result();
				}
				return;
			} catch (Exception e) {
				LogFactory.Fatal("LectureDesNotesDeFraisSee failed", e);
				aValue = "";
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// Uses RecuperationEvenement as LectureDesEvenementsSee does, but prepares it with
		/// MarqueEtRecuperationFichier instead of PreviewEvenement.
		/// </summary>
		public static void MarqueEtRecuperationFichier(
		[MarshalAs(UnmanagedType.BStr)] string tokenSession,
		[MarshalAs(UnmanagedType.BStr)] string afiltre,
		[MarshalAs(UnmanagedType.BStr)] out string aValue) {

			try {
				SessionManager.LoadSession(tokenSession);
				using (var marqueEtRecuperationFichier = new Evenements.RecuperationEvenement(afiltre)) {
					marqueEtRecuperationFichier.MarqueEtRecuperationFichier();
					marqueEtRecuperationFichier.SendRequest();
					aValue = marqueEtRecuperationFichier.Result();
				}
				return;
			} catch (Exception e) {
				LogFactory.Fatal("MarqueEtRecuperationFichier failed", e);
				aValue = "";
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// Uses RecuperationElementsVariablesPaie as the reading call does, but prepares it with
		/// MarqueEtRecuperationFichier.
		/// </summary>
		public static void MarqueEtRecuperationFichierElementVariablePaie(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string afiltre,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {

			try {
				SessionManager.LoadSession(tokenSession);
				using (var marqueEtRecuperationFichier = new ElementVariablePaie.RecuperationElementsVariablesPaie(afiltre)) {
					marqueEtRecuperationFichier.MarqueEtRecuperationFichier();
					marqueEtRecuperationFichier.SendRequest();
					aValue = marqueEtRecuperationFichier.Result();
				}
				return;
			} catch (Exception e) {
				LogFactory.Fatal("MarqueEtRecuperationFichierElementVariablePaie failed", e);
				aValue = "";
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// Uses RecuperationNotesDeFrais as the reading call does, but prepares it with
		/// MarqueEtRecuperationFichier.
		/// </summary>
		public static void MarqueEtRecuperationFichierNotesDeFraisPaie(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string afiltre,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {

			try {
				SessionManager.LoadSession(tokenSession);
				using (var marqueEtRecuperationFichier = new NotesDeFrais.RecuperationNotesDeFrais(afiltre)) {
					marqueEtRecuperationFichier.MarqueEtRecuperationFichier();
					marqueEtRecuperationFichier.SendRequest();
					aValue = marqueEtRecuperationFichier.Result();
				}
				return;
			} catch (Exception e) {
				LogFactory.Fatal("MarqueEtRecuperationFichierNotesDeFrais failed", e);
				aValue = "";
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// Prepares RecuperationDossierSalarie with PreviewDossierSalarie before sending.
		/// </summary>
		public static void LectureDesDossiersSalariesSee(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string afiltre,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {

			try {
				SessionManager.LoadSession(tokenSession);
				using (var recuperationDossierSalarie = new DossiersSalaries.RecuperationDossierSalarie(afiltre)) {
					recuperationDossierSalarie.PreviewDossierSalarie();
					recuperationDossierSalarie.SendRequest();
					aValue = recuperationDossierSalarie.Result();
				}
				return;
			} catch (Exception e) {
				LogFactory.Fatal("LectureDesDossierSalarieSee failed", e);
				aValue = "";
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// Same class as LectureDesDossiersSalariesSee, prepared with
		/// RecuperationFichierDossierSalarie instead. Both log failures under the same
		/// LectureDesDossierSalarieSee label.
		/// </summary>
		public static void RecuperationDesFichiersDossiersSalariesSee(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string afiltre,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {

			try {
				SessionManager.LoadSession(tokenSession);
				using (var marqueEtRecuperationFichier = new DossiersSalaries.RecuperationDossierSalarie(afiltre)) {
					marqueEtRecuperationFichier.RecuperationFichierDossierSalarie();
					marqueEtRecuperationFichier.SendRequest();
					aValue = marqueEtRecuperationFichier.Result();
				}
				return;
			} catch (Exception e) {
				LogFactory.Fatal("LectureDesDossierSalarieSee failed", e);
				aValue = "";
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// Loads no session and has no out value. The URL, file name and server type go straight to
		/// TraitementDivers.DownloadMyFile, and any failure is only logged.
		/// </summary>
		public static void DownloadFile(
			[MarshalAs(UnmanagedType.BStr)] string aFileUrl,
			[MarshalAs(UnmanagedType.BStr)] string aFileName,
			 int aTypeServeur) {

			try {
				LogFactory.Debug("DownloadFile => Call DownloadMyFile()");
				TraitementDivers lTraitementDivers = new TraitementDivers();
				lTraitementDivers.DownloadMyFile(aFileUrl, aFileName, aTypeServeur);
				return;
			} catch (Exception e) {
				LogFactory.Fatal("DownloadFile failed", e);
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// RecupereDroitSee prepares the call before SendRequest, and the result comes back through
		/// aValue like the reading calls.
		/// </summary>
		public static void OptionSee(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string afiltre,
			[MarshalAs(UnmanagedType.BStr)] out string aValue) {

			try {
				SessionManager.LoadSession(tokenSession);
				using (var _RecuperationDroitSee = new DroitSee.RecuperationDroitSee(afiltre)) {
					_RecuperationDroitSee.RecupereDroitSee();
					_RecuperationDroitSee.SendRequest();
					aValue = _RecuperationDroitSee.Result();
				}
				return;
			} catch (Exception e) {
				LogFactory.Fatal("Recupération Droit SEE failed", e);
				aValue = "";
			} finally {
				LogFactory.Free();
			}
		}

		/// <summary>
		/// Calls companyDelete.DeleteCompany directly, with no SendRequest or Result, and returns
		/// nothing to the caller. Failures are only logged.
		/// </summary>
		public static void DeleteCompany(
			[MarshalAs(UnmanagedType.BStr)] string tokenSession,
			[MarshalAs(UnmanagedType.BStr)] string afiltre) {

			try {
				SessionManager.LoadSession(tokenSession);
				using (var _RecuperationCompanyDelete = new CompanyDelete.companyDelete(afiltre)) {
					_RecuperationCompanyDelete.DeleteCompany();
				}
				return;
			} catch (Exception e) {
				LogFactory.Fatal("DeleteCompany failed", e);
			} finally {
				LogFactory.Free();
			}
		}
	}
}
