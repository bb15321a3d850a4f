// Stand-in for the AeroWizard library: a plain WinForms wizard with only the members the FixDSN
// wizard uses. One page is shown at a time under a title bar and the page's heading; Back, Next
// (Finish on the last page) and Cancel move between pages or close the form.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AeroWizard
{
  public class WizardPageConfirmEventArgs : CancelEventArgs
  {
    public WizardPageConfirmEventArgs(WizardPage page) { Page = page; }
    public WizardPage Page { get; }
  }

  public class WizardPage : Panel
  {
    bool allowBack = true, allowNext = true, allowCancel = true, showCancel = true, isFinishPage;

    public event EventHandler<WizardPageConfirmEventArgs> Commit;

    internal WizardControl Owner { get; set; }

    public WizardPage NextPage { get; set; }

    public bool AllowBack { get => allowBack; set { allowBack = value; Owner?.RefreshButtons(); } }
    public bool AllowNext { get => allowNext; set { allowNext = value; Owner?.RefreshButtons(); } }
    public bool AllowCancel { get => allowCancel; set { allowCancel = value; Owner?.RefreshButtons(); } }
    public bool ShowCancel { get => showCancel; set { showCancel = value; Owner?.RefreshButtons(); } }
    public bool IsFinishPage { get => isFinishPage; set { isFinishPage = value; Owner?.RefreshButtons(); } }

    public override string Text { get => base.Text; set { base.Text = value; Owner?.RefreshButtons(); } }

    internal bool RaiseCommit()
    {
      var e = new WizardPageConfirmEventArgs(this);
      Commit?.Invoke(this, e);
      return !e.Cancel;
    }
  }

  public class WizardPageCollection : Collection<WizardPage>
  {
    readonly WizardControl owner;
    internal WizardPageCollection(WizardControl owner) { this.owner = owner; }

    protected override void InsertItem(int index, WizardPage item)
    {
      base.InsertItem(index, item);
      owner.Attach(item);
    }
  }

  public class WizardControl : UserControl, ISupportInitialize
  {
    readonly Label titleLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(FontFamily.GenericSansSerif, 12F) };
    readonly PictureBox titlePicture = new PictureBox { Dock = DockStyle.Left, Width = 40, SizeMode = PictureBoxSizeMode.CenterImage };
    readonly Label headingLabel = new Label { Dock = DockStyle.Top, Height = 48, Padding = new Padding(38, 0, 0, 0), Font = new Font(FontFamily.GenericSansSerif, 10F, FontStyle.Bold) };
    // 154 pixels of header, heading and buttons, 47 of margins: a 1023x572 control leaves its pages the
    // 976x418 they were designed at.
    readonly Panel content = new Panel { Dock = DockStyle.Fill, Padding = new Padding(38, 0, 9, 0) };
    /// <summary>
    /// In this stub the back step is a text button in the bottom row beside Next and Cancel;
    /// AeroWizard draws it as an arrow button in the title area instead.
    /// </summary>
    readonly Button backButton = new Button { Name = "backButton", Text = "< &Précédent", Width = 90 };
    readonly Button nextButton = new Button { Name = "nextButton", Width = 90 };
    readonly Button cancelButton = new Button { Name = "cancelButton", Width = 90 };
    readonly ToolTip toolTip = new ToolTip();
    readonly Stack<WizardPage> history = new Stack<WizardPage>();
    Icon titleIcon;
    string nextText = "&Next", finishText = "&Finish";

    public WizardControl()
    {
      Pages = new WizardPageCollection(this);
      var header = new Panel { Dock = DockStyle.Top, Height = 44 };
      header.Controls.Add(titleLabel);
      header.Controls.Add(titlePicture);
      var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 62, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 16, 9, 0) };
      buttons.Controls.AddRange(new Control[] { cancelButton, nextButton, backButton });
      Controls.Add(content);
      Controls.Add(headingLabel);
      Controls.Add(header);
      Controls.Add(buttons);
      backButton.Click += (s, e) => PreviousPage();
      nextButton.Click += (s, e) => NextPage();
      // In this stub Cancel closes the form at once, with no cancelling event that could stop it,
      // unlike AeroWizard, which raises one first.
      cancelButton.Click += (s, e) => FindForm()?.Close();
      CancelButtonText = "&Cancel";
    }

    public WizardPageCollection Pages { get; }

    /// <summary>
    /// SelectedPage is private in this stub, whereas AeroWizard exposes it publicly, so here pages
    /// change only through the Back and Next buttons or EndInit.
    /// </summary>
    WizardPage SelectedPage { get; set; }

    public string Title { get => titleLabel.Text; set => titleLabel.Text = value; }

    public Icon TitleIcon
    {
      get => titleIcon;
      set { titleIcon = value; titlePicture.Image = value?.ToBitmap(); }
    }

    public string NextButtonText { get => nextText; set { nextText = value; RefreshButtons(); } }
    public string FinishButtonText { get => finishText; set { finishText = value; RefreshButtons(); } }
    public string CancelButtonText { get => cancelButton.Text; set => cancelButton.Text = value; }
    public string BackButtonToolTipText { get => toolTip.GetToolTip(backButton); set => toolTip.SetToolTip(backButton, value); }

    public void BeginInit() { }

    public void EndInit()
    {
      // Pages fill the content area only now, once the designer has laid out their controls.
      foreach (var page in Pages)
        page.Dock = DockStyle.Fill;
      if (SelectedPage == null && Pages.Count > 0)
        Show(Pages[0]);
    }

    internal void Attach(WizardPage page)
    {
      page.Owner = this;
      page.Visible = false;
      content.Controls.Add(page);
    }

    void Show(WizardPage page)
    {
      if (SelectedPage != null)
        SelectedPage.Visible = false;
      SelectedPage = page;
      page.Visible = true;
      RefreshButtons();
    }

    /// <summary>Commits the current page, then shows its NextPage (or the next in order); Finish closes the form.</summary>
    void NextPage()
    {
      var page = SelectedPage;
      if (page == null || !page.AllowNext || !page.RaiseCommit())
        return;
      if (page.IsFinishPage)
      {
        FindForm()?.Close();
        return;
      }
      var next = page.NextPage ?? (Pages.IndexOf(page) + 1 < Pages.Count ? Pages[Pages.IndexOf(page) + 1] : null);
      if (next != null)
      {
        history.Push(page);
        Show(next);
      }
    }

    void PreviousPage()
    {
      if (SelectedPage != null && SelectedPage.AllowBack && history.Count > 0)
        Show(history.Pop());
    }

    internal void RefreshButtons()
    {
      var page = SelectedPage;
      if (page == null)
        return;
      headingLabel.Text = page.Text;
      backButton.Enabled = page.AllowBack && history.Count > 0;
      nextButton.Enabled = page.AllowNext;
      nextButton.Text = page.IsFinishPage ? finishText : nextText;
      cancelButton.Enabled = page.AllowCancel;
      cancelButton.Visible = page.ShowCancel;
    }
  }
}
