namespace Tools
{
	public class AppVersion
	{
		/// <summary>The file version of an executable, or null when it has none.</summary>
		public static string Get(string path)
		{
			return System.Diagnostics.FileVersionInfo.GetVersionInfo(path).FileVersion;
		}
	}
}
