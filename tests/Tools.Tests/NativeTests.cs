/*
 * Exercises the desktop tools on a Unix-like host. Mail is delivered as a text file into the
 * folder named by MAPI_OUTBOX, and failures return numeric codes and messages. The documentation
 * index opens cahier pages and fill-guide links, and FindExecutable looks up programs through an
 * associations file. The tree-view image config maps group codes to image indices. Because the
 * tests rewrite PATH and environment variables, parallel runs are disabled. The Opened helper
 * intercepts a launched program by putting a shell script of the same name first on PATH.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using N4DS.Norme.Documentation;
using PRIVIVAN.Framework.Common.Mail;
using Xunit;

// The tests change the process's environment (outbox, associations, PATH).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ToolsTests
{
  public class NativeTests
  {
    static string Repo => RepoRoot.Dir;

    /// <summary>
    /// Each call makes a new GUID-named folder, so tests never share files.
    /// </summary>
    static string TempDir()
    {
      var dir = Path.Combine(Path.GetTempPath(), "tools-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(dir);
      return dir;
    }

    [Fact]
    public void AMailIsDeliveredWithEveryFieldAndMapiCodesTellWhatFailed()
    {
      var outbox = TempDir();
      Environment.SetEnvironmentVariable("MAPI_OUTBOX", outbox);
      // The attachment sits in the outbox's parent folder, so it is not counted among the outbox
      // files read below.
      var attachment = Path.Combine(outbox, "..", Path.GetFileName(outbox) + ".csv");
      File.WriteAllText(attachment, "a;b");
      using (var mail = new Mail())
      {
        mail.AddRecipientTo("paie@example.org");
        mail.AddRecipientCC("expert@example.org");
        mail.AddRecipientBCC("archive@example.org");
        mail.AddAttachment(attachment);
        mail.Subject = "Rectification DSN";
        mail.Body = "Veuillez trouver le rapport.";
        Assert.Equal(0, mail.SendMailDirect());
        Assert.Equal("Ok", mail.GetLastError());
      }
      var message = File.ReadAllLines(Directory.GetFiles(outbox).Single());
      // The first line of the message file is skipped and not checked; the rest must match field
      // by field, in this order.
      Assert.Equal(new[] { "To: paie@example.org", "Cc: expert@example.org", "Bcc: archive@example.org", "Subject: Rectification DSN", "Attachment: " + attachment, "", "Veuillez trouver le rapport." }, message.Skip(1));

      using (var mail = new Mail())
      {
        mail.AddRecipientTo("paie@example.org");
        mail.AddAttachment(Path.Combine(outbox, "absent.pdf"));
        // A missing attachment fails with code 11 and its own message, and nothing is written.
        Assert.Equal(11, mail.SendMailPopup());
        Assert.Equal("Fichier attaché non trouvé", mail.GetLastError());
      }
      using (var mail = new Mail())
      {
        // With no recipient the call fails with code 25.
        Assert.Equal(25, mail.SendMailDirect());
        Assert.Equal("Destinataire incorrect", mail.GetLastError());
      }
      using (var mail = new Mail())
      {
        mail.AddRecipientTo("paie@example.org");
        for (int i = 0; i < 21; i++)
          mail.AddAttachment(attachment);
        // With 21 attachments the send fails with code 9.
        Assert.Equal(9, mail.SendMailDirect());
      }
      // Only the first mail produced a file; none of the three failed sends wrote one.
      Assert.Single(Directory.GetFiles(outbox));
    }

    /// <summary>
    /// The script records its arguments in opened.txt. Its result is null if the program never ran,
    /// so "nothing launched" can be asserted.
    /// </summary>
    static string Opened(Action open, string program)
    {
      var bin = TempDir();
      var opened = Path.Combine(bin, "opened.txt");
      File.WriteAllText(Path.Combine(bin, program), "#!/bin/sh\necho \"$@\" > '" + opened + "'\n");
      // Without execute permission the shell could not run the script.
      Process.Start("chmod", "+x \"" + Path.Combine(bin, program) + "\"").WaitForExit();
      var path = Environment.GetEnvironmentVariable("PATH");
      // The colon separator assumes a Unix PATH, and prepending puts the script ahead of any real
      // program of the same name.
      Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
      Environment.SetEnvironmentVariable("FINDEXECUTABLE_ASSOCIATIONS", Path.Combine(Repo, "stubs", "natives", "associations.txt"));
      try
      {
        open();
        // Launching is asynchronous, so this polls up to 40 times 50 ms (2 s); the extra 100 ms
        // lets the script finish writing.
        for (int i = 0; i < 40 && !File.Exists(opened); i++)
          System.Threading.Thread.Sleep(50);
        System.Threading.Thread.Sleep(100);
        return File.Exists(opened) ? File.ReadAllText(opened).Trim() : null;
      }
      finally
      {
        // Only PATH is restored; the associations variable stays set for later tests.
        Environment.SetEnvironmentVariable("PATH", path);
      }
    }

    [Fact]
    public void TheDocumentationOpensTheCahierOnTheRubriquesPageAndItsFillGuide()
    {
      var csv = Path.Combine(Repo, "stubs", "Paie", "Normes", "P20V01-documentation.csv");
      var index = new DocumentationIndex(csv);
      var cahier = Path.Combine(Path.GetDirectoryName(csv), "P20V01-cahier.pdf");
      Assert.True(index.HasCahier("S21.G00.81.001"));
      Assert.Equal(87, index.CahierPage("S21.G00.81.001"));
      Assert.False(index.HasCahier("S21.G00.40.001"));
      Assert.False(index.HasFillGuide("S21.G00.81.003"));

      Assert.Equal("/A page=87=OpenActions " + cahier, Opened(() => index.ShowCahier("S21.G00.81.001"), "acrord32.exe"));
      // With no code, the cahier opens at page 1.
      Assert.Equal("/A page=1=OpenActions " + cahier, Opened(() => index.ShowCahier(), "acrord32.exe"));
      // A code without a cahier page launches nothing, so the result is null.
      Assert.Null(Opened(() => index.ShowCahier("S21.G00.40.001"), "acrord32.exe"));
      Assert.Equal("https://www.net-entreprises.fr/dsn/guide/individu.html#nir", Opened(() => index.ShowFillGuide("S21.G00.30.001"), "xdg-open"));
      Assert.Null(Opened(() => index.ShowFillGuide("S21.G00.81.003"), "xdg-open"));
    }

    [Fact]
    public void FindExecutableGivesNoProgramForADocumentWithoutAssociation()
    {
      var dir = TempDir();
      Environment.SetEnvironmentVariable("FINDEXECUTABLE_ASSOCIATIONS", Path.Combine(Repo, "stubs", "natives", "associations.txt"));
      var document = Path.Combine(dir, "notes.xyz");
      File.WriteAllText(document, "");
      Tools.Win32Imports.FindExecutable(document, null, out string program);
      // An extension missing from the associations file gives an empty string, not null.
      Assert.Equal(string.Empty, program);
    }

    [Fact]
    public void TheTreeViewGetsTheImageOfEachGroupCode()
    {
      var output = new StringWriter();
      var previous = Console.Out;
      // Main writes to the console, so output is captured and then restored in finally, even if
      // Main throws.
      Console.SetOut(output);
      try
      {
        Assert.Equal(0, TreeViewImages.Program.Main(new[] { Path.Combine(Repo, "stubs", "Paie", "EditeurDeclarations", "Images", "ImagesConfig.xml"), "S10.G00.00", "S21.G00.30", "S21.G00.81", "S20.G00.05" }));
      }
      finally
      {
        Console.SetOut(previous);
      }
      // The first line reports four images, and each code gets the index of its own image in
      // argument order.
      Assert.Equal(new[] { "Images : 4", "S10.G00.00 : image 0", "S21.G00.30 : image 1", "S21.G00.81 : image 2", "S20.G00.05 : image 3" },
        output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));

      var dir = TempDir();
      var images = Path.Combine(Repo, "stubs", "Paie", "EditeurDeclarations", "Images");
      // The images are copied so the config can be edited without touching the repository's copy.
      foreach (var file in Directory.GetFiles(images))
        File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
      var config = Path.Combine(dir, "ImagesConfig.xml");
      // An empty-mask link is inserted first. The assertion below expects it not to match every
      // code: an unknown code and a known one must still get different keys.
      File.WriteAllText(config, File.ReadAllText(config).Replace("<ImageLinks>", "<ImageLinks><ImageLink><SubgroupMask></SubgroupMask><ImageFilePath>envoi.png</ImageFilePath></ImageLink>"));
      var withoutMask = new Tools.Form.TreeViewAspect.TreeViewImages(config);
      Assert.NotEqual(withoutMask.GetImageKey("S99.G00.00"), withoutMask.GetImageKey("S21.G00.30"));
    }
  }
}
