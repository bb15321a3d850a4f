/*
 * Decodes one RFC 2047 encoded word: it finds the first ?B? or ?Q? marker, takes the text up to
 * the first ?=, decodes it and turns underscores into spaces. Q text goes through QuotedPrintable
 * and is re-read as UTF-8 only when ?UTF-8? appears in uppercase. B text is always read as
 * ISO-8859-15, whatever charset the word names. Input without a marker, or B text whose decoding
 * throws ArgumentException, is returned unchanged.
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
            var regUTF8 = new Regex ( @"\?(UTF-8)\?" );
            Match utf8 = regUTF8.Match ( input );
            bool utfEnc = utf8.Success;

            var reg = new Regex ( @"\?(B|Q)\?" );
            Match encoding = reg.Match ( input );

            if ( encoding.Success )
            {
                // Example: for =?UTF-8?Q?a_b?= the marker is at index 7, so the type is Q and the
                // content starts at 10, giving a_b and then "a b".
                string encType =
                    input.Substring ( encoding.Index + 1, 1 );

                // Begin after the encoding type '?' and text encoding
                string content = input.Substring ( encoding.Index + 3, input.IndexOf ( "?=" ) - encoding.Index - 3 );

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
                        return Encoding.GetEncoding ( "iso-8859-15" ).GetString ( Convert.FromBase64String ( content ) ).Replace ( '_', ' ' );
                    }
                    catch ( ArgumentException )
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
