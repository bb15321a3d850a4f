using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Drawing;

namespace Tools.Form.TreeViewAspect
{


	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/ImagesConfig.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://tempuri.org/ImagesConfig.xsd", IsNullable=false)]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class Configuration {
		
		private ImageLink[] imageLinksField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
		public ImageLink[] ImageLinks {
			get {
				return this.imageLinksField;
			}
			set {
				this.imageLinksField = value;
			}
		}
	}
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/ImagesConfig.xsd")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ImageLink {
		
		private string subgroupMaskField;
		
		private string imageFilePathField;

		private Regex matchingRegex;

		private string directory;
		
		/// <remarks/>
		public string SubgroupMask {
			get {
				return this.subgroupMaskField;
			}
			set {
				this.subgroupMaskField = value;
			}
		}
		
		/// <remarks/>
		public string ImageFilePath {
			get {
				return this.imageFilePathField;
			}
			set {
				this.imageFilePathField = value;
			}
		}

		public ImageLink() {
			ImageFilePath = string.Empty;
			SubgroupMask = string.Empty;
		}
		
		public ImageLink(string image, string mask, string directory)
		{
			this.ImageFilePath = image;
			this.SubgroupMask = mask;
			this.directory = directory;
		}
		
		public string Directory {
			get { return this.directory; }
			set { this.directory = value; }
		}
		
		public string FullPath { 
			get { return System.IO.Path.Combine(Directory, ImageFilePath);}
		}

		public Regex MatchingRegex
		{
			get
			{
				if (matchingRegex == null)
				{
					matchingRegex = GetRegexFromMask(SubgroupMask);
				}
				return matchingRegex;
			}
			set { matchingRegex = value; }
		}

		public Image Image
		{
			get
			{
				try
				{
					if(string.Equals(System.IO.Path.GetExtension(ImageFilePath),".ico",StringComparison.CurrentCultureIgnoreCase)) {
						return System.Drawing.Icon.ExtractAssociatedIcon(FullPath).ToBitmap();
					}
					else {
						return Image.FromFile(FullPath);
					}
				}
				catch (IOException)
				{
				    return null;
				}
			}
		}

		public bool IsMatchingRegex(string value)
		{
			if (this.MatchingRegex == null)
				return false;
			Match match = this.MatchingRegex.Match(value);
			return match.Success;
		}

		private Regex GetRegexFromMask(string mask)
		{
			if (string.IsNullOrEmpty(mask))
				return null;
			string auxiliaryMask = mask.Replace("*", ".*").Replace("?", ".");
			auxiliaryMask = string.Format("^{0}$", auxiliaryMask);
			return new Regex(auxiliaryMask);
		}
	}

	public class TreeViewImages
	{
		private String configFilePath;
		private String configFileDirectory;

		private Configuration configContent;
		private Dictionary<ImageLink, Guid> dicoGuidByImageLink = new Dictionary<ImageLink, Guid>();
		private Dictionary<Guid, Image> dicoImagesByGuid = new Dictionary<Guid, Image>();
		private Guid defaultImageGuid;

		public TreeViewImages(String pathname)
		{
			this.configFilePath = pathname;
			this.configFileDirectory = System.IO.Path.GetDirectoryName(this.configFilePath);
			LoadData();
		}
		
		public Dictionary<Guid, Image> ImagesWithKeys {
			get { return this.dicoImagesByGuid; }
		}

		public string GetImageKey(string value)
		{
			if (this.configContent.ImageLinks != null)
			{
				foreach (ImageLink il in this.configContent.ImageLinks)
				{
					if (il.IsMatchingRegex(value) && dicoGuidByImageLink.ContainsKey(il))
						return dicoGuidByImageLink[il].ToString();
				}
			}

			return defaultImageGuid.ToString();
		}

		private void LoadData()
		{
			this.configContent = new Configuration();
			try
			{
				using (StreamReader reader = new StreamReader(this.configFilePath))
				using (XmlTextReader xmlReader = new XmlTextReader(reader))
				{
					xmlReader.XmlResolver = null;
					XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
					if (serializer.CanDeserialize(xmlReader))
					{
						this.configContent = (Configuration)serializer.Deserialize(xmlReader);
					}
					else
					{
						return;
					}
				}
			}
			catch(IOException)
			{
				return;
			}
			catch(InvalidOperationException)
			{
				return;
			}
			catch(XmlException)
			{
				return;
			}
			if (this.configContent.ImageLinks == null)
				return;
			
			this.dicoGuidByImageLink = new Dictionary<ImageLink, Guid>();
			this.dicoImagesByGuid = new Dictionary<Guid, Image>();
			
			foreach (ImageLink il in this.configContent.ImageLinks)
			{
				il.Directory = this.configFileDirectory;
				if (il.Image != null)
				{
					Guid guid = Guid.NewGuid();
					this.dicoGuidByImageLink.Add(il, guid);
					this.dicoImagesByGuid.Add(guid, il.Image);
				}
			}
			
			ImageLink randomImageLink = new ImageLink(null, null, null);
			Guid guid2 = Guid.NewGuid();
			this.dicoGuidByImageLink.Add(randomImageLink, guid2);
			this.dicoImagesByGuid.Add(guid2,new Bitmap(10,10));
			this.defaultImageGuid = guid2;
		}
	}
}
