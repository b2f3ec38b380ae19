using System.Drawing;
using System.Windows.Forms;

namespace SeeConnector {
	/// <summary>
	/// Fenêtre de progression d'un appel au portail : un titre, une ligne de texte et une barre.
	/// </summary>
	public class ProgressBarForm : Form {
		internal readonly Label texte = new Label { Location = new Point(12, 12), Size = new Size(360, 20) };
		internal readonly ProgressBar barre = new ProgressBar { Location = new Point(12, 40), Size = new Size(360, 23) };

		public ProgressBarForm() {
			ClientSize = new Size(384, 75);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			ControlBox = false;
			Controls.Add(texte);
			Controls.Add(barre);
		}

		public void OpenProgress() {
			Show();
			Application.DoEvents();
		}

		public void CloseProgress() {
			Close();
		}
	}
}
