// Stand-in for the HR portal (a server that can't be had here): starts it on 127.0.0.1.
// Usage: mono PortailSEE.exe PORT DATA_FILE [PAGE_SIZE] (the previews' page size, 50 by default)
using System;
using System.Threading;

namespace PortailSEE {
	public static class Program {
		public static void Main(string[] args) {
			var lPortail = new Portail(args[1]);
			if (args.Length > 2) {
				lPortail.taillePage = int.Parse(args[2]);
			}
			lPortail.Demarre(int.Parse(args[0]));
			Console.WriteLine("Portail de test sur http://127.0.0.1:" + args[0] + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
