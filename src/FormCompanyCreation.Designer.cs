namespace SeeConnector
{
    partial class FormCompanyCreation
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCompanyCreation));
            this.btnCreer = new System.Windows.Forms.Button();
            this.btnAnnuler = new System.Windows.Forms.Button();
            this.TxtSociete = new System.Windows.Forms.TextBox();
            this.LblNomSociete = new System.Windows.Forms.Label();
            this.LblTypeCreation = new System.Windows.Forms.Label();
            this.cbbTypeCreation = new System.Windows.Forms.ComboBox();
            this.lclclesee = new System.Windows.Forms.Label();
            this.txtclesee = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.LblSexeReferent = new System.Windows.Forms.Label();
            this.cbxSexe = new System.Windows.Forms.ComboBox();
            this.txtTelephone = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPrenom = new System.Windows.Forms.TextBox();
            this.LblPrenomReferent = new System.Windows.Forms.Label();
            this.txtNom = new System.Windows.Forms.TextBox();
            this.LblNomReferent = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.LblEmailReferent = new System.Windows.Forms.Label();
            this.cbbCleSee = new System.Windows.Forms.ComboBox();
            this.lblFirstCleSee = new System.Windows.Forms.Label();
            this.aidefusionliaison = new System.Windows.Forms.ToolTip(this.components);
            this.btnaide = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCreer
            // 
            this.btnCreer.BackColor = System.Drawing.SystemColors.Highlight;
            this.btnCreer.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnCreer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCreer.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreer.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCreer.Location = new System.Drawing.Point(284, 566);
            this.btnCreer.Name = "btnCreer";
            this.btnCreer.Size = new System.Drawing.Size(93, 33);
            this.btnCreer.TabIndex = 7;
            this.btnCreer.Text = "Créer";
            this.btnCreer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCreer.UseVisualStyleBackColor = false;
            this.btnCreer.Click += new System.EventHandler(this.Creer_click);
            // 
            // btnAnnuler
            // 
            this.btnAnnuler.FlatAppearance.BorderColor = System.Drawing.SystemColors.Highlight;
            this.btnAnnuler.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btnAnnuler.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btnAnnuler.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAnnuler.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAnnuler.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btnAnnuler.Location = new System.Drawing.Point(383, 566);
            this.btnAnnuler.Name = "btnAnnuler";
            this.btnAnnuler.Size = new System.Drawing.Size(93, 33);
            this.btnAnnuler.TabIndex = 8;
            this.btnAnnuler.Text = "Annuler";
            this.btnAnnuler.UseVisualStyleBackColor = true;
            this.btnAnnuler.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // TxtSociete
            // 
            this.TxtSociete.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.TxtSociete.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtSociete.Enabled = false;
            this.TxtSociete.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtSociete.ForeColor = System.Drawing.SystemColors.Highlight;
            this.TxtSociete.Location = new System.Drawing.Point(19, 163);
            this.TxtSociete.Name = "TxtSociete";
            this.TxtSociete.Size = new System.Drawing.Size(440, 29);
            this.TxtSociete.TabIndex = 1;
            // 
            // LblNomSociete
            // 
            this.LblNomSociete.AutoSize = true;
            this.LblNomSociete.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblNomSociete.ForeColor = System.Drawing.SystemColors.Highlight;
            this.LblNomSociete.Location = new System.Drawing.Point(22, 135);
            this.LblNomSociete.Name = "LblNomSociete";
            this.LblNomSociete.Size = new System.Drawing.Size(106, 21);
            this.LblNomSociete.TabIndex = 5;
            this.LblNomSociete.Text = "Nom Société :";
            // 
            // LblTypeCreation
            // 
            this.LblTypeCreation.AutoSize = true;
            this.LblTypeCreation.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblTypeCreation.ForeColor = System.Drawing.SystemColors.Highlight;
            this.LblTypeCreation.Location = new System.Drawing.Point(15, 71);
            this.LblTypeCreation.Name = "LblTypeCreation";
            this.LblTypeCreation.Size = new System.Drawing.Size(146, 21);
            this.LblTypeCreation.TabIndex = 15;
            this.LblTypeCreation.Text = "Type de la création :";
            // 
            // cbbTypeCreation
            // 
            this.cbbTypeCreation.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbbTypeCreation.ForeColor = System.Drawing.SystemColors.Highlight;
            this.cbbTypeCreation.FormattingEnabled = true;
            this.cbbTypeCreation.Items.AddRange(new object[] {
            "Liaison",
            "Fusion"});
            this.cbbTypeCreation.Location = new System.Drawing.Point(19, 99);
            this.cbbTypeCreation.Name = "cbbTypeCreation";
            this.cbbTypeCreation.Size = new System.Drawing.Size(440, 29);
            this.cbbTypeCreation.TabIndex = 16;
            this.aidefusionliaison.SetToolTip(this.cbbTypeCreation, resources.GetString("cbbTypeCreation.ToolTip"));
            this.cbbTypeCreation.SelectedIndexChanged += new System.EventHandler(this.cbbTypeCreation_SelectedIndexChanged);
            // 
            // lclclesee
            // 
            this.lclclesee.AutoSize = true;
            this.lclclesee.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lclclesee.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lclclesee.Location = new System.Drawing.Point(15, 7);
            this.lclclesee.Name = "lclclesee";
            this.lclclesee.Size = new System.Drawing.Size(116, 21);
            this.lclclesee.TabIndex = 17;
            this.lclclesee.Text = "Identifiant SEE :";
            // 
            // txtclesee
            // 
            this.txtclesee.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtclesee.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtclesee.ForeColor = System.Drawing.SystemColors.Highlight;
            this.txtclesee.Location = new System.Drawing.Point(19, 70);
            this.txtclesee.Name = "txtclesee";
            this.txtclesee.Size = new System.Drawing.Size(440, 29);
            this.txtclesee.TabIndex = 18;
            this.txtclesee.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.LblSexeReferent);
            this.groupBox1.Controls.Add(this.cbxSexe);
            this.groupBox1.Controls.Add(this.txtTelephone);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtPrenom);
            this.groupBox1.Controls.Add(this.LblPrenomReferent);
            this.groupBox1.Controls.Add(this.txtNom);
            this.groupBox1.Controls.Add(this.LblNomReferent);
            this.groupBox1.Controls.Add(this.txtEmail);
            this.groupBox1.Controls.Add(this.LblEmailReferent);
            this.groupBox1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.groupBox1.Location = new System.Drawing.Point(15, 202);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(461, 346);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Référent";
            // 
            // LblSexeReferent
            // 
            this.LblSexeReferent.AutoSize = true;
            this.LblSexeReferent.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblSexeReferent.Location = new System.Drawing.Point(34, 89);
            this.LblSexeReferent.Name = "LblSexeReferent";
            this.LblSexeReferent.Size = new System.Drawing.Size(64, 21);
            this.LblSexeReferent.TabIndex = 24;
            this.LblSexeReferent.Text = "Civilité :";
            // 
            // cbxSexe
            // 
            this.cbxSexe.Enabled = false;
            this.cbxSexe.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbxSexe.ForeColor = System.Drawing.SystemColors.Highlight;
            this.cbxSexe.FormattingEnabled = true;
            this.cbxSexe.Items.AddRange(new object[] {
            "Madame",
            "Monsieur"});
            this.cbxSexe.Location = new System.Drawing.Point(33, 117);
            this.cbxSexe.Name = "cbxSexe";
            this.cbxSexe.Size = new System.Drawing.Size(404, 29);
            this.cbxSexe.TabIndex = 17;
            // 
            // txtTelephone
            // 
            this.txtTelephone.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtTelephone.Enabled = false;
            this.txtTelephone.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTelephone.ForeColor = System.Drawing.SystemColors.Highlight;
            this.txtTelephone.Location = new System.Drawing.Point(33, 306);
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.Size = new System.Drawing.Size(404, 29);
            this.txtTelephone.TabIndex = 20;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(34, 278);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(169, 21);
            this.label5.TabIndex = 23;
            this.label5.Text = "Numéro de téléphone :";
            // 
            // txtPrenom
            // 
            this.txtPrenom.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtPrenom.Enabled = false;
            this.txtPrenom.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPrenom.ForeColor = System.Drawing.SystemColors.Highlight;
            this.txtPrenom.Location = new System.Drawing.Point(34, 242);
            this.txtPrenom.Name = "txtPrenom";
            this.txtPrenom.Size = new System.Drawing.Size(403, 29);
            this.txtPrenom.TabIndex = 19;
            // 
            // LblPrenomReferent
            // 
            this.LblPrenomReferent.AutoSize = true;
            this.LblPrenomReferent.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblPrenomReferent.Location = new System.Drawing.Point(34, 214);
            this.LblPrenomReferent.Name = "LblPrenomReferent";
            this.LblPrenomReferent.Size = new System.Drawing.Size(72, 21);
            this.LblPrenomReferent.TabIndex = 22;
            this.LblPrenomReferent.Text = "Prénom :";
            // 
            // txtNom
            // 
            this.txtNom.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtNom.Enabled = false;
            this.txtNom.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNom.ForeColor = System.Drawing.SystemColors.Highlight;
            this.txtNom.Location = new System.Drawing.Point(33, 181);
            this.txtNom.Name = "txtNom";
            this.txtNom.Size = new System.Drawing.Size(404, 29);
            this.txtNom.TabIndex = 18;
            // 
            // LblNomReferent
            // 
            this.LblNomReferent.AutoSize = true;
            this.LblNomReferent.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblNomReferent.Location = new System.Drawing.Point(34, 153);
            this.LblNomReferent.Name = "LblNomReferent";
            this.LblNomReferent.Size = new System.Drawing.Size(52, 21);
            this.LblNomReferent.TabIndex = 21;
            this.LblNomReferent.Text = "Nom :";
            // 
            // txtEmail
            // 
            this.txtEmail.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtEmail.Enabled = false;
            this.txtEmail.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmail.ForeColor = System.Drawing.SystemColors.Highlight;
            this.txtEmail.Location = new System.Drawing.Point(34, 53);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(403, 29);
            this.txtEmail.TabIndex = 16;
            // 
            // LblEmailReferent
            // 
            this.LblEmailReferent.AutoSize = true;
            this.LblEmailReferent.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblEmailReferent.Location = new System.Drawing.Point(34, 25);
            this.LblEmailReferent.Name = "LblEmailReferent";
            this.LblEmailReferent.Size = new System.Drawing.Size(55, 21);
            this.LblEmailReferent.TabIndex = 15;
            this.LblEmailReferent.Text = "Email :";
            // 
            // cbbCleSee
            // 
            this.cbbCleSee.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbbCleSee.ForeColor = System.Drawing.SystemColors.Highlight;
            this.cbbCleSee.FormattingEnabled = true;
            this.cbbCleSee.Location = new System.Drawing.Point(19, 34);
            this.cbbCleSee.Name = "cbbCleSee";
            this.cbbCleSee.Size = new System.Drawing.Size(440, 29);
            this.cbbCleSee.TabIndex = 20;
            this.cbbCleSee.Visible = false;
            this.cbbCleSee.SelectedIndexChanged += new System.EventHandler(this.cbbCleSee_SelectedIndexChanged);
            // 
            // lblFirstCleSee
            // 
            this.lblFirstCleSee.AutoSize = true;
            this.lblFirstCleSee.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirstCleSee.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblFirstCleSee.Location = new System.Drawing.Point(14, 37);
            this.lblFirstCleSee.Name = "lblFirstCleSee";
            this.lblFirstCleSee.Size = new System.Drawing.Size(404, 21);
            this.lblFirstCleSee.TabIndex = 21;
            this.lblFirstCleSee.Text = "Identifiant indiqué dans le mail \'Suite à votre commande\'";
            this.lblFirstCleSee.Visible = false;
            // 
            // aidefusionliaison
            // 
            this.aidefusionliaison.ShowAlways = true;
            this.aidefusionliaison.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.aidefusionliaison.ToolTipTitle = "Aide Liaison / Fusion";
            this.aidefusionliaison.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            // 
            // btnaide
            // 
            this.btnaide.ImageIndex = 0;
            this.btnaide.ImageList = this.imageList1;
            this.btnaide.Location = new System.Drawing.Point(449, 5);
            this.btnaide.Margin = new System.Windows.Forms.Padding(0);
            this.btnaide.Name = "btnaide";
            this.btnaide.Size = new System.Drawing.Size(25, 25);
            this.btnaide.TabIndex = 22;
            this.btnaide.UseVisualStyleBackColor = true;
            this.btnaide.Click += new System.EventHandler(this.btnaide_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Aide.png");
            // 
            // FormCompanyCreation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.HighlightText;
            this.ClientSize = new System.Drawing.Size(488, 610);
            this.Controls.Add(this.btnaide);
            this.Controls.Add(this.lblFirstCleSee);
            this.Controls.Add(this.cbbCleSee);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtclesee);
            this.Controls.Add(this.lclclesee);
            this.Controls.Add(this.cbbTypeCreation);
            this.Controls.Add(this.LblTypeCreation);
            this.Controls.Add(this.TxtSociete);
            this.Controls.Add(this.LblNomSociete);
            this.Controls.Add(this.btnAnnuler);
            this.Controls.Add(this.btnCreer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCompanyCreation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fenêtre de rattachement des sociétés";
            this.TransparencyKey = System.Drawing.Color.Black;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCompanyCreation_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCreer;
        private System.Windows.Forms.Button btnAnnuler;
        private System.Windows.Forms.TextBox TxtSociete;
        private System.Windows.Forms.Label LblNomSociete;
        private System.Windows.Forms.Label LblTypeCreation;
        private System.Windows.Forms.ComboBox cbbTypeCreation;
        private System.Windows.Forms.Label lclclesee;
        private System.Windows.Forms.TextBox txtclesee;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label LblSexeReferent;
        private System.Windows.Forms.ComboBox cbxSexe;
        private System.Windows.Forms.TextBox txtTelephone;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtPrenom;
        private System.Windows.Forms.Label LblPrenomReferent;
        private System.Windows.Forms.TextBox txtNom;
        private System.Windows.Forms.Label LblNomReferent;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label LblEmailReferent;
        private System.Windows.Forms.ComboBox cbbCleSee;
        private System.Windows.Forms.Label lblFirstCleSee;
        private System.Windows.Forms.ToolTip aidefusionliaison;
        private System.Windows.Forms.Button btnaide;
        private System.Windows.Forms.ImageList imageList1;
    }
}
