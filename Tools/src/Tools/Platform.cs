/*
 * Reports the OS bitness and, by running java.exe -version, the bitness and version of the Java it
 * finds. Each Java property starts its own process once and caches its result in its own static
 * field for later calls.
 */
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Tools
{
	public static class Platform
	{
		public enum Architecture
		{
			ArchiNotFound,
			Archi64bits,
			Archi32bits,
			ArchiFailed,
			MSIL
		}

		public static Architecture OSArchitecture
		{
			get
			{
				if (Environment.Is64BitOperatingSystem)
					return Architecture.Archi64bits;
				else
					return Architecture.Archi32bits;
			}
		}

		/// <summary>
		/// Null means not yet probed. Once set, later gets return the cached value without starting
		/// java again, even when that value is a failure state.
		/// </summary>
		private static Architecture? _JavaArchitecture = null;
		public static Architecture JavaArchitecture
		{
			get
			{
				if (!_JavaArchitecture.HasValue)
				{

					Process proc = new Process();

					// No directory is given, so the executable is looked up through the normal
					// search path. If none is found, Start throws and the catch reports
					// ArchiNotFound.
					proc.StartInfo.FileName = @"java.exe";
					proc.StartInfo.Arguments = "-version";
					proc.StartInfo.UseShellExecute = false;
					proc.StartInfo.RedirectStandardError = true;
					proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					proc.StartInfo.CreateNoWindow = true;

					try
					{
						if (!proc.Start())
						{
							_JavaArchitecture = Architecture.ArchiNotFound;
						}
						else
						{
							// java -version writes to standard error. Reading it fully before
							// WaitForExit keeps the child from blocking on a full pipe.
							string output = proc.StandardError.ReadToEnd();
							proc.WaitForExit();

							// Any "error", in any case, marks a broken install. Otherwise only the
							// text "64-Bit" selects 64 bits, and everything else, empty output
							// included, counts as 32 bits.
							if (output.LastIndexOf("error", StringComparison.CurrentCultureIgnoreCase) >= 0)
							{
								_JavaArchitecture = Architecture.ArchiFailed;

							}
							else
							{
								if (output.Contains("64-Bit"))
									_JavaArchitecture = Architecture.Archi64bits;
								else
									_JavaArchitecture = Architecture.Archi32bits;
							}
						}
					}
					catch (Exception)
					{
						_JavaArchitecture = Architecture.ArchiNotFound;
					}
				}

				return _JavaArchitecture.Value;
			}
		}

		private static string _JavaVersion = null;
		public static string JavaVersion
		{
			get
			{
				// Every fallback text is non-empty, so it is cached too. Only an empty stderr
				// output leaves the field empty and reruns java on the next get.
				if (string.IsNullOrEmpty(_JavaVersion))
				{
					Process proc = new Process();

					proc.StartInfo.FileName = @"java.exe";
					proc.StartInfo.Arguments = "-version";
					proc.StartInfo.UseShellExecute = false;
					proc.StartInfo.RedirectStandardError = true;

					proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					proc.StartInfo.CreateNoWindow = true;

					try
					{
						if (!proc.Start())
						{
							_JavaVersion = "<inconnue>";
						}
						else
						{
							string output = proc.StandardError.ReadToEnd();
							proc.WaitForExit();

							if (output.LastIndexOf("error", StringComparison.CurrentCultureIgnoreCase) >= 0)
							{
								_JavaVersion = "<l'installation de java est défectueuse>";

							}
							else
							{
								// Takes the quoted text after "java version". For output holding
								// java version "abc" and "64-Bit", the result is "abc / 64 bits".
								// Without such a line, the raw output is kept.
								Regex regex = new Regex(@"java version ""([^""]*)""", RegexOptions.CultureInvariant);

								Match matcher = regex.Match(output);
								if (matcher.Success)
								{
									if (output.Contains("64-Bit"))
										_JavaVersion = string.Format("{0} / 64 bits", matcher.Groups[1].Value);
									else
										_JavaVersion = string.Format("{0} / 32 bits", matcher.Groups[1].Value);
								}
								else
								{
									_JavaVersion = output;
								}
							}
						}
					}
					catch (Exception)
					{
						_JavaVersion = "<non installé>";
					}

				}

				return _JavaVersion;
			}
		}
	}
}
