/*
 * Reads and writes the project's native file format: the whole in-memory Fichier is stored as XML
 * with XmlSerializer, and NEODeS CRM reports are loaded from a folder beside it.
 * FileFormatBase.Import and Export call these overrides and handle sorting, cloning, progress and
 * the end-of-process callback. Read and write failures become FATAL entries in Errors, and the
 * override returns null or false. A successful export also updates a ".meta" sidecar file through
 * DeclarationMeta.
 */
using System;
using System.Xml;
using N4DS.Database;
using Tools;
using NEODeS.CRM;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using N4DS.File.Meta;

namespace N4DS.File
{
public class FileFormatDB : FileFormatBase
{
	public FileFormatDB(N4DS.Norme.Generator gen)
		: base( gen )
	{
	}

	/// <summary>
	/// Passed by the base class to the OnProcessEnd callback, so callers can tell a native save
	/// from an ordinary export.
	/// </summary>
	public override bool IsNative
	{
		get { return true; }
	}

	protected override Fichier ProcessImport( string filePath )
	{
		RefreshProgression( Properties.Resources.LoadingFile, -1 );

		try
		{
			using( XmlReader reader = XmlReader.Create( filePath ) )
			{
				XmlSerializer xmlSerializer = new XmlSerializer( typeof(Fichier) );
				// The "as" cast yields null when the root object is not a Fichier; the base Import
				// then treats it like a failed load and sets Database to null.
				Fichier fichier = xmlSerializer.Deserialize( reader ) as Fichier;

				return fichier;
			}
		}
		catch( FileNotFoundException ex )
		{
			Error err = new Error();
			err.Title = Properties.Resources.LoadErrorTitle;
			err.Message = string.Format( "{0} ({1}).", Properties.Resources.FileNotFound, ex.Message );
			err.Type = Error.ErrorType.FATAL;
			this.Errors.Add( err );

			return null;
		}
		catch( DirectoryNotFoundException ex )
		{
			Error err = new Error();
			err.Title = Properties.Resources.LoadErrorTitle;
			err.Type = Error.ErrorType.FATAL;
			err.Message = string.Format( "{0} ({1}).", Properties.Resources.FileNotFound, ex.Message );
			this.Errors.Add( err );

			return null;
		}
		catch( IOException ex )
		{
			Error err = new Error();
			err.Title = Properties.Resources.LoadErrorTitle;
			err.Type = Error.ErrorType.FATAL;
			err.Message = string.Format( "{0} ({1}).", Properties.Resources.FileReadError, ex.Message );
			this.Errors.Add( err );

			return null;
		}
		catch( InvalidOperationException ex )
		{
			Error err = new Error();
			err.Title = Properties.Resources.FormatErrorTitle;
			err.Type = Error.ErrorType.FATAL;
			err.Message = string.Format( "{0} ({1}).", Properties.Resources.FileFormatError, ex.Message );
			this.Errors.Add( err );

			return null;
		}
		catch( XmlException ex )
		{
			Error err = new Error();
			err.Title = Properties.Resources.FormatErrorTitle;
			err.Type = Error.ErrorType.FATAL;
			err.Message = string.Format( "{0} ({1}).", Properties.Resources.FileFormatError, ex.Message );
			this.Errors.Add( err );

			return null;
		}
	}

	protected override IDictionary<string, rapport> ProcessImportNEODeSCRMs( string filePath )
	{
		RefreshProgression( Properties.Resources.LoadingCRMs, -1 );

		IDictionary<string, rapport> crms = new Dictionary<string, rapport>();

		// For "C:\decl\x.n4ds" this gives the folder "C:\decl\x.CRM"; if it does not exist, an
		// empty dictionary is returned.
		string crmsPath = Path.Combine( Path.GetDirectoryName( filePath ),
			Path.GetFileNameWithoutExtension( filePath ) ) + ".CRM";
		if( Directory.Exists( crmsPath ) )
		{
			// Each report is keyed by its file name alone, without the folder path.
			foreach( string crmPathname in Directory.EnumerateFiles( crmsPath ) )
			{
				try
				{
					using( XmlReader reader = XmlReader.Create( crmPathname ) )
					{
						XmlSerializer xmlSerializer = new XmlSerializer( typeof(rapport) );
						rapport crm = xmlSerializer.Deserialize( reader ) as rapport;
						if( crm != null )
							crms.Add( Path.GetFileName( crmPathname ), crm );
					}
				}
				catch( IOException )
				{
					continue;
				}
				catch( InvalidOperationException )
				{
					continue;
				}
				catch( XmlException )
				{
					continue;
				}
			}
		}

		return crms;
	}

