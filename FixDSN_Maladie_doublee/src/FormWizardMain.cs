/*
 * Drives a six-page wizard that fixes payroll declarations. A folder is chosen from a list filled
 * in the background or found by browsing for an .epa file. Committing the folder page loads that
 * folder's rectifiable DSNs. Committing the declarations page keeps only the bulletins that a
 * checked declaration contains and that FixEngine.NeedFix accepts. Committing the bulletins page
 * runs FixEngine against the folder's target declaration and records its actions in a FixLog, and
 * committing the proposal page calls FixLog.Commit, whose string is kept as Report. The slow work
 * runs in Task.Run, the UI is updated after each await, and RefreshButtons recomputes every Next
 * permission after any change.
 */
using FixDSN_Maladie_doublee.Engine;
using FixDSN_Maladie_doublee.Entities;
using FixDSN_Maladie_doublee.Folders;
using FixDSN_Maladie_doublee.Utilities;
using FixDSN_Maladie_doublee.XSchema;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FixDSN_Maladie_doublee
{
  public partial class FormWizardMain : Form
  {
    /// <summary>
    /// Filled by Load when the form opens and by browsing. When Add returns false, no new list item
    /// is created and the existing matching item is selected instead.
    /// </summary>
    FolderCollection _folders = new FolderCollection();

    /// <summary>
    /// Null when nothing is selected. MultiSelect is off, so at most one item counts, and its Tag
    /// holds the Folder set by AllocFolderItem.
    /// </summary>
    Folder SelectedFolder
    {
      get
      {
        return listViewFolder.SelectedItems.Count > 0 ? (Folder)listViewFolder.SelectedItems[0].Tag : null;        
      }
    }

    /// <summary>
    /// Builds a new Declaration on every read, so it needs a selected folder and is only read after
    /// the folder page has been committed.
    /// </summary>
    Declaration TargetDSN
    {
      get
      {
        return new Declaration(SelectedFolder.TargetDSN);
      }
    }

    /// <summary>
    /// Wraps every loaded declaration, checked or not, so that FixableBulletins can draw bulletins
    /// from all of them.
    /// </summary>
    DeclarationCollection AvailableDeclarations
    {
      get
      {
        return new DeclarationCollection(checkedListBoxDeclaration.Items.Cast<XDSN>().Select(d => d));
      }
    }

    XDSN[] DeclarationsToFix
    {
      get
      {
        return checkedListBoxDeclaration.CheckedItems.Cast<XDSN>().Select(d => d).ToArray();
      }
    }

    /// <summary>
    /// Keeps a bulletin only if at least one checked declaration contains it and FixEngine.NeedFix
    /// returns true for it. The checked declarations are read again for each bulletin.
    /// </summary>
    Bulletin[] FixableBulletins
    {
      get
      {
        return AvailableDeclarations.Bulletins.Where(b => DeclarationsToFix.Any(d => d.ContainsBulletins(b)) && FixEngine.NeedFix(b)).ToArray();
      }
    }

    Bulletin[] BulletinsToFix
    {
      get
      {
        return checkedListBoxBulletins.CheckedItems.Cast<Bulletin>().Select(b => b)?.ToArray();
      }
    }

    /// <summary>
    /// Replaced on every commit of the bulletins page. Its NeedCommit decides whether the proposal
    /// page allows Next.
    /// </summary>
    FixLog FixLog { get; set; }
    
    /// <summary>
    /// Null until FixLog.Commit returns. The Report button is shown only when this is non-empty.
    /// </summary>
    string Report { get; set; }

    /// <summary>
    /// Image index 0 is the only image in imageList1, and the Tag links the row back to its Folder.
    /// </summary>
    ListViewItem AllocFolderItem(Folder f)
    {
      return new ListViewItem(new string[] { f.RaisonSociale, f.EPAPath }, 0) { Tag = f };
    }

    /// <summary>
    /// The null-coalescing operators make each page refuse Next while its source is missing. For
    /// example, before the first fix run FixLog is null, so the proposal page stays blocked. A
    /// declarations list with three unchecked items blocks Next but enables Tous and Aucun.
    /// </summary>
    void RefreshButtons()
    {
      wizardPageFolder.AllowNext = SelectedFolder != null;
      wizardPageDeclaration.AllowNext = DeclarationsToFix?.Any() ?? false;
      wizardPageBulletins.AllowNext = BulletinsToFix?.Any() ?? false;
      wizardPageFixProposal.AllowNext = FixLog?.NeedCommit ?? false;
      buttonDeclarationAll.Enabled = checkedListBoxDeclaration.Items.Count > 0;
      buttonDeclarationNone.Enabled = buttonDeclarationAll.Enabled;
      buttonBulletinAll.Enabled = checkedListBoxBulletins.Items.Count > 0;
      buttonBulletinNone.Enabled = buttonBulletinAll.Enabled;
      buttonReport.Visible = !string.IsNullOrEmpty(Report);
    }

    public FormWizardMain()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Only folders whose IsFixable is true are added. For any other folder a warning lists the
    /// possible reasons.
    /// </summary>
    private void buttonBrowseFolder_Click(object sender, EventArgs e)
    {
      OpenFileDialog fd = new OpenFileDialog();
      fd.DefaultExt = "epa";
      fd.InitialDirectory = SpecialPRIVIVANPath.FoldersUser;
      fd.Filter = "Dossiers PRIVIVAN Paie|*.epa";
      fd.CheckPathExists = true;
      DialogResult dr = fd.ShowDialog(this);
      if (dr == DialogResult.OK)
      {
        Folder f = new Folder(fd.FileName);
        if (f.IsFixable)
        {
          if (_folders.Add(f))
          {
            ListViewItem lvi = AllocFolderItem(f);
            listViewFolder.Items.Add(lvi);
            listViewFolder.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
          }
          // Selects the chosen folder's row, whether it was just added or already listed, and
          // deselects every other row.
          foreach (ListViewItem lvi in listViewFolder.Items)
          {
            lvi.Selected = f.Equals((Folder)lvi.Tag);
            if (lvi.Selected)
              listViewFolder.EnsureVisible(lvi.Index);
          }
        }
        else
        {
          MessageBox.Show(this, "Le dossier \"" + Path.GetDirectoryName(fd.FileName) + "\" n'est pas accepté !" +
            "\n\nCauses possibles :" +
            "\n* Ce n'est pas un dossier PRIVIVAN valide." +
            "\n* Le dernier exercice n'est pas en 2020." +
            "\n* La dernière DSN n'a pas été générée avec la version 24.3.1 de Paie." +
            "\n* Le dernier exercice ne contient pas assez de déclarations DSN en norme P20V01." +
            "\n* Aucune déclaration ne contient de ligne de cotisation maladie doublée." +
            "\n* Le fichier .dsn à déposer sur net-entreprises pour la dernière déclaration a déjà été généré.\n", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
    }

    private void listViewFolder_SelectedIndexChanged(object sender, EventArgs e)
    {
      RefreshButtons();
    }

    /// <summary>
    /// Browse stays disabled until the background Load has finished. The first RefreshButtons
    /// blocks Next because the list is empty.
    /// </summary>
    private async void Form1_Load(object sender, EventArgs e)
    {
      listViewFolder.Items.Clear();
      RefreshButtons();
      Cursor oldCursor = listViewFolder.Cursor;
      listViewFolder.Cursor = Cursors.AppStarting;
      await Task.Run(() =>
      {
        _folders.Load();
      });
      buttonBrowseFolder.Enabled = true;
      listViewFolder.Items.AddRange(_folders.Select(f => AllocFolderItem(f)).ToArray());
      listViewFolder.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
      listViewFolder.Cursor = Cursors.Default;
      RefreshButtons();
      listViewFolder.Cursor = oldCursor;
    }

    private XDSN[] LoadRectifiableDSNs(Folder folder)
    {
      return folder.RectifiableDSNs;
    }

    /// <summary>
    /// The result comes from FixableBulletins, which reads the checked declarations itself.
    /// </summary>
    private Bulletin[] LoadFixableBulletins(XDSN[] DSNs)
    {
      return FixableBulletins;
    }

    /// <summary>
    /// The engine raises this event from its worker task, so the call is re-run on the UI thread
    /// through a blocking Invoke. Only actions flagged OnScreen get a row.
    /// </summary>
    private void fixLog_ActionAdded(FixLogAction a)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(new FixLog.ActionAdd(fixLog_ActionAdded), new object[] { a });
        return;
      }
      if (a.OnScreen)
      {
        listViewCorrections.BeginUpdate();
        ListViewItem lvi = new ListViewItem()
        {
          Text = a.Bulletin.ToString(),
          Tag = a
        };
        lvi.SubItems.Add(a.Description);
        listViewCorrections.Items.Add(lvi);
        listViewCorrections.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        listViewCorrections.EndUpdate();
      }
    }

    /// <summary>
    /// Every decision to set e.Cancel happens before the first await, because once the handler
    /// awaits, control has already returned to the wizard. The confirmation box defaults to Cancel.
    /// </summary>
    private async void wizardPageFolder_Commit(object sender, AeroWizard.WizardPageConfirmEventArgs e)
    {
      if (File.Exists(SelectedFolder.TargetDeclaredPath))
      {
        MessageBox.Show(this, "Pour que la rectification soit valide, la déclaration (fichier au format .dsn) ne doit pas avoir été déposée et acceptée sur net-entreprises." +
          "\n\n- Si vous avez déjà déposé cette déclaration, vous devez au préalable préparer une déclaration 'Annule et remplace' dans le logiciel de Paie." +
          "\n\n- Si vous avez seulement constitué le fichier .dsn mais vous ne l'avez pas encore déposé sur net-entreprises, vous devez re-préparer la déclaration dans le logiciel de Paie avant de lancer cet assistant.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        e.Cancel = true;
        return;
      }
      DialogResult r = MessageBox.Show(this, "Pour que la rectification soit valide, la déclaration (fichier au format .dsn) ne doit pas avoir été déposée et acceptée sur net-entreprises." +
        "\n\n- Si vous avez déjà déposé cette déclaration, vous devez au préalable préparer une déclaration 'Annule et remplace' dans le logiciel de Paie." +
        "\n\n- Si vous avez seulement constitué le fichier .dsn mais vous ne l'avez pas encore déposé sur net-entreprises, vous devez re-préparer la déclaration dans le logiciel de Paie avant de lancer cet assistant." +
        "\n\n- Si vous n'avez pas encore préparé le fichier .dsn, cliquez sur le bouton OK", Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
      if (r != DialogResult.OK)
      {
        e.Cancel = true;
        return;
      }
      checkedListBoxDeclaration.Items.Clear();
      RefreshButtons();
      Folder folder = SelectedFolder;
      labelPropose.Text = string.Format("Nous vous proposons d'insérer les rectifications suivantes dans la DSN '{0}' :", folder.TargetDSN);
      linkLabelTargetDeclaration.Text = folder.TargetDSN.ToString();
      linkLabelTargetDeclaration.Tag = folder.TargetDSN;
      // Example: an MPD in March 2020 gives April 2020, so the deadlines read 05/04/2020 and
      // 15/04/2020. A null MPD prints 00/0000.
      DateTime? nextMPD = folder.TargetDSN.MPD?.AddMonths(1);
      labelTarget.Text = string.Format("Les rectifications seront insérées dans la DSN du mois principal '{0:MMMM}' dont la date limite de dépôt est le 05/{1:00}/{2:0000} ou le 15/{3:00}/{4:0000}.",
        folder.TargetDSN.MPD, nextMPD?.Month ?? 0, nextMPD?.Year ?? 0, nextMPD?.Month ?? 0, nextMPD?.Year ?? 0);
      Cursor oldCursor = checkedListBoxDeclaration.Cursor;
      checkedListBoxDeclaration.Cursor = Cursors.AppStarting;
      XDSN[] DSNs = await Task.Run(()=>
      {
        return LoadRectifiableDSNs(folder);
      });
      checkedListBoxDeclaration.Items.AddRange(DSNs);
      checkedListBoxDeclaration.Cursor = Cursors.Default;
      // Every loaded declaration starts out checked.
      SelectDeclarationsAll();
      RefreshButtons();
      checkedListBoxDeclaration.Cursor = oldCursor;
    }

    /// <summary>
    /// The wizard moves to the bulletins page right away. Next stays blocked there until the
    /// bulletins are loaded and checked.
    /// </summary>
    private async void wizardPageDeclaration_Commit(object sender, AeroWizard.WizardPageConfirmEventArgs e)
    {
      checkedListBoxBulletins.Items.Clear();
      RefreshButtons();
      checkedListBoxBulletins.Cursor = Cursors.AppStarting;
      Bulletin[] bulletins = await Task.Run(() =>
      {
        return LoadFixableBulletins(DeclarationsToFix);
      });
      checkedListBoxBulletins.Items.AddRange(bulletins);
      checkedListBoxBulletins.Cursor = Cursors.Default;
      SelectBulletinsAll();
      RefreshButtons();
    }

    /// <summary>
    /// Report is cleared and a fresh FixLog is built, so rerunning after going back starts an empty
    /// proposal. The handler is subscribed before Run so that no action is missed.
    /// </summary>
    private async void wizardPageBulletins_Commit(object sender, AeroWizard.WizardPageConfirmEventArgs e)
    {
      listViewCorrections.Items.Clear();
      Report = null;
      RefreshButtons();
      FixEngine engine = new FixEngine(BulletinsToFix);
      listViewCorrections.Cursor = Cursors.AppStarting;
      Declaration target = TargetDSN;
      FixLog = new FixLog(target);
      FixLog.ActionAdded += fixLog_ActionAdded;
      await Task.Run(() =>
      {
        engine.Run(target, FixLog);
      });
      listViewCorrections.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
      RefreshButtons();
      listViewCorrections.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Commit works on the FixLog built by the last bulletins commit. Both this page and the
    /// summary page disallow Back.
    /// </summary>
    private async void wizardPageFixProposal_Commit(object sender, AeroWizard.WizardPageConfirmEventArgs e)
    {
      Report = await Task.Run<string>(() =>
      {
        return FixLog.Commit();
      });
      RefreshButtons();
    }

    /// <summary>
    /// ItemCheck fires before the checked state changes. BeginInvoke delays the refresh until the
    /// new state is visible.
    /// </summary>
    private void checkedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      this.BeginInvoke(new Action(() =>
       {
         RefreshButtons();
       }));
    }

    /// <summary>
    /// Each SetItemChecked also raises ItemCheck and queues its own refresh. The direct call
    /// updates the buttons at once.
    /// </summary>
    void SelectDeclarationsAll()
    {
      for (int i = 0; i < checkedListBoxDeclaration.Items.Count; i++)
        checkedListBoxDeclaration.SetItemChecked(i, true);
      RefreshButtons();
    }

    void DeSelectDeclarationsAll()
    {
      for (int i = 0; i < checkedListBoxDeclaration.Items.Count; i++)
        checkedListBoxDeclaration.SetItemChecked(i, false);
      RefreshButtons();
    }

    private void buttonDeclarationAll_Click(object sender, EventArgs e)
    {
      SelectDeclarationsAll();
    }

    private void buttonDeclarationNone_Click(object sender, EventArgs e)
    {
      DeSelectDeclarationsAll();
    }

    void SelectBulletinsAll()
    {
      for (int i = 0; i < checkedListBoxBulletins.Items.Count; i++)
        checkedListBoxBulletins.SetItemChecked(i, true);
      RefreshButtons();
    }

    void DeSelectBulletinsAll()
    {
      for (int i = 0; i < checkedListBoxBulletins.Items.Count; i++)
        checkedListBoxBulletins.SetItemChecked(i, false);
      RefreshButtons();
    }

    private void buttonBulletinsAll_Click(object sender, EventArgs e)
    {
      SelectBulletinsAll();
    }

    private void buttonBulletinsNone_Click(object sender, EventArgs e)
    {
      DeSelectBulletinsAll();
    }

    /// <summary>
    /// The button stays disabled while the process starts, so repeated clicks cannot launch several
    /// viewers.
    /// </summary>
    private async void buttonReport_Click(object sender, EventArgs e)
    {
      UseWaitCursor = true;
      buttonReport.Enabled = false;
      await Task.Run(() =>
      {
        // Mono's shell execute gives up before it reaches xdg-open, so there xdg-open is named.
        return Type.GetType("Mono.Runtime") == null ? System.Diagnostics.Process.Start(Report) : System.Diagnostics.Process.Start("xdg-open", "\"" + Report + "\"");
      });
      buttonReport.Enabled = true;
      UseWaitCursor = false;
    }

    /// <summary>
    /// Passes the path of a fresh Declaration for the selected folder's target DSN to
    /// EditeurN4DS.Run.
    /// </summary>
    private void linkLabelTargetDeclaration_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      EditeurN4DS.Run(TargetDSN.PathName);
    }
  }
}
