using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace SeeConnector {
	/// <summary>
	/// Journal de la bibliothèque (log4net), dans SeeConnector.log du dossier temporaire de
	/// l'utilisateur. Les lignes Debug ne sont écrites que si la session force le journal ; Fatal
	/// l'est toujours. Free, appelé à la fin de chaque point d'entrée, vide et libère le fichier.
	/// </summary>
	public static class LogFactory {
		private const string nomRepository = "SeeConnector";

		private static Hierarchy repository;

		private static ILog logger;

		private static ILog GetLogger() {
			if (logger == null) {
				if (repository == null) {
					repository = (Hierarchy)LogManager.CreateRepository(nomRepository);
				}
				var lLayout = new PatternLayout("%date %-5level %message%newline");
				lLayout.ActivateOptions();
				var lAppender = new FileAppender {
					File = Path.Combine(Path.GetTempPath(), "SeeConnector.log"),
					AppendToFile = true,
					Layout = lLayout,
					LockingModel = new FileAppender.MinimalLock()
				};
				lAppender.ActivateOptions();
				repository.ResetConfiguration();
				repository.Root.AddAppender(lAppender);
				repository.Root.Level = Level.All;
				repository.Configured = true;
				logger = LogManager.GetLogger(nomRepository, "SeeConnector");
			}
			return logger;
		}

		private static bool DebugForce() {
			Session lSession = SessionManager.GetCurrentSession();
			return lSession != null && lSession.ForceLog;
		}

		public static void Debug(string aMessage) {
			if (DebugForce()) {
				GetLogger().Debug(aMessage);
			}
		}

		public static void Debug(string aMessage, Exception aException) {
			if (DebugForce()) {
				GetLogger().Debug(aMessage, aException);
			}
		}

		public static void Fatal(string aMessage, Exception aException) {
			GetLogger().Fatal(aMessage, aException);
		}

		public static void Free() {
			if (logger != null) {
				repository.Shutdown();
				logger = null;
			}
		}
	}
}
