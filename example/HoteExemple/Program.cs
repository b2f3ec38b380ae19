// Example host: does the payroll program's part, and no more. It calls the SeeConnectorCall entry
// point named by its first argument with the next arguments (an argument @file passes that file's
// text, ints are passed as numbers) and prints the out values.
// Usage: mono HoteExemple.exe ENTRY_POINT [ARG ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SeeConnector;

namespace HoteExemple {
	public static class Program {
		[STAThread]
		public static int Main(string[] args) {
			// Le logiciel de paie a son dossier AppData, où la bibliothèque garde ses sociétés.
			Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppData"));
			MethodInfo lMethode = typeof(SeeConnectorCall).GetMethod(args[0], BindingFlags.Public | BindingFlags.Static);
			if (lMethode == null) {
				Console.Error.WriteLine("Point d'entrée inconnu : " + args[0]);
				return 2;
			}
			ParameterInfo[] lParametres = lMethode.GetParameters();
			var lValeurs = new object[lParametres.Length];
			int lArgument = 1;
			for (int i = 0; i < lParametres.Length; i++) {
				if (lParametres[i].IsOut) {
					continue;
				}
				string lTexte = args[lArgument++];
				if (lTexte.StartsWith("@")) {
					lTexte = File.ReadAllText(lTexte.Substring(1));
				}
				lValeurs[i] = lParametres[i].ParameterType == typeof(int) ? (object)int.Parse(lTexte) : lTexte;
			}
			lMethode.Invoke(null, lValeurs);
			foreach (ParameterInfo lParametre in lParametres.Where(p => p.IsOut)) {
				Console.WriteLine(lParametre.Name + " = " + lValeurs[lParametre.Position]);
			}
			return 0;
		}
	}
}
