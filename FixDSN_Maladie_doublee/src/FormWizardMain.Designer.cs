namespace FixDSN_Maladie_doublee
{
  partial class FormWizardMain
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWizardMain));
      this.wizardControl1 = new AeroWizard.WizardControl();
      this.wizardPageWelcome = new AeroWizard.WizardPage();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.wizardPageFolder = new AeroWizard.WizardPage();
      this.buttonBrowseFolder = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.listViewFolder = new System.Windows.Forms.ListView();
      this.columnHeaderRaisonSociale = new System.Windows.Forms.ColumnHeader();
      this.columnHeaderPath = new System.Windows.Forms.ColumnHeader();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.wizardPageDeclaration = new AeroWizard.WizardPage();
      this.label8 = new System.Windows.Forms.Label();
      this.labelTarget = new System.Windows.Forms.Label();
      this.buttonDeclarationNone = new System.Windows.Forms.Button();
      this.buttonDeclarationAll = new System.Windows.Forms.Button();
      this.checkedListBoxDeclaration = new System.Windows.Forms.CheckedListBox();
      this.labelDeclarations = new System.Windows.Forms.Label();
      this.wizardPageBulletins = new AeroWizard.WizardPage();
      this.buttonBulletinNone = new System.Windows.Forms.Button();
      this.buttonBulletinAll = new System.Windows.Forms.Button();
      this.checkedListBoxBulletins = new System.Windows.Forms.CheckedListBox();
      this.labelBulletins = new System.Windows.Forms.Label();
      this.wizardPageFixProposal = new AeroWizard.WizardPage();
      this.label4 = new System.Windows.Forms.Label();
      this.listViewCorrections = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.labelPropose = new System.Windows.Forms.Label();
      this.wizardPageSummary = new AeroWizard.WizardPage();
      this.label3 = new System.Windows.Forms.Label();
      this.linkLabelTargetDeclaration = new System.Windows.Forms.LinkLabel();
      this.buttonReport = new System.Windows.Forms.Button();
      this.labelSummary = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
      this.wizardPageWelcome.SuspendLayout();
      this.wizardPageFolder.SuspendLayout();
      this.wizardPageDeclaration.SuspendLayout();
      this.wizardPageBulletins.SuspendLayout();
      this.wizardPageFixProposal.SuspendLayout();
      this.wizardPageSummary.SuspendLayout();
      this.SuspendLayout();
      // 
      // wizardControl1
      // 
      this.wizardControl1.BackButtonToolTipText = "Page précédente";
      this.wizardControl1.BackColor = System.Drawing.Color.White;
      this.wizardControl1.CancelButtonText = "&Annuler";
      this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.wizardControl1.FinishButtonText = "&Terminer";
      this.wizardControl1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.wizardControl1.Location = new System.Drawing.Point(0, 0);
      this.wizardControl1.Name = "wizardControl1";
      this.wizardControl1.NextButtonText = "&Suivant";
      this.wizardControl1.Pages.Add(this.wizardPageWelcome);
      this.wizardControl1.Pages.Add(this.wizardPageFolder);
      this.wizardControl1.Pages.Add(this.wizardPageDeclaration);
      this.wizardControl1.Pages.Add(this.wizardPageBulletins);
      this.wizardControl1.Pages.Add(this.wizardPageFixProposal);
      this.wizardControl1.Pages.Add(this.wizardPageSummary);
      this.wizardControl1.Size = new System.Drawing.Size(1023, 572);
      this.wizardControl1.TabIndex = 0;
      this.wizardControl1.Text = "Wizard Title";
      this.wizardControl1.Title = "Rectification de cotisation maladie pour PRIVIVAN Paie";
      this.wizardControl1.TitleIcon = ((System.Drawing.Icon)(resources.GetObject("wizardControl1.TitleIcon")));
      // 
      // wizardPageWelcome
      // 
      this.wizardPageWelcome.AllowBack = false;
      this.wizardPageWelcome.Controls.Add(this.label7);
      this.wizardPageWelcome.Controls.Add(this.label6);
      this.wizardPageWelcome.Controls.Add(this.label5);
      this.wizardPageWelcome.Controls.Add(this.label1);
      this.wizardPageWelcome.Name = "wizardPageWelcome";
      this.wizardPageWelcome.NextPage = this.wizardPageFolder;
      this.wizardPageWelcome.Size = new System.Drawing.Size(976, 418);
      this.wizardPageWelcome.TabIndex = 5;
      this.wizardPageWelcome.Text = "Bienvenue dans l'assistant de rectification de cotisation maladie dans la DSN pour PRIVIVAN Paie 24";
      // 
      // label7
      // 
      this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.label7.Location = new System.Drawing.Point(6, 126);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(967, 57);
      this.label7.TabIndex = 4;
      this.label7.Text = resources.GetString("label7.Text");
      // 
      // label6
      // 
      this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.label6.Location = new System.Drawing.Point(6, 87);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(967, 39);
      this.label6.TabIndex = 3;
      this.label6.Text = "Les DSN pouvant être régularisées doivent être sur l'exercice 2020 et avoir été générées en norme P20V01 avec la version 24.3.0 d'PRIVIVAN Paie.";
      // 
      // label5
      // 
      this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.label5.Location = new System.Drawing.Point(6, 37);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(967, 50);
      this.label5.TabIndex = 2;
      this.label5.Text = resources.GetString("label5.Text");
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.Location = new System.Drawing.Point(6, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(967, 34);
      this.label1.TabIndex = 1;
      this.label1.Text = "Cet assistant va lire dans les blocs de cotisations déclarés dans la DSN  des mois précédents de l'exercice 2020 et générer des rubriques de régularisation dans la DSN du mois courant.";
      // 
      // wizardPageFolder
      // 
      this.wizardPageFolder.AllowNext = false;
      this.wizardPageFolder.Controls.Add(this.buttonBrowseFolder);
      this.wizardPageFolder.Controls.Add(this.label2);
      this.wizardPageFolder.Controls.Add(this.listViewFolder);
      this.wizardPageFolder.Name = "wizardPageFolder";
      this.wizardPageFolder.NextPage = this.wizardPageDeclaration;
      this.wizardPageFolder.Size = new System.Drawing.Size(976, 418);
      this.wizardPageFolder.TabIndex = 0;
      this.wizardPageFolder.Text = "Sélection du dossier à régulariser";
      this.wizardPageFolder.Commit += new System.EventHandler<AeroWizard.WizardPageConfirmEventArgs>(this.wizardPageFolder_Commit);
      // 
      // buttonBrowseFolder
      // 
      this.buttonBrowseFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonBrowseFolder.Enabled = false;
      this.buttonBrowseFolder.Location = new System.Drawing.Point(866, 388);
      this.buttonBrowseFolder.Name = "buttonBrowseFolder";
      this.buttonBrowseFolder.Size = new System.Drawing.Size(75, 23);
      this.buttonBrowseFolder.TabIndex = 3;
      this.buttonBrowseFolder.Text = "Parcourir...";
      this.buttonBrowseFolder.UseVisualStyleBackColor = true;
      this.buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowseFolder_Click);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(3, 10);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(265, 15);
      this.label2.TabIndex = 2;
      this.label2.Text = "Sélectionnez le dossier PRIVIVAN Paie 24 à corriger :";
      // 
      // listViewFolder
      // 
      this.listViewFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.listViewFolder.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderRaisonSociale,
            this.columnHeaderPath});
      this.listViewFolder.FullRowSelect = true;
      this.listViewFolder.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.listViewFolder.HideSelection = false;
      this.listViewFolder.Location = new System.Drawing.Point(7, 28);
      this.listViewFolder.MultiSelect = false;
      this.listViewFolder.Name = "listViewFolder";
      this.listViewFolder.Size = new System.Drawing.Size(934, 354);
      this.listViewFolder.SmallImageList = this.imageList1;
      this.listViewFolder.TabIndex = 1;
      this.listViewFolder.UseCompatibleStateImageBehavior = false;
      this.listViewFolder.View = System.Windows.Forms.View.Details;
      this.listViewFolder.SelectedIndexChanged += new System.EventHandler(this.listViewFolder_SelectedIndexChanged);
      // 
      // columnHeaderRaisonSociale
      // 
      this.columnHeaderRaisonSociale.Tag = "";
      this.columnHeaderRaisonSociale.Text = "Raison Sociale";
      // 
      // columnHeaderPath
      // 
      this.columnHeaderPath.Tag = "";
      this.columnHeaderPath.Text = "Dossier";
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      this.imageList1.Images.SetKeyName(0, "WinPaye95.ico");
      // 
      // wizardPageDeclaration
      // 
      this.wizardPageDeclaration.Controls.Add(this.label8);
      this.wizardPageDeclaration.Controls.Add(this.labelTarget);
      this.wizardPageDeclaration.Controls.Add(this.buttonDeclarationNone);
      this.wizardPageDeclaration.Controls.Add(this.buttonDeclarationAll);
      this.wizardPageDeclaration.Controls.Add(this.checkedListBoxDeclaration);
      this.wizardPageDeclaration.Controls.Add(this.labelDeclarations);
      this.wizardPageDeclaration.Name = "wizardPageDeclaration";
      this.wizardPageDeclaration.NextPage = this.wizardPageBulletins;
      this.wizardPageDeclaration.Size = new System.Drawing.Size(976, 418);
      this.wizardPageDeclaration.TabIndex = 1;
      this.wizardPageDeclaration.Text = "Sélection des déclarations comportant des erreurs";
      this.wizardPageDeclaration.Commit += new System.EventHandler<AeroWizard.WizardPageConfirmEventArgs>(this.wizardPageDeclaration_Commit);
      // 
      // label8
      // 
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(7, 370);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(737, 15);
      this.label8.TabIndex = 5;
      this.label8.Text = "Cette DSN doit avoir été préparée au préalable. Veuillez vous assurer qu'il s'agit bien de la prochaine DSN mensuelle que vous allez déposer.";
      // 
      // labelTarget
      // 
      this.labelTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.labelTarget.Location = new System.Drawing.Point(7, 327);
      this.labelTarget.Name = "labelTarget";
      this.labelTarget.Size = new System.Drawing.Size(934, 43);
      this.labelTarget.TabIndex = 4;
      this.labelTarget.Text = "Les corrections seront apportées dans la DSN :";
      // 
      // buttonDeclarationNone
      // 
      this.buttonDeclarationNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonDeclarationNone.Location = new System.Drawing.Point(867, 290);
      this.buttonDeclarationNone.Name = "buttonDeclarationNone";
      this.buttonDeclarationNone.Size = new System.Drawing.Size(75, 23);
      this.buttonDeclarationNone.TabIndex = 3;
      this.buttonDeclarationNone.Text = "Aucun";
      this.buttonDeclarationNone.UseVisualStyleBackColor = true;
      this.buttonDeclarationNone.Click += new System.EventHandler(this.buttonDeclarationNone_Click);
      // 
      // buttonDeclarationAll
      // 
      this.buttonDeclarationAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonDeclarationAll.Location = new System.Drawing.Point(786, 290);
      this.buttonDeclarationAll.Name = "buttonDeclarationAll";
      this.buttonDeclarationAll.Size = new System.Drawing.Size(75, 23);
      this.buttonDeclarationAll.TabIndex = 2;
      this.buttonDeclarationAll.Text = "Tous";
      this.buttonDeclarationAll.UseVisualStyleBackColor = true;
      this.buttonDeclarationAll.Click += new System.EventHandler(this.buttonDeclarationAll_Click);
      // 
      // checkedListBoxDeclaration
      // 
      this.checkedListBoxDeclaration.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.checkedListBoxDeclaration.CheckOnClick = true;
      this.checkedListBoxDeclaration.FormattingEnabled = true;
      this.checkedListBoxDeclaration.Location = new System.Drawing.Point(7, 23);
      this.checkedListBoxDeclaration.Name = "checkedListBoxDeclaration";
      this.checkedListBoxDeclaration.Size = new System.Drawing.Size(934, 256);
      this.checkedListBoxDeclaration.TabIndex = 1;
      this.checkedListBoxDeclaration.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox_ItemCheck);
      // 
      // labelDeclarations
      // 
      this.labelDeclarations.AutoSize = true;
      this.labelDeclarations.Location = new System.Drawing.Point(4, 4);
      this.labelDeclarations.Name = "labelDeclarations";
      this.labelDeclarations.Size = new System.Drawing.Size(449, 15);
      this.labelDeclarations.TabIndex = 0;
      this.labelDeclarations.Text = "Cochez les déclarations passées pour lesquelles vous désirez apporter un rectificatif :";
      // 
      // wizardPageBulletins
      // 
      this.wizardPageBulletins.Controls.Add(this.buttonBulletinNone);
      this.wizardPageBulletins.Controls.Add(this.buttonBulletinAll);
      this.wizardPageBulletins.Controls.Add(this.checkedListBoxBulletins);
      this.wizardPageBulletins.Controls.Add(this.labelBulletins);
      this.wizardPageBulletins.Name = "wizardPageBulletins";
      this.wizardPageBulletins.NextPage = this.wizardPageFixProposal;
      this.wizardPageBulletins.Size = new System.Drawing.Size(976, 418);
      this.wizardPageBulletins.TabIndex = 2;
      this.wizardPageBulletins.Text = "Sélection des bulletins à rectifier";
      this.wizardPageBulletins.Commit += new System.EventHandler<AeroWizard.WizardPageConfirmEventArgs>(this.wizardPageBulletins_Commit);
      // 
      // buttonBulletinNone
      // 
      this.buttonBulletinNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonBulletinNone.Location = new System.Drawing.Point(867, 375);
      this.buttonBulletinNone.Name = "buttonBulletinNone";
      this.buttonBulletinNone.Size = new System.Drawing.Size(75, 23);
      this.buttonBulletinNone.TabIndex = 3;
      this.buttonBulletinNone.Text = "Aucun";
      this.buttonBulletinNone.UseVisualStyleBackColor = true;
      this.buttonBulletinNone.Click += new System.EventHandler(this.buttonBulletinsNone_Click);
      // 
      // buttonBulletinAll
      // 
      this.buttonBulletinAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonBulletinAll.Location = new System.Drawing.Point(786, 375);
      this.buttonBulletinAll.Name = "buttonBulletinAll";
      this.buttonBulletinAll.Size = new System.Drawing.Size(75, 23);
      this.buttonBulletinAll.TabIndex = 2;
      this.buttonBulletinAll.Text = "Tous";
      this.buttonBulletinAll.UseVisualStyleBackColor = true;
      this.buttonBulletinAll.Click += new System.EventHandler(this.buttonBulletinsAll_Click);
      // 
      // checkedListBoxBulletins
      // 
      this.checkedListBoxBulletins.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.checkedListBoxBulletins.CheckOnClick = true;
      this.checkedListBoxBulletins.FormattingEnabled = true;
      this.checkedListBoxBulletins.Location = new System.Drawing.Point(7, 23);
      this.checkedListBoxBulletins.Name = "checkedListBoxBulletins";
      this.checkedListBoxBulletins.Size = new System.Drawing.Size(934, 346);
      this.checkedListBoxBulletins.TabIndex = 1;
      this.checkedListBoxBulletins.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox_ItemCheck);
      // 
      // labelBulletins
      // 
      this.labelBulletins.AutoSize = true;
      this.labelBulletins.Location = new System.Drawing.Point(4, 4);
      this.labelBulletins.Name = "labelBulletins";
      this.labelBulletins.Size = new System.Drawing.Size(378, 15);
      this.labelBulletins.TabIndex = 0;
      this.labelBulletins.Text = "Cochez les bulletins pour lesquels vous désirez apporter un rectificatif :";
      // 
      // wizardPageFixProposal
      // 
      this.wizardPageFixProposal.AllowBack = false;
      this.wizardPageFixProposal.Controls.Add(this.label4);
      this.wizardPageFixProposal.Controls.Add(this.listViewCorrections);
      this.wizardPageFixProposal.Controls.Add(this.labelPropose);
      this.wizardPageFixProposal.Name = "wizardPageFixProposal";
      this.wizardPageFixProposal.NextPage = this.wizardPageSummary;
      this.wizardPageFixProposal.Size = new System.Drawing.Size(976, 418);
      this.wizardPageFixProposal.TabIndex = 3;
      this.wizardPageFixProposal.Text = "Corrections proposées";
      this.wizardPageFixProposal.Commit += new System.EventHandler<AeroWizard.WizardPageConfirmEventArgs>(this.wizardPageFixProposal_Commit);
      // 
      // label4
      // 
      this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(4, 392);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(325, 15);
      this.label4.TabIndex = 2;
      this.label4.Text = "Appuyez sur Suivant pour lancer la mise à jour de votre DSN.";
      // 
      // listViewCorrections
      // 
      this.listViewCorrections.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.listViewCorrections.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
      this.listViewCorrections.HideSelection = false;
      this.listViewCorrections.Location = new System.Drawing.Point(7, 19);
      this.listViewCorrections.Name = "listViewCorrections";
      this.listViewCorrections.Size = new System.Drawing.Size(934, 370);
      this.listViewCorrections.TabIndex = 1;
      this.listViewCorrections.UseCompatibleStateImageBehavior = false;
      this.listViewCorrections.View = System.Windows.Forms.View.Details;
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Bulletin à régulariser";
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Action dans la prochaine DSN";
      // 
      // labelPropose
      // 
      this.labelPropose.AutoSize = true;
      this.labelPropose.Location = new System.Drawing.Point(4, 0);
      this.labelPropose.Name = "labelPropose";
      this.labelPropose.Size = new System.Drawing.Size(382, 15);
      this.labelPropose.TabIndex = 0;
      this.labelPropose.Text = "Nous vous proposons d'insérer les rectifications suivantes dans la DSN :";
      // 
      // wizardPageSummary
      // 
      this.wizardPageSummary.AllowBack = false;
      this.wizardPageSummary.AllowCancel = false;
      this.wizardPageSummary.Controls.Add(this.label3);
      this.wizardPageSummary.Controls.Add(this.linkLabelTargetDeclaration);
      this.wizardPageSummary.Controls.Add(this.buttonReport);
      this.wizardPageSummary.Controls.Add(this.labelSummary);
      this.wizardPageSummary.IsFinishPage = true;
      this.wizardPageSummary.Name = "wizardPageSummary";
      this.wizardPageSummary.ShowCancel = false;
      this.wizardPageSummary.Size = new System.Drawing.Size(976, 418);
      this.wizardPageSummary.TabIndex = 4;
      this.wizardPageSummary.Text = "Mise à jour de la prochaine DSN terminée";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(7, 66);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(804, 15);
      this.label3.TabIndex = 3;
      this.label3.Text = "Attention: si vous devez re-préparer cette DSN à partir de votre logiciel PRIVIVAN Paie, les régularisations seront effacées; vous devrez alors relancer l'assistant.";
      // 
      // linkLabelTargetDeclaration
      // 
      this.linkLabelTargetDeclaration.AutoSize = true;
      this.linkLabelTargetDeclaration.Location = new System.Drawing.Point(48, 33);
      this.linkLabelTargetDeclaration.Name = "linkLabelTargetDeclaration";
      this.linkLabelTargetDeclaration.Size = new System.Drawing.Size(30, 15);
      this.linkLabelTargetDeclaration.TabIndex = 2;
      this.linkLabelTargetDeclaration.TabStop = true;
      this.linkLabelTargetDeclaration.Text = "DSN";
      this.linkLabelTargetDeclaration.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelTargetDeclaration_LinkClicked);
      // 
      // buttonReport
      // 
      this.buttonReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonReport.Location = new System.Drawing.Point(855, 375);
      this.buttonReport.Name = "buttonReport";
      this.buttonReport.Size = new System.Drawing.Size(75, 23);
      this.buttonReport.TabIndex = 1;
      this.buttonReport.Text = "Rapport";
      this.buttonReport.UseVisualStyleBackColor = true;
      this.buttonReport.Click += new System.EventHandler(this.buttonReport_Click);
      // 
      // labelSummary
      // 
      this.labelSummary.AutoSize = true;
      this.labelSummary.Location = new System.Drawing.Point(4, 4);
      this.labelSummary.Name = "labelSummary";
      this.labelSummary.Size = new System.Drawing.Size(297, 15);
      this.labelSummary.TabIndex = 0;
      this.labelSummary.Text = "Les régularisations ont été insérées dans la déclaration :";
      // 
      // FormWizardMain
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1023, 572);
      this.Controls.Add(this.wizardControl1);
      this.Name = "FormWizardMain";
      this.Text = "²";
      this.Load += new System.EventHandler(this.Form1_Load);
      ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
      this.wizardPageWelcome.ResumeLayout(false);
      this.wizardPageFolder.ResumeLayout(false);
      this.wizardPageFolder.PerformLayout();
      this.wizardPageDeclaration.ResumeLayout(false);
      this.wizardPageDeclaration.PerformLayout();
      this.wizardPageBulletins.ResumeLayout(false);
      this.wizardPageBulletins.PerformLayout();
      this.wizardPageFixProposal.ResumeLayout(false);
      this.wizardPageFixProposal.PerformLayout();
      this.wizardPageSummary.ResumeLayout(false);
      this.wizardPageSummary.PerformLayout();
      this.ResumeLayout(false);
    }

    private AeroWizard.WizardControl wizardControl1;
    private AeroWizard.WizardPage wizardPageFolder;
    private System.Windows.Forms.Button buttonBrowseFolder;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ListView listViewFolder;
    private System.Windows.Forms.ColumnHeader columnHeaderRaisonSociale;
    private System.Windows.Forms.ColumnHeader columnHeaderPath;
    private System.Windows.Forms.ImageList imageList1;
    private AeroWizard.WizardPage wizardPageDeclaration;
    private System.Windows.Forms.CheckedListBox checkedListBoxDeclaration;
    private System.Windows.Forms.CheckedListBox checkedListBoxBulletins;
    private System.Windows.Forms.Label labelDeclarations;
    private System.Windows.Forms.Label labelBulletins;
    private AeroWizard.WizardPage wizardPageBulletins;
    private System.Windows.Forms.Button buttonDeclarationNone;
    private System.Windows.Forms.Button buttonDeclarationAll;
    private System.Windows.Forms.Button buttonBulletinNone;
    private System.Windows.Forms.Button buttonBulletinAll;
    private AeroWizard.WizardPage wizardPageFixProposal;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.ListView listViewCorrections;
    private System.Windows.Forms.Label labelPropose;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private AeroWizard.WizardPage wizardPageSummary;
    private System.Windows.Forms.Label labelSummary;
    private System.Windows.Forms.Button buttonReport;
    private System.Windows.Forms.LinkLabel linkLabelTargetDeclaration;
    private System.Windows.Forms.Label label3;
    private AeroWizard.WizardPage wizardPageWelcome;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label labelTarget;
    private System.Windows.Forms.Label label8;
  }
}
