using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;

namespace Tools.Scripts
{
	public abstract class Processor
	{
	    public enum enDataType
	    {
			String,
	        Integer,
	        Decimal,
			Date
	    }
		private IObject file;
		protected abstract string OnApply();
        public Processor()
        {}
		protected Processor(IObject file)
		{
			this.file = file;
		}
		public IObject File
		{
            get { return file; }
            set { file = value; }
		}

		public string Apply()
		{
			try
			{
				string result = OnApply();
				if (string.IsNullOrEmpty(result))
					return null;
				else
					return result;
			}
			catch
			{
				return null;
			}
		}

		protected object Get(string headingCode, enDataType type)
		{
			string valueFound = this.file.GetHeadingValue(headingCode);
			int i; decimal d; string format; DateTime dt;
			switch (type)
			{
				case enDataType.String:
					if (string.IsNullOrEmpty(valueFound))
						return string.Empty;
					return valueFound;
				case enDataType.Integer:
					if (string.IsNullOrEmpty(valueFound))
						return 0;
					if (int.TryParse(valueFound, out i))
						return i;
					return null;
				case enDataType.Decimal:
					if (string.IsNullOrEmpty(valueFound))
						return 0m;
					if (decimal.TryParse(valueFound.Replace(" ", string.Empty).Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator).Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out d))
						return d;
					return null;
				case enDataType.Date:
					if (string.IsNullOrEmpty(valueFound))
						return null;
					format = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern;
					if (DateTime.TryParseExact(valueFound, format, null, System.Globalization.DateTimeStyles.AssumeUniversal, out dt))
						return dt;
					return null;
				default:
					return null;
			}
		}
		protected void Set(string headingcode, object value)
		{
			Type type = value.GetType();
			if (type == typeof(DateTime))
			{
				this.file.SetHeadingValue(headingcode, ((DateTime)value).ToShortDateString());
			}
			else
				this.file.SetHeadingValue(headingcode, value.ToString());
		}
		protected int Count(string mask, bool countEmptyValue)
		{
			if (string.IsNullOrEmpty(mask))
				return 0;
            string regexPattern = mask.Replace(".", "\\.").Replace("*",".*").Replace("?", ".");
			regexPattern = string.Format("^{0}$", regexPattern);//on encadre le masque par ^ et $ car on doit matcher en entier le headingCode
			Regex regex = new Regex(regexPattern);
			return this.file.GetHeadingCount(regex, countEmptyValue, false);
		}
		protected int GCount(string mask)
		{
			if (string.IsNullOrEmpty(mask))
				return 0;
			string regexPattern = mask.Replace(".", "\\.").Replace("*", ".*").Replace("?", ".");
			regexPattern = string.Format("^{0}$", regexPattern);//on encadre le masque par ^ et $ car on doit matcher en entier le headingCode
			Regex regex = new Regex(regexPattern);
			return this.file.GetGroupCount(regex);
		}
		protected static bool IsSirenValid(string siren)
         {
             if (string.IsNullOrEmpty(siren))
                 return false;

             int sum = 0;   // somme de vérification, à calculer
             int length = siren.Length;
             int parity = length & 0x01; // 0 - paire, 1 - impaire

             // Bouclage des chiffres du numéro, de droite à gauche
             for (int position = length - 1; position >= 0; position--)
             {
                 if( !Char.IsDigit(siren, position) )
                     return false;

                 int value = Int32.Parse(siren[position].ToString());
                 
                 // Si la position du chiffre concerné est paire,
                 if ((position & 0x01) == parity)
                 {
                     // on double la valeur du chiffre
                     value *= 2;
                 }

                 // Si la valeur du chiffre est alors supérieure à 9,
                 // on lui retranche 9
                 if (value > 9)
                     value -= 9;

                 sum += value;
             }

             // Si la somme de vérification du numéro est divisible par dix
             // la fonction renvoie true, et false dans le cas contraire
             if ((sum % 10) == 0)
                 return true;

             return false;

         }

         protected static bool IsSiretValid(string siret)
         {
             if (string.IsNullOrEmpty(siret))
                 return false;

             int sum = 0;   // somme de vérification, à calculer
             int length = siret.Length;
             int parity = length & 0x01; // 0 - paire, 1 - impaire

             // Bouclage des chiffres du numéro, de droite à gauche
             for (int position = length - 1; position >= 0; position--)
             {
                  if( !Char.IsDigit(siret, position) )
                     return false;
                    
                 int value = Int32.Parse(siret[position].ToString());

                 // Si la position du chiffre concerné est paire,
                 if ((position & 0x01) == parity)
                 {
                     // on double la valeur du chiffre
                     value *= 2;
                 }

                 // Si la valeur du chiffre est alors supérieure à 9,
                 // on lui retranche 9
                 if (value > 9)
                     value -= 9;

                 sum += value;
             }

             // Si la somme de vérification du numéro est divisible par dix
             // la fonction renvoie true, et false dans le cas contraire
             if ((sum % 10) == 0)
                 return true;

             return false;

         }
        protected IEnumerable<IObject> Groups(string headingCode)
        {
            return file.Groups(headingCode);
        }
	}
}
