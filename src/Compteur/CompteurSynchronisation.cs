/*
 * Sends a batch of leave counters to the remote service with a PATCH and builds one result per
 * counter. GetBody pairs each input counter with its outbound CompteurToSend, stamped with the
 * session's company GUID and the remote company id. GetOneObjectResult later reads the input half
 * of a pair to recover IdSalariePaie. ProcessObjectResult turns the response code into CodeRetour
 * or a translated message. The three progress overrides share FormProgress, which InitProgressBar
 * must create first.
 */
using log4net;
using System;
using System.Collections.Generic;

namespace SeeConnector.Compteur
{
	internal class CompteurSynchronisation : ApiCallWithAuthentification {
		protected override string Method { get; set; } = "admin/leavevacationright";
		protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Patch;
		protected override Type InputType { get; } = typeof(ListCompteur);

		protected override Type ResponseType { get; set; } = typeof(ResponseSynchroCompteur);

		protected override Type ResultType { get; set;} = typeof(ResultatsSynchroCompteur);

		public CompteurSynchronisation(string aCompteur) : base(aCompteur) {
		}

		protected override object GetOneObjectResult(object OneResponse) {
			// A cast failure inside the try is only logged, and the partly filled result is still
			// returned.
			ApiCall.DataSendResult lListResultsSynchroCompteur = (ApiCall.DataSendResult)OneResponse;
			ResultSynchroCompteur resultSynchroCompteur = new ResultSynchroCompteur();
			try {
				ApiCall.InputDataSend lInputDataSend = lListResultsSynchroCompteur.DataSend;
				resultSynchroCompteur.IdSalariePaie = ((InputSynchroCompteur)lInputDataSend.InputData).IdSalariePaie;
				if (lListResultsSynchroCompteur.Result != null) {
					ResponseSynchroCompteur responseSynchroCompteur = (ResponseSynchroCompteur)lListResultsSynchroCompteur.Result;
					resultSynchroCompteur.CodeRetour = responseSynchroCompteur.Code;
				}
				else {
					// A pair with no response gets CodeRetour -1.
					resultSynchroCompteur.CodeRetour = -1;
				}
			}
			catch {
				LogFactory.Debug("Erreur Synchronisation One Compteur");
			}
			return resultSynchroCompteur;
		}

		protected override object ProcessObjectResult(object objectResult, object OneResponse) {
			// Here objectResult is read as the DataSendResult pair, and OneResponse as a
			// ResultSynchroCompteur, the type GetOneObjectResult builds.
			ApiCall.DataSendResult resultManager = (ApiCall.DataSendResult)objectResult;
			ResultSynchroCompteur result = (ResultSynchroCompteur)OneResponse;
			ResponseSynchroCompteur responseSynchroCompteur = (ResponseSynchroCompteur)resultManager.Result;
			if (responseSynchroCompteur.Code == 2000) {
				result.CodeRetour = responseSynchroCompteur.Code;
			}
			else {
				// For any code other than 2000, the message comes from ErrorTranslator, keyed by
				// this class's type and the code.
				result.Message = ErrorTranslator.GetErrorMessage(GetType(), responseSynchroCompteur.Code);
			}
			return result;
		}

		protected override object GetBody() {
			List<ApiCall.InputDataSend> lInputDataSend = new List<ApiCall.InputDataSend>();
			foreach (InputSynchroCompteur lInputSynchroCompteur in (List<InputSynchroCompteur>)inputData) {
				CompteurToSend lCompteur = new CompteurToSend();
				lCompteur.SetObjetCompteur(lInputSynchroCompteur, SessionManager.GetCurrentSession().SocieteGUID, MyAuthentification.companyConfig.IdSocieteSEE);
				// Keeping the input next to its outbound body lets each response be traced back to
				// its employee.
				lInputDataSend.Add(new ApiCall.InputDataSend(lInputSynchroCompteur, lCompteur));
			}
			return lInputDataSend;
		}

		protected override void InitProgressBar(int nbItems = 100) {
			FormProgress = new ProgressBarForm();
			FormProgress.OpenProgress();
			InitProgress("Synchronisation des compteurs", "Synchronisation des compteurs", 0, nbItems);
		}
		protected override void UpdateProgressBar(int currentIndex, int nbItems) {
			// Example: item 3 of 10 shows "Synchronisation des compteurs : 3 sur 10" and moves the
			// bar to 3 in a 0 to 10 range.
			UpdateProgress("Synchronisation des compteurs", "Synchronisation des compteurs : " + currentIndex + " sur " + nbItems, currentIndex);
		}
		protected override void FinishProgressBar() {
			FormProgress.CloseProgress();
		}
	}
}
