/*
 * Sends a batch of employees to the remote service with a PATCH and collects the remote user id
 * for each. GetBody pairs each input employee with a SalarieToSend built for the session's company
 * GUID and the remote company id. GetOneObjectResult uses the input half of each pair to set
 * IdSalariePaie and marks a missing response with CodeRetour -1. ProcessObjectResult reads idUser
 * from the response on code 2000, or a translated error otherwise. FormProgress is created by
 * InitProgressBar and used by the other two progress overrides.
 */
using log4net;
using System;
using System.Collections.Generic;

namespace SeeConnector.Salarie {
	internal class SalarieSynchronisation : ApiCallWithAuthentification {
		protected override string Method { get; set; } = "admin/user/userEmail";
		protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Patch;
		protected override Type InputType { get; } = typeof(ListSalarie);

		protected override Type ResponseType { get; set; } = typeof(ResponseSynchroSalarie);

		protected override Type ResultType { get; set; } = typeof(ResultatsSynchroSalarie);

		public SalarieSynchronisation(string input) : base(input) {
		}

		protected override object GetOneObjectResult(object OneResponse) {
			ApiCall.DataSendResult lListResultsSynchroSalarie = (ApiCall.DataSendResult)OneResponse;
			ResultSynchroSalarie resultSynchroSalarie = new ResultSynchroSalarie();
			try {
				ApiCall.InputDataSend lInputDataSend = lListResultsSynchroSalarie.DataSend;
				resultSynchroSalarie.IdSalariePaie = ((InputSynchroSalarie)lInputDataSend.InputData).IdSalariePaie;
				if (lListResultsSynchroSalarie.Result == null) {
					resultSynchroSalarie.CodeRetour = -1;
				}
			} catch {
				LogFactory.Debug("Erreur Synchronisation One Salarié");
			}
			return resultSynchroSalarie;
		}

		protected override object ProcessObjectResult(object objectResult, object OneResponse) {
			ApiCall.DataSendResult resultManager = (ApiCall.DataSendResult)objectResult;
			ResultSynchroSalarie result = (ResultSynchroSalarie)OneResponse;
			// The pair's Result must be non-null at this point, since Code is read from it
			// directly.
			ResponseSynchroSalarie lResponseSynchroSalarie = (ResponseSynchroSalarie)resultManager.Result;
			if (lResponseSynchroSalarie.Code == 2000) {
				object val;
				// The remote id is taken from the second message entry, which must be a
				// string-keyed dictionary. Without an idUser key, IdSEE stays unset.
				if (((Dictionary<string, object>)lResponseSynchroSalarie.message[1]).TryGetValue("idUser", out val)) {
					result.IdSEE = Convert.ToString(val);
				}
			} else {
				result.Message = ErrorTranslator.GetErrorMessage(GetType(), lResponseSynchroSalarie.Code);
			}
			return result;
		}

		protected override object GetBody() {
			List<ApiCall.InputDataSend> lInputDataSend = new List<ApiCall.InputDataSend>();
			foreach (InputSynchroSalarie lInputSynchroSalarie in (List<InputSynchroSalarie>)inputData) {
				SalarieToSend lSalarieToSend = new SalarieToSend();
				lSalarieToSend.SetObjetSalarie(lInputSynchroSalarie, SessionManager.GetCurrentSession().SocieteGUID, MyAuthentification.companyConfig.IdSocieteSEE);
				lInputDataSend.Add(new ApiCall.InputDataSend(lInputSynchroSalarie, lSalarieToSend));
			}
			return lInputDataSend;
		}

		protected override void InitProgressBar(int nbItems = 100) {
			FormProgress = new ProgressBarForm();
			FormProgress.OpenProgress();
			InitProgress("Synchronisation des salariés", "Synchronisation des salariés", 0, nbItems);
		}
		protected override void UpdateProgressBar(int currentIndex, int nbItems) {
			// Example: item 5 of 20 shows "Synchronisation des Salariés : 5 sur 20" with the bar
			// at 5.
			UpdateProgress("Synchronisation des salariés", "Synchronisation des Salariés : " + currentIndex + " sur " + nbItems, currentIndex);
		}
		protected override void FinishProgressBar() {
			FormProgress.CloseProgress();
		}
	}
}
