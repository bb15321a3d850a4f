using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;

using N4DS.Database;
using N4DS.Norme;
using N4DS.Norme.File;
using N4DS.SQL;

using NEODeS.CRM;

using Tools;

namespace N4DS.File
{
public abstract class FileFormatBase
{
	/// <summary>
	/// Delegate called at the end of the process
	/// </summary>
	/// <remarks>This delegate must be prepared to receive calls from a distinct thread that shouldn't access most UI components directly</remarks>
	/// <param name="type">Type of process (import or export)</param>
	/// <param name="pathname">Pathname of the file processed</param>
	/// <param name="isNative">Whether the processed file is in the native project format</param>
	/// <param name="file">Database representation of the file processed (only for import, null otherwise)</param>
	/// <param name="list">List of criterion-related errors that may have been encountered</param>
	/// <param name="progress">Progress component used, null if none have been used</param>
	/// <param name="prms">Custom parameters specified at process start, used to communicate with the callback</param>
	public delegate void ProcessEnd( ProcessType type, string pathname, bool isNative, Fichier file, ErrorCollection list, IProgression progress, object prms );
	/// <summary>
	/// Refer to ProcessEnd
	/// </summary>
	public ProcessEnd OnProcessEnd { get; set; }

	protected void NotifyProcessEnd( ProcessType type, string pathname )
	{
		if( OnProcessEnd != null )
			OnProcessEnd( type, pathname, IsNative, this.Database, this.Errors, Progress, CallbackParams );
	}

	/// <summary>
	/// In-memory representation of the processed file
	/// </summary>
	public Database.Fichier Database { get; set; }
	/// <summary>
	/// Norme associated with the file
	/// </summary>
	public N4DS.Norme.File.NormeFile Norme { get; set; }
	/// <summary>
	/// Generator associated with the file
	/// </summary>
	public N4DS.Norme.Generator Generator { get; set; }
	/// <summary>
	/// Errors that may have been encountered during the last processing
	/// </summary>
	public ErrorCollection Errors { get; protected set; }
	/// <summary>
	/// Progress component used
	/// </summary>
	public IProgression Progress { get; set; }
	/// <summary>
	/// Custom parameters specified at process start, used to communicate with the callback
	/// </summary>
	public object CallbackParams { get; set; }

	protected FileFormatBase( Generator gen )
	{
		Generator = gen;
	}

