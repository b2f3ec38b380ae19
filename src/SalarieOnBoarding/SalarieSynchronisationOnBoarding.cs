/*
 * Sends a batch of onboarding employees to the same endpoint, and with the same PATCH, as the
 * regular employee synchronisation, but builds SalarieToSendOnBoarding bodies and onboarding
 * result types. Each input item is kept with its outbound body so GetOneObjectResult can copy
 * IdSalariePaie into the result. ProcessObjectResult then fills IdSEE from idUser on code 2000, or
 * a translated error message otherwise. The progress overrides share FormProgress, which is
 * created in InitProgressBar.
 */
using log4net;
using System;
using System.Collections.Generic;

namespace SeeConnector.SalarieOnBoarding {
	internal class SalarieSynchronisationOnBoarding : ApiCallWithAuthentification {
		protected override string Method { get; set; } = "admin/user/userEmail";
		protected override TypeHttpRequest TypeRequest { get; } = TypeHttpRequest.Patch;
		protected override Type InputType { get; } = typeof(ListSalarieOnBoarding);

		protected override Type ResponseType { get; set; } = typeof(ResponseSynchroSalarieOnBoarding);

		protected override Type ResultType { get; set; } = typeof(ResultatsSynchroSalarieOnBoarding);

		public SalarieSynchronisationOnBoarding(string input) : base(input) {
		}

		protected override object GetOneObjectResult(object OneResponse) {
			ApiCall.DataSendResult lListResultsSynchroSalarie = (ApiCall.DataSendResult)OneResponse;
			ResultSynchroSalarieOnBoarding resultSynchroSalarie = new ResultSynchroSalarieOnBoarding();
			try {
				ApiCall.InputDataSend lInputDataSend = lListResultsSynchroSalarie.DataSend;
				resultSynchroSalarie.IdSalariePaie = ((InputSynchroSalarieOnBoarding)lInputDataSend.InputData).IdSalariePaie;
				// Only a missing response sets CodeRetour, to -1; otherwise it is not set here.
				if (lListResultsSynchroSalarie.Result == null) {
					resultSynchroSalarie.CodeRetour = -1;
				}
			} catch {
				LogFactory.Debug("Erreur Synchronisation One Salarié");
			}
			return resultSynchroSalarie;
		}

		protected override object ProcessObjectResult(object objectResult, object OneResponse) {
			// objectResult holds the DataSendResult pair and OneResponse the per-item result. The
			// pair's Result must be non-null, since Code is read from it directly.
			ApiCall.DataSendResult resultManager = (ApiCall.DataSendResult)objectResult;
			ResultSynchroSalarieOnBoarding result = (ResultSynchroSalarieOnBoarding)OneResponse;
			ResponseSynchroSalarieOnBoarding lResponseSynchroSalarie = (ResponseSynchroSalarieOnBoarding)resultManager.Result;
			if (lResponseSynchroSalarie.Code == 2000) {
				object val;
				// idUser is looked up in message[1], the second entry, cast to a string-keyed
				// dictionary. A missing key leaves IdSEE unset.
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
			// An empty input list yields an empty list of pairs.
			foreach(InputSynchroSalarieOnBoarding lInput in (List<InputSynchroSalarieOnBoarding>)inputData) {
				SalarieToSendOnBoarding lSalarie = new SalarieToSendOnBoarding();
				lSalarie.SetObjetSalarie(lInput, SessionManager.GetCurrentSession().SocieteGUID, MyAuthentification.companyConfig.IdSocieteSEE);
				lInputDataSend.Add(new ApiCall.InputDataSend(lInput, lSalarie));
			}
			return lInputDataSend;
		}

		protected override void InitProgressBar(int nbItems = 100) {
			FormProgress = new ProgressBarForm();
			FormProgress.OpenProgress();
			InitProgress("Synchronisation des salariés", "Synchronisation des salariés", 0, nbItems);
		}
		protected override void UpdateProgressBar(int currentIndex, int nbItems) {
			UpdateProgress("Synchronisation des salariés", "Synchronisation des Salariés : " + currentIndex + " sur " + nbItems, currentIndex);
		}
		protected override void FinishProgressBar() {
			FormProgress.CloseProgress();
		}
	}
}
