/*
 * Turns enum values into display strings. It builds a resource key from the enum's type name,
 * prefixed by its declaring type's name when the enum is nested, plus the value name, looks it up
 * in the Enums resource table and falls back to the value name. Label lookups add _Label at the
 * end, and short lookups put _Short_ before the value name. Results of the two Enum-based methods
 * are cached per value in static dictionaries, while the index-based methods and HasEnumLabel look
 * up every time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;

namespace PRIVIVAN.CapitalAsset.Module.Common.Helpers
{
    public static class EnumHelper
    {
        private const string separator = "_";

        private const string labelSuffix = "_Label";
        private const string shortPrefix = "_Short_";

        /// <summary>
        /// Caches are keyed by value only, so once filled they keep the string of the UI culture
        /// current at first lookup and ignore later culture changes and Enums.Culture.
        /// </summary>
        private static readonly ConcurrentDictionary<Enum, string> enumStringValues = new ConcurrentDictionary<Enum, string>();
        private static readonly ConcurrentDictionary<Enum, string> enumLabelValues = new ConcurrentDictionary<Enum, string>();

        public static string GetEnumStringValue( Enum value )
        {
            string stringValue;

            if ( !enumStringValues.TryGetValue( value, out stringValue ) )
            {
                var sb = new StringBuilder();
                Type type = value.GetType();

                if ( type.DeclaringType != null )
                {
                    sb.Append( type.DeclaringType.Name );
                    sb.Append( separator );
                }

                sb.Append( type.Name );
                sb.Append( separator );
                // Appending the value writes its name, e.g. ResponseUtils.eReturns.Ok gives the
                // key ResponseUtils_eReturns_Ok.
                sb.Append( value );
                string key = sb.ToString();

                stringValue = PRIVIVAN.EDI.WebService.Enums.ResourceManager.GetString( key );
                if ( stringValue == null )
                {
                    stringValue = value.ToString();
                }

                enumStringValues.TryAdd( value, stringValue );
            }

            return stringValue;
        }

        public static string GetEnumStringValue( Type EnumType, Int16 index )
        {
            var sb = new StringBuilder();

            if ( EnumType.DeclaringType != null )
            {
                sb.Append( EnumType.DeclaringType.Name );
                sb.Append( separator );
            }

            sb.Append( EnumType.Name );
            sb.Append( separator );
            // Enum.GetName returns null for an index that is not a defined value, leaving the key
            // ending in the separator; if that key is missing too, the method returns null.
            sb.Append( Enum.GetName( EnumType, index ) );
            string key = sb.ToString();

            string tmp = PRIVIVAN.EDI.WebService.Enums.ResourceManager.GetString( key );
            if ( tmp == null )
            {
                tmp = Enum.GetName( EnumType, index );
            }
            return tmp;
        }

        public static string GetEnumShortStringValue( Type EnumType, Int16 index )
        {
            var sb = new StringBuilder();

            if ( EnumType.DeclaringType != null )
            {
                sb.Append( EnumType.DeclaringType.Name );
                sb.Append( separator );
            }

            sb.Append( EnumType.Name );
            sb.Append( shortPrefix );
            sb.Append( Enum.GetName( EnumType, index ) );
            string key = sb.ToString();

            string tmp = PRIVIVAN.EDI.WebService.Enums.ResourceManager.GetString( key );
            if ( tmp == null )
            {
                // A missing short form falls back to the normal string value, and from there to
                // the value name.
                tmp = GetEnumStringValue( EnumType, index );
            }
            return tmp;
        }

        public static bool HasEnumLabel( Enum value )
        {
            var sb = new StringBuilder();
            Type type = value.GetType();

            if ( type.DeclaringType != null )
            {
                sb.Append( type.DeclaringType.Name );
                sb.Append( separator );
            }

            sb.Append( type.Name );
            sb.Append( separator );
            sb.Append( value );
            // Same key as GetEnumLabelValue, e.g. ResponseUtils_eIType_ARS_Label, but the result
            // is not cached.
            sb.Append( labelSuffix );
            string key = sb.ToString();

            string label = PRIVIVAN.EDI.WebService.Enums.ResourceManager.GetString( key );
            if ( label == null )
            {
                return false;
            }
            return true;
        }

        public static string GetEnumLabelValue( this Enum value )
        {
            string labelValue;

            if ( !enumLabelValues.TryGetValue( value, out labelValue ) )
            {
                var sb = new StringBuilder();
                Type type = value.GetType();

                if ( type.DeclaringType != null )
                {
                    sb.Append( type.DeclaringType.Name );
                    sb.Append( separator );
                }

                sb.Append( type.Name );
                sb.Append( separator );
                sb.Append( value );
                sb.Append( labelSuffix );
                string key = sb.ToString();

                // Resource names such as DeclarationEDI_TypePiece_Ads_Label in Enums follow this
                // key pattern; a missing one yields the plain value name, which is cached like a
                // found label.
                labelValue = PRIVIVAN.EDI.WebService.Enums.ResourceManager.GetString( key );
                if ( labelValue == null )
                {
                    labelValue = value.ToString();
                }

                enumLabelValues.TryAdd( value, labelValue );
            }

            return labelValue;
        }
    }
}
