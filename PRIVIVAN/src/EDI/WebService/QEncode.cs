/*
 * Decodes one RFC 2047 encoded word: it finds the first ?B? or ?Q? marker (in any case), takes the
 * text up to the next ?= and decodes it. Q text goes through QuotedPrintable, has its underscores
 * turned into spaces and is re-read as UTF-8 when ?UTF-8? appears, in any case. B text is always
 * read as ISO-8859-15, whatever charset the word names. Input without a marker or terminator, or B
 * text that is not Base64, is returned unchanged.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace PRIVIVAN.EDI.WebService
{
    /// <summary>
    /// A helper for the Q and B encoded-word encodings.
    /// </summary>
    public static class QEncode
    {
        /// <summary>
        /// Decodes Q or B encoded string.
        /// </summary>
        /// <param name="input">The string to decode</param>
        /// <returns>The decoded string</returns>
        public static string Decode ( string input )
        {
            var regUTF8 = new Regex ( @"\?(UTF-8)\?", RegexOptions.IgnoreCase );
            Match utf8 = regUTF8.Match ( input );
            bool utfEnc = utf8.Success;

            var reg = new Regex ( @"\?(B|Q)\?", RegexOptions.IgnoreCase );
            Match encoding = reg.Match ( input );

            if ( encoding.Success )
            {
                // Example: for =?UTF-8?Q?a_b?= the marker is at index 7, so the type is Q and the
                // content starts at 10, giving a_b and then "a b".
                string encType =
                    input.Substring ( encoding.Index + 1, 1 ).ToUpperInvariant ();

                // Begin after the encoding type '?' and text encoding
                int end = input.IndexOf ( "?=", encoding.Index + 3 );
                if ( end < 0 )
                    return input;
                string content = input.Substring ( encoding.Index + 3, end - encoding.Index - 3 );

                if ( encType.CompareTo ( "Q" ) == 0 ) // Q Encoding
                {
                    var decoded =
                        QuotedPrintable.Decode ( content )
                                     .Replace ( '_', ' ' );

                    if ( utfEnc )
                        decoded = Encoding.UTF8.GetString ( Encoding.GetEncoding ( 1252 ).GetBytes ( decoded ) );

                    return decoded;
                }
                else if ( encType.CompareTo ( "B" ) == 0 ) // B Encoding
                {
                    try
                    {
                        return Encoding.GetEncoding ( "iso-8859-15" ).GetString ( Convert.FromBase64String ( content ) );
                    }
                    catch ( ArgumentException )
                    {
                        return input;
                    }
                    catch ( FormatException )
                    {
                        return input;
                    }
                }
                else
                {
                    return input;
                }
            }
            else
            {
                return input;
            }
        }
    }
}
