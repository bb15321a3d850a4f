// Loads a tree-view images configuration into a WinForms ImageList, the way the declaration
// editor's tree view does, and prints the image chosen for each group code given.
//   TreeViewImages <ImagesConfig.xml> <group code>...
using System;
using System.Linq;
using System.Windows.Forms;
using Tools.Form.TreeViewAspect;

namespace TreeViewImages
{
  public static class Program
  {
    public static int Main(string[] args)
    {
      if (args.Length < 1)
      {
        Console.Error.WriteLine("usage: TreeViewImages <ImagesConfig.xml> <group code>...");
        return 2;
      }
      var images = new Tools.Form.TreeViewAspect.TreeViewImages(args[0]);
      var imageList = new ImageList();
      foreach (var image in images.ImagesWithKeys)
        imageList.Images.Add(image.Key.ToString(), image.Value);
      Console.WriteLine("Images : " + imageList.Images.Count);
      foreach (var code in args.Skip(1))
      {
        var key = images.GetImageKey(code);
        Console.WriteLine(code + " : image " + imageList.Images.IndexOfKey(key));
      }
      return 0;
    }
  }
}