	protected override bool ProcessExport( string filePath, IDictionary<string, string> declarationLog, bool includeDelayed )
	{
		// Native saves must keep delayed items; any call with includeDelayed false fails here
		// before anything is written.
		if( !includeDelayed )
			throw new NotSupportedException();

		try
		{
			// The false argument truncates any existing file instead of appending to it.
			using( StreamWriter streamWriter = new StreamWriter( filePath, false, System.Text.Encoding.UTF8 ) )
			{
				XmlSerializer xmlSerializer = new XmlSerializer( typeof(Fichier) );
				xmlSerializer.Serialize( streamWriter, this.Database );
			}
		}
		catch( FileNotFoundException ex )
		{
			Error err = new Error();
			err.Title = Properties.Resources.WriteErrorTitle;
			err.Type = Error.ErrorType.FATAL;
			err.Message = string.Format( "{0} ({1}).", Properties.Resources.FileNotFound, ex.Message );
			this.Errors.Add( err );

			return false;
		}
		catch( DirectoryNotFoundException ex )
		{
			Error err = new Error();
			err.Title = Properties.Resources.WriteErrorTitle;
			err.Type = Error.ErrorType.FATAL;
			err.Message = string.Format( "{0} ({1}).", Properties.Resources.FileNotFound, ex.Message );
			this.Errors.Add( err );

			return false;
		}
		catch( IOException ex )
		{
			Error err = new Error();
			err.Title = Properties.Resources.WriteErrorTitle;
			err.Type = Error.ErrorType.FATAL;
			err.Message = string.Format( "{0} ({1}).", Properties.Resources.FileWriteError, ex.Message );
			this.Errors.Add( err );

			return false;
		}
		catch( InvalidOperationException ex )
		{
			Error err = new Error();
			err.Title = Properties.Resources.FormatErrorTitle;
			err.Type = Error.ErrorType.FATAL;
			err.Message = string.Format( "{0} ({1}).", Properties.Resources.FileFormatError, ex.Message );
			this.Errors.Add( err );

			return false;
		}
		catch( XmlException ex )
		{
			Error err = new Error();
			err.Title = Properties.Resources.FormatErrorTitle;
			err.Type = Error.ErrorType.FATAL;
			err.Message = string.Format( "{0} ({1}).", Properties.Resources.FileFormatError, ex.Message );
			this.Errors.Add( err );

			return false;
		}

		// For "C:\decl\x.n4ds" the sidecar is "C:\decl\x.meta"; Load returns a fresh object if
		// that file is missing or unreadable.
		string meta_db = Path.ChangeExtension( filePath, "meta" );
		DeclarationMeta meta_struct = DeclarationMeta.Load( meta_db );
		// With no declaration path, the path and computer values read from the existing sidecar
		// are kept unchanged.
		if( this.Database.LastDeclarePath != null )
		{
			meta_struct.LastDeclarePath = this.Database.LastDeclarePath;
			meta_struct.LastDeclareComputer = System.Environment.MachineName;
		}
		meta_struct.ErrorCount = this.Database.Errors.ErrorCount;
		meta_struct.WarningCount = this.Database.Errors.WarningCount;
		meta_struct.InformationCount = this.Database.Errors.InformationCount;
		// Save swallows its own write errors, so the export still returns true when the sidecar
		// could not be written.
		meta_struct.Save( meta_db );

		// declarationLog is left empty here, so the base Export does not append to the declaration
		// log.
		return true;
	}
}
}
