using System;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace N4DS.File.Meta
{
[System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "2.0.50727.3038" )]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute( "code" )]
[System.Xml.Serialization.XmlTypeAttribute( AnonymousType = true, Namespace = "http://tempuri.org/DeclarationMeta.xsd" )]
[System.Xml.Serialization.XmlRootAttribute( Namespace = "http://tempuri.org/DeclarationMeta.xsd", IsNullable = false )]
public class DeclarationMeta
{
	private Counters countersField;
	private Declaration declarationField;

	[XmlIgnore]
	public string LastDeclarePath
	{
		get
		{
			if( this.Declaration != null )
				return this.Declaration.LocalPath;
			return null;
		}
		set
		{
			if( this.Declaration == null )
				this.Declaration = new Declaration();
			this.Declaration.LocalPath = value;
		}
	}

	[XmlIgnore]
	public string LastDeclareComputer
	{
		get
		{
			if( this.Declaration != null )
				return this.Declaration.Computer;
			return null;
		}
		set
		{
			if( this.Declaration == null )
				this.Declaration = new Declaration();
			this.Declaration.Computer = value;
		}
	}

	[XmlIgnore]
	public int ErrorCount
	{
		get
		{
			if( this.Counters != null )
				return this.Counters.Error;
			return 0;
		}
		set
		{
			if( this.Counters == null )
				this.Counters = new Counters();
			this.Counters.Error = value;
			this.Counters.ErrorSpecified = true;
		}
	}

	[XmlIgnore]
	public int WarningCount
	{
		get
		{
			if( this.Counters != null )
				return this.Counters.Warning;
			return 0;
		}
		set
		{
			if( this.Counters == null )
				this.Counters = new Counters();
			this.Counters.Warning = value;
			this.Counters.WarningSpecified = true;
		}
	}

	[XmlIgnore]
	public int InformationCount
	{
		get
		{
			if( this.Counters != null )
				return this.Counters.Information;
			return 0;
		}
		set
		{
			if( this.Counters == null )
				this.Counters = new Counters();
			this.Counters.Information = value;
			this.Counters.InformationSpecified = true;
		}
	}

	public static DeclarationMeta Load( string filePath )
	{
		if( System.IO.File.Exists( filePath ) )
		{
			try
			{
				using( XmlReader reader = XmlReader.Create( filePath ) )
				{
					XmlSerializer xmlSerializer = new XmlSerializer( typeof(DeclarationMeta) );
					DeclarationMeta decl = xmlSerializer.Deserialize( reader ) as DeclarationMeta;

					return decl;
				}
			}
			catch( FileNotFoundException )
			{
				// no error, expected
			}
			catch( DirectoryNotFoundException )
			{
				// no error, expected
			}
			catch( IOException )
			{
				// no error, expected
			}
			catch( InvalidOperationException )
			{
				// no error, expected
			}
			catch( XmlException )
			{
				// no error, expected
			}
		}

		// fallback
		return new DeclarationMeta();
	}

	public void Save( string filePath )
	{
		try
		{
			using( StreamWriter streamWriter = new StreamWriter( filePath, false, System.Text.Encoding.UTF8 ) )
			{
				XmlSerializer xmlSerializer = new XmlSerializer( typeof(DeclarationMeta) );
				xmlSerializer.Serialize( streamWriter, this );
			}
		}
		catch( FileNotFoundException )
		{
			// no meta, doesn't matter
		}
		catch( DirectoryNotFoundException )
		{
			// no meta, doesn't matter
		}
		catch( IOException )
		{
			// no meta, doesn't matter
		}
		catch( InvalidOperationException )
		{
			// no meta, doesn't matter
		}
		catch( XmlException )
		{
			// no meta, doesn't matter
		}
	}

	public Counters Counters
	{
		get
		{
			return this.countersField;
		}
		set
		{
			this.countersField = value;
		}
	}

	public Declaration Declaration
	{
		get
		{
			return this.declarationField;
		}
		set
		{
			this.declarationField = value;
		}
	}
}
}
