/*
 * Drives the real wizard form end to end on its own STA thread. Private controls are read by
 * reflection and buttons are clicked directly. Message boxes are answered by a timer that ticks
 * inside their modal loop. Pump spins the message loop until a condition holds or 30 seconds pass.
 * The walk picks a folder, declarations and bulletins, then commits. It checks the backup and CSV
 * on disk and that the report button launches the CSV through a fake xdg-open on PATH.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FixDSN_Maladie_doublee;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace FixDSN.Tests
{
  public class WizardTests
  {
    readonly SampleInstall install = new SampleInstall();
    FormWizardMain form;

    /// <summary>
    /// This reads a private field of the form by name. If a control is renamed, GetField returns
    /// null and the call throws.
    /// </summary>
    T Field<T>(string name) => (T)typeof(FormWizardMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

    /// <summary>
    /// The wizard finishes its work through the message loop, so waiting means pumping events.
    /// After 30 seconds the assert fails instead of hanging.
    /// </summary>
    static void Pump(Func<bool> done)
    {
      var end = DateTime.Now.AddSeconds(30);
      while (!done())
      {
        Assert.True(DateTime.Now < end, "the wizard did not get there in time");
        Application.DoEvents();
        Thread.Sleep(10);
      }
    }

    /// <summary>
    /// A depth-first search that returns the first match in pre-order, or null when nothing
    /// matches.
    /// </summary>
    static Control Find(Control root, Func<Control, bool> match) =>
      match(root) ? root : root.Controls.Cast<Control>().Select(c => Find(c, match)).FirstOrDefault(c => c != null);

    void Next() => ((Button)Find(form, c => c.Name == "nextButton")).PerformClick();

    /// <summary>Clicks Next and answers the message box that Next shows with the button named, then returns its text.</summary>
    string NextAnswering(string answer)
    {
      string text = null;
      var timer = new Timer { Interval = 50 };
      timer.Tick += (s, e) =>
      {
        // The handler returns quietly until the box and its button exist, then stops the timer so
        // the box is only answered once.
        var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
        var button = box == null ? null : (Button)Find(box, c => c is Button && c.Text == answer);
        if (button == null)
          return;
        timer.Stop();
        // Only the box's direct child controls are joined, which is enough to capture the message
        // text.
        text = string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text));
        button.PerformClick();
      };
      timer.Start();
      Next();
      // The timer is disposed after Next returns, so a tick left pending cannot click anything
      // later.
      timer.Dispose();
      return text;
    }

    void Walk()
    {
      form = new FormWizardMain();
      form.Show();
      var folders = Field<ListView>("listViewFolder");
      // The folder list is read only once the browse button is enabled.
      Pump(() => Field<Button>("buttonBrowseFolder").Enabled);
      Assert.Equal(new[] { "Boulangerie Petit", "Garage Martin", "Pharmacie Durand" }, folders.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
      Next();
      Assert.True(Field<Control>("wizardPageFolder").Visible);

      // This sample is refused: its message is acknowledged and the wizard stays on the folder
      // page.
      folders.Items.Cast<ListViewItem>().Single(i => i.Text == "Boulangerie Petit").Selected = true;
      NextAnswering("OK");
      Assert.True(Field<Control>("wizardPageFolder").Visible);

      folders.Items.Cast<ListViewItem>().Single(i => i.Text == "Garage Martin").Selected = true;
      NextAnswering("OK");
      var declarations = Field<CheckedListBox>("checkedListBoxDeclaration");
      // For the accepted folder, both earlier declarations start checked, and the target label
      // shows 05/04/2020.
      Pump(() => declarations.CheckedItems.Count == 2);
      Assert.True(Field<Control>("wizardPageDeclaration").Visible);
      Assert.Contains("05/04/2020", Field<Label>("labelTarget").Text);
      // Checking no declaration disables Next, and checking all of them enables it again.
      Field<Button>("buttonDeclarationNone").PerformClick();
      Pump(() => !Find(form, c => c.Name == "nextButton").Enabled);
      Field<Button>("buttonDeclarationAll").PerformClick();
      Pump(() => Find(form, c => c.Name == "nextButton").Enabled);

      Next();
      var bulletins = Field<CheckedListBox>("checkedListBoxBulletins");
      // Four bulletins start checked, the same four that FixTests finds for this sample.
      Pump(() => bulletins.CheckedItems.Count == 4);
      Field<Button>("buttonBulletinNone").PerformClick();
      Assert.Empty(bulletins.CheckedItems);
      Field<Button>("buttonBulletinAll").PerformClick();

      Next();
      var corrections = Field<ListView>("listViewCorrections");
      // The test waits for five correction rows and an enabled Next, then Next commits.
      Pump(() => corrections.Items.Count == 5 && Find(form, c => c.Name == "nextButton").Enabled);

      Next();
      var report = Field<Button>("buttonReport");
      Pump(() => report.Visible);
      var dir = install.DsnFolder("Garage Martin");
      Assert.Single(Directory.GetFiles(dir, "*.neodesebp_backup_Fix*"));
      var csv = Directory.GetFiles(dir, "*.csv").Single();

      var opened = Path.Combine(install.Root, "opened.txt");
      var bin = Path.Combine(install.Root, "bin");
      Directory.CreateDirectory(bin);
      // The script writes its first argument to opened.txt. Putting its folder first on PATH (Unix
      // ':' separator, made runnable with chmod) means the report button's launch reaches it. The
      // finally block restores PATH even if the wait fails.
      File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + opened + "'\n");
      System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(bin, "xdg-open") + "\"").WaitForExit();
      var path = Environment.GetEnvironmentVariable("PATH");
      Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
      try
      {
        report.PerformClick();
        // The test waits for the file and for the button to be enabled again.
        Pump(() => File.Exists(opened) && report.Enabled);
      }
      finally
      {
        Environment.SetEnvironmentVariable("PATH", path);
      }
      Assert.Equal(csv, File.ReadAllText(opened).Trim());

      Next();
      // The last Next must either close or hide the form.
      Pump(() => form.IsDisposed || !form.Visible);
    }

    [Fact]
    public void TheWizardWalksFromTheFolderToTheCommittedReport()
    {
      Exception failure = null;
      // WinForms controls need an STA thread. An exception thrown on this thread would not fail
      // the test, so it is caught and rethrown on the test thread.
      var thread = new Thread(() => { try { Walk(); } catch (Exception e) { failure = e; } });
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
      thread.Join();
      if (failure != null)
        throw new Exception("wizard walk failed", failure);
    }
  }
}