	public static FileFormatBase Alloc( Generator gen )
	{
		switch( gen.Format )
		{
			case GeneratorFormat.N4DST:
				return new FileFormatN4DSText( gen );

			case GeneratorFormat.DUCS_Coplat:
				return new FileFormatDUCSCoplat( gen );

			default:
				throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Enumeration type of process
	/// </summary>
	public enum ProcessType
	{
		Import,
		Export,
	}

	/// <summary>
	/// Launches a distinct thread to park the UI component while importing.
	/// Whether in background or not, progress is reported by the UI component set as Progress.
	/// At the end of the process, the OnProcessEnd delegate is called for further processing.
	/// </summary>
	/// <param name="filepath">Pathname of file to import</param>
	/// <returns>Execution thread</returns>
	public Thread StartImport( string filepath )
	{
		Thread thread = new System.Threading.Thread( ImportThread );
		thread.IsBackground = true;
		thread.Name = "N4DS Import";
		thread.Start( filepath );
		return thread;
	}

	/// <summary>
	/// Launches a distinct thread to park the UI component while exporting.
	/// Whether in background or not, progress is reported by the UI component set as Progress.
	/// At the end of the process, the OnProcessEnd delegate is called for further processing.
	/// </summary>
	/// <param name="filepath">Pathname of file to export</param>
	/// <param name="declarationLogPath">Pathname of the log file to update, null to disable logging</param>
	/// <param name="includeDelayed">Whether to include the structures/rubrics/corporation delayed for next declaration in the exported file, or discard them</param>
	/// <returns>Execution thread</returns>
	public Thread StartExport( string filepath, string declarationLogPath, bool includeDelayed )
	{
		Thread thread = new System.Threading.Thread( ExportThread );
		thread.IsBackground = true;
		thread.Name = "N4DS Export";
		thread.Start( new Tuple<string, string, bool>( filepath, declarationLogPath, includeDelayed ) );
		return thread;
	}

	/// <summary>
	/// Import the given file. Call StartImport to invoke in another thread.
	/// In all cases, the OnProcessEnd delegate is called at the end of the process.
	/// </summary>
	/// <param name="filePath">File to import</param>
	public void Import( string filePath )
	{
		Errors = new ErrorCollection();
		
		if( Progress != null )
		{
			Progress.Reset();
			Progress.MaxValue = 1;
		}

		if( !PrepareNorme() )
		{
			NotifyProcessEnd( ProcessType.Import, filePath );
			return;
		}

		RefreshProgression( Properties.Resources.LoadingFile, -1 );
		Fichier fichier = ProcessImport( filePath );

		if( fichier != null )
		{
			RefreshProgression( Properties.Resources.Cloning, -1 );
			this.Database = fichier.CloneAs( this.Norme, Errors );

			if( Progress != null )
			{
				Progress.MaxValue = this.Database.TotalRubricCount;
				RefreshProgression( Properties.Resources.SortFile, 0 );
			}

			using( new N4DS.Database.ContextSealer( this.Database ) )
			{
				this.Database.Sort( Progress );
			}

			this.Database.FixGuids();
			this.Database.SetDirty();

			IDictionary<string, rapport> crms = ProcessImportNEODeSCRMs( filePath );
			if( crms != null )
				foreach( var crm in crms )
					this.Database.AddCRM( crm.Key, crm.Value );
		}
		else
		{
			this.Database = null;
		}

		NotifyProcessEnd( ProcessType.Import, filePath );
	}

	abstract protected N4DS.Database.Fichier ProcessImport( string filePath );
	abstract protected IDictionary<string, rapport> ProcessImportNEODeSCRMs( string filePath );
	
	/// <summary>
	/// Whether the handled file format is the native project file.
	/// This makes backup from normal exports irrelevant.
	/// </summary>
	virtual public bool IsNative
	{
		get { return false; }
	}

	/// <summary>
	/// Exports the current file to the specified file on disk. Call StartExport to invoke in another thread.
	/// In all cases, the OnProcessEnd delegate is called at the end of the process.
	/// </summary>
	/// <param name="filepath">File name to write to</param>
	/// <param name="declarationLogPath">Pathname of the log file to update, null to disable logging</param>
	/// <param name="includeDelayed">Whether to include the structures/rubrics/corporation delayed for next declaration in the exported file, or discard them</param>
	public bool Export( string filepath, string declarationLogPath, bool includeDelayed )
	{
		Errors = new ErrorCollection();

		if( Progress != null )
			Progress.Reset();

		if( !PrepareNorme() )
		{
			NotifyProcessEnd( ProcessType.Export, filepath );
			return false;
		}

		if( Progress != null )
		{
			Progress.MaxValue = this.Database.TotalRubricCount;
			RefreshProgression( Properties.Resources.SortFile, 0 );
		}
		
		this.Database.Sort( Progress );

		RefreshProgression( Properties.Resources.SaveFile, -1 );

		SortedDictionary<string, string> declarationLog = new SortedDictionary<string, string>( StringComparer.OrdinalIgnoreCase );
		bool rc = ProcessExport( filepath, declarationLog, includeDelayed );
		if( rc )
		{
			if( !string.IsNullOrEmpty( declarationLogPath ) && declarationLog.Count > 0 )
			{
				DeclarationLog log = new DeclarationLog( declarationLogPath, this.Norme.Norme );
				log.Append( declarationLog );
			}

			RefreshProgression( Properties.Resources.Finished, int.MaxValue );
		}

		NotifyProcessEnd( ProcessType.Export, filepath );
		return rc;
	}

	abstract protected bool ProcessExport( string filePath, IDictionary<string, string> declarationLog, bool includeDelayed );

	protected void RefreshProgression( string message, int value )
	{
		if( Progress != null )
		{
			if( value == int.MaxValue )
				value = Progress.MaxValue;
			Progress.RefreshProgression( message, value );
		}
	}

	private void ImportThread( object filePath )
	{
		Import( (string)filePath );
	}

	private void ExportThread( object filePath )
	{
		var args = (Tuple<string, string, bool>)filePath;
		Export( args.Item1, args.Item2, args.Item3 );
	}

	private bool PrepareNorme()
	{
		RefreshProgression( Properties.Resources.LoadingStandard, -1 );

		if( Norme == null )
		{
			Error err = new Error();
			err.Title = Properties.Resources.FormatErrorTitle;
			err.Type = Error.ErrorType.FATAL;
			err.Message = Properties.Resources.ErrorUnsupportedNorme;
			Errors.Add( err );

			return false;
		}

		Norme.PrepareAssembly();
		Norme.PrepareEmptySQLiteDB();

		return true;
	}
}
}
