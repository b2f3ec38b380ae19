using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SeeConnector {
	/// <summary>
	/// Verbe HTTP d'un appel au portail.
	/// </summary>
	public enum TypeHttpRequest {
		Get,
		Post,
		Patch
	}

	/// <summary>
	/// -- REPONSE JSON --
	/// Partie commune des réponses du portail : { "code": 2000, ... } (2000 = succès).
	/// </summary>
	public class GenericResponse {
		public int Code { get; set; }
	}

	/// <summary>
	/// -- REPONSE XML --
	/// Partie commune des résultats rendus au logiciel de paie.
	/// </summary>
	public class GenericResult {
		public int CodeRetour;
		public string Message;
	}

	/// <summary>
	/// Appel REST au portail : lit l'entrée XML du logiciel de paie, envoie le JSON que donne GetBody
	/// et rend le résultat en XML. Quand GetBody rend une liste d'InputDataSend, une requête part par
	/// élément et les résultats sont rassemblés dans une liste de type ResultType.
	/// </summary>
	public abstract class ApiCall : IDisposable {
		/// <summary>
		/// Un élément à envoyer : l'entrée du logiciel de paie et l'objet JSON qui en est tiré.
		/// </summary>
		public class InputDataSend {
			public object InputData;
			public object DataToSend;

			public InputDataSend(object aInputData, object aDataToSend) {
				InputData = aInputData;
				DataToSend = aDataToSend;
			}
		}

		/// <summary>
		/// Un élément envoyé et la réponse du portail (null quand l'envoi a échoué).
		/// </summary>
		public class DataSendResult {
			public InputDataSend DataSend;
			public object Result;
		}

		protected object inputData;

		protected ProgressBarForm FormProgress;

		/// <summary>
		/// Jeton du portail envoyé avec la requête, quand il y en a un.
		/// </summary>
		protected string tokenPortail;

		private object resultat;

		protected abstract string Method { get; set; }
		protected abstract TypeHttpRequest TypeRequest { get; }
		protected abstract Type InputType { get; }
		protected abstract Type ResponseType { get; set; }
		protected abstract Type ResultType { get; set; }

		protected abstract object GetBody();
		protected abstract object GetOneObjectResult(object OneResponse);
		protected abstract object ProcessObjectResult(object objectResult, object OneResponse);

		protected virtual void InitProgressBar(int nbItems = 100) {
		}
		protected virtual void UpdateProgressBar(int currentIndex, int nbItems) {
		}
		protected virtual void FinishProgressBar() {
		}

		public ApiCall(string aInput) {
			using (var lReader = new StringReader(aInput)) {
				inputData = new XmlSerializer(InputType).Deserialize(lReader);
			}
		}

		public ApiCall(object aInput) {
			inputData = aInput;
		}

		public T TransformInputStringToObject<T>(string aInput) {
			using (var lReader = new StringReader(aInput)) {
				return TraitementDivers.DeserializeXML<T>(lReader);
			}
		}

		protected void InitProgress(string aTitre, string aTexte, int aMin, int aMax) {
			FormProgress.barre.Minimum = aMin;
			FormProgress.barre.Maximum = aMax;
			UpdateProgress(aTitre, aTexte, aMin);
		}

		protected void UpdateProgress(string aTitre, string aTexte, int aValeur) {
			FormProgress.Text = aTitre;
			FormProgress.texte.Text = aTexte;
			FormProgress.barre.Value = aValeur;
			Application.DoEvents();
		}

		public virtual void SendRequest() {
			object lBody = GetBody();
			if (lBody is List<InputDataSend> lListe) {
				var lResultats = (IList)Activator.CreateInstance(ResultType);
				InitProgressBar(lListe.Count);
				for (int i = 0; i < lListe.Count; i++) {
					UpdateProgressBar(i + 1, lListe.Count);
					var lDataSendResult = new DataSendResult { DataSend = lListe[i] };
					try {
						lDataSendResult.Result = Envoie(lListe[i].DataToSend);
					} catch (Exception e) {
						LogFactory.Fatal("Envoi de l'élément " + (i + 1) + " à " + Method + " échoué", e);
					}
					object lResultat = GetOneObjectResult(lDataSendResult);
					if (lDataSendResult.Result != null) {
						lResultat = ProcessObjectResult(lDataSendResult, lResultat);
					}
					lResultats.Add(lResultat);
				}
				FinishProgressBar();
				resultat = lResultats;
			} else {
				object lReponse = Envoie(lBody);
				resultat = ProcessObjectResult(GetOneObjectResult(lReponse), lReponse);
			}
		}

		/// <summary>
		/// Envoie une requête au portail du serveur de la session et lit sa réponse en ResponseType.
		/// </summary>
		private object Envoie(object aBody) {
			string lUrl = SessionManager.GetUrlPortail(SessionManager.GetEnv()) + Method;
			var lSerializer = new JavaScriptSerializer();
			using (var lClient = new HttpClient())
			using (var lRequete = new HttpRequestMessage(new HttpMethod(TypeRequest.ToString().ToUpperInvariant()), lUrl)) {
				if (tokenPortail != null) {
					lRequete.Headers.Authorization = new AuthenticationHeaderValue("Bearer", tokenPortail);
				}
				if (TypeRequest != TypeHttpRequest.Get) {
					string lJson = lSerializer.Serialize(aBody);
					LogFactory.Debug(lRequete.Method + " " + lUrl + " : " + lJson);
					lRequete.Content = new StringContent(lJson, Encoding.UTF8, "application/json");
				} else {
					LogFactory.Debug("GET " + lUrl);
				}
				using (HttpResponseMessage lReponse = lClient.SendAsync(lRequete).GetAwaiter().GetResult()) {
					string lTexte = lReponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					LogFactory.Debug("Réponse " + (int)lReponse.StatusCode + " : " + lTexte);
					return lSerializer.Deserialize(lTexte, ResponseType);
				}
			}
		}

		/// <summary>
		/// Le résultat en XML, ou la chaîne elle-même quand l'appel rend une chaîne.
		/// </summary>
		public string Result() {
			if (resultat == null) {
				return "";
			}
			if (resultat is string lChaine) {
				return lChaine;
			}
			using (var lWriter = new StringWriter()) {
				new XmlSerializer(resultat.GetType()).Serialize(lWriter, resultat);
				return lWriter.ToString();
			}
		}

		public virtual void Dispose() {
			FormProgress?.Dispose();
		}
	}

	/// <summary>
	/// Appel fait au nom de la société de la session : elle est chargée à la construction, et
	/// s'authentifie auprès du portail avant la requête. Sans société enregistrée (première
	/// liaison), la requête part sans jeton.
	/// </summary>
	public abstract class ApiCallWithAuthentification : ApiCall {
		protected Authentification MyAuthentification = new Authentification();

		public ApiCallWithAuthentification(string aInput) : base(aInput) {
		}

		public ApiCallWithAuthentification(object aInput) : base(aInput) {
		}

		public override void SendRequest() {
			if (MyAuthentification.companyConfig != null) {
				tokenPortail = MyAuthentification.DonneJeton();
			}
			base.SendRequest();
		}

		public override void Dispose() {
			MyAuthentification.Dispose();
			base.Dispose();
		}
	}
}
