// Stand-in for the HR portal (a server that can't be had here): starts it on 127.0.0.1.
// Usage: mono PortailSEE.exe PORT DATA_FILE
using System;
using System.Threading;

namespace PortailSEE {
	public static class Program {
		public static void Main(string[] args) {
			var lPortail = new Portail(args[1]);
			lPortail.Demarre(int.Parse(args[0]));
			Console.WriteLine("Portail de test sur http://127.0.0.1:" + args[0] + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
