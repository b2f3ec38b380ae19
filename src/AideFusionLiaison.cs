/*
 * Help window for the attachment dialog. It is a fixed-size, non-resizable form centred on its
 * parent, with one label of explanatory text and a Fermer button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeeConnector {
	/// <summary>
	/// Aide de la fenêtre de rattachement : ce qui distingue une Liaison d'une Fusion.
	/// </summary>
	public class AideFusionLiaison : Form {
		public AideFusionLiaison() {
			Text = "Aide Liaison / Fusion";
			ClientSize = new Size(420, 210);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			var lTexte = new Label {
				Location = new Point(12, 12),
				Size = new Size(396, 150),
				Text = "Liaison : la société de paie devient une nouvelle société du portail, rattachée pour la facturation "
					+ "à la société choisie. Elle a ses propres clés et un référent à renseigner.\n\n"
					+ "Fusion : la société de paie rejoint la société choisie du portail ; ses salariés sont regroupés "
					+ "avec ceux de cette société, dont les clés sont reprises."
			};
			var lFermer = new Button { Text = "Fermer", Location = new Point(321, 172), Size = new Size(87, 28), DialogResult = DialogResult.OK };
			// Closing on click lets the button work whether the form was opened with Show or
			// ShowDialog. With ShowDialog, its DialogResult alone would already close the form.
			lFermer.Click += (aSender, aArgs) => Close();
			Controls.Add(lTexte);
			Controls.Add(lFermer);
			// Enter presses Fermer.
			AcceptButton = lFermer;
		}
	}
}
