/*
 * Parses a raw multipart MIME mail answer into its header lines, the parts of its first body part
 * and an XML acknowledgment read from the avis.xml attachment, then offers typed views over them.
 * The constructor may Base64-decode the whole text first, then calls SetPiece, which fills
 * MsgParts, HeaderParts, Attachements, charset and AvisReader once. Every property re-reads those
 * fields on each access and caches nothing. Subject, date and body come from the mail text, while
 * status, filing number and deep link come from the XML root, and RofNumber scans the segments
 * returned by EdiFile.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace PRIVIVAN.EDI.WebService
{
    /// <summary>
    /// An exception class for ResponseUtils Exception
    /// </summary>
    public class ResponseUtilsException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"></param>
        public ResponseUtilsException ( string message )
            : base ( message )
        { }
    }

    /// <summary>
    /// Response dowloaded from the mailbox, on a Delete Request
    /// </summary>
    public class ResponseUtils
    {
        #region Constants

        /// <summary>
        /// Token for the boundary string
        /// </summary>
        const string BoundaryToken =
            "boundary=\"";

        /// <summary>
        /// Token for Base64 encoding
        /// </summary>
        const string TransferEncode =
            "Content-Transfer-Encoding:";

        /// <summary>
        /// Internet carriage return
        /// </summary>
        const string Eol =
            "\r\n";

        /// <summary>
        /// Index of the CDATA in a avis file.
        /// </summary>
        const int Avis =
            3;

        #endregion Constants

        #region Enumerations

        /// <summary>
        /// Type of response piece.
        /// ADS == Acquital de Déclaration Sociale
        /// </summary>
        public enum eIType
        {
            /// <summary>
            /// ADS is also what GetTypePiece returns for a null root or any root element it does
            /// not recognise.
            /// </summary>
            ADS,
            ACS,
            ARS
        }

        /// <summary>
        /// Type of return on a declaration management.
        /// </summary>
        public enum eReturns
        {
            /// <summary>
            /// Error marks a response that could not be read: no avis loaded, missing or
            /// non-numeric counters, or nothing counted. Fault is a readable response in which
            /// every declaration was refused.
            /// </summary>
            Error = -1,
            Fault = 0,    // 0 Rejection
            Ok = 1,
            Partial = 2
        }

        #endregion Enumerations

        #region Attributes

        /// <summary>
        /// Message parts, what's between the boundaries.
        /// </summary>
        private string[] MsgParts;

        /// <summary>
        /// Attachments parts
        /// </summary>
        private string[] Attachements;

        /// <summary>
        /// Header parts
        /// </summary>
        private string[] HeaderParts;

        /// <summary>
        /// XmlDocument reader of an avis.xml
        /// </summary>
        private XmlDocument AvisReader;

        /// <summary>
        /// Charset of the mail message
        /// </summary>
        private string charset;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// ResponseUtils constructor without Base64 decoding
        /// </summary>
        /// <param name="attachement">piece data</param>
        public ResponseUtils ( string attachement )
            : this ( attachement, false )
        { }

        /// <summary>
        /// ResponseUtils constructor with base64 decoding option
        /// </summary>
        /// <param name="attachement">piece data</param>
        /// <param name="encoded">Base64 decode</param>
        public ResponseUtils ( string attachement, bool encoded )
        {
            // The whole message is Base64-decoded before any MIME parsing; malformed Base64 makes
            // Convert.FromBase64String throw FormatException, which is not caught here, so the
            // constructor throws.
            if ( encoded ) // Base64 decode
            {
                var bdata = Convert.FromBase64String ( attachement );

                try
                {
                    // charset is only assigned inside SetPiece, which has not run yet, so it is
                    // always null here and the bytes are read as UTF-8.
                    attachement = Encoding.GetEncoding ( charset ?? "utf-8" ).GetString ( bdata );
                }
                catch ( ArgumentException ) // If the encoding is not supported, keep the original string.
                { }
            }

            // SetPiece returns true only once avis.xml has been found and loaded as XML, so a mail
            // whose headers and body split correctly but which lacks that attachment still gets
            // Error.
            ObjectStatus =
                SetPiece ( attachement )
                    ? eReturns.Ok
                    : eReturns.Error;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Object status
        /// </summary>
        public eReturns ObjectStatus
        {
            get; private set;
        }

        /// <summary>
        /// This return does not check the fault code of the message. It checks the actual status of the piece itself.
        /// </summary>
        public eReturns FaultStatus
        {
            get
            {
                // Reading this property has a side effect: on an ARS piece it may set
                // DeclartionWithoutReturns, so read FaultStatus before reading that property.
                if ( AvisReader != null )
                {
                    XmlNode root = AvisReader.SelectSingleNode ( "/*" );

                    if ( root != null )
                    {
                        // ARS roots list declarations as child elements to be counted, while other
                        // roots carry numeric totals, hence the two strategies.
                        if ( this.GetTypePiece ( root ) == eIType.ARS )
                            return ArsFaultStatus ( root );
                        else
                            return OtherFaultStatus ( root );
                    }
                }
                return eReturns.Error;
            }
        }

        /// <summary>
        /// Returns the number of declarations that had no return at all.
        /// </summary>
        /// <remarks>May only be set to valid values when FaultStatus is set to "Partial"</remarks>
        public int DeclartionWithoutReturns
        {
            // Stays 0 until FaultStatus is read on an ARS piece that ends Partial; it then holds
            // the count of declarationsSansRetour children, or 0 when the Partial comes from mixed
            // accepted and refused lists.
            get; private set;
        }

        /// <summary>
        /// Returns the type of the response piece.
        /// </summary>
        /// <returns>Type of piece</returns>
        private eIType GetTypePiece ( XmlNode root )
        {
            if ( root != null )
            {
                // Root names are compared exactly, so a namespace prefix or a different case makes
                // the piece ADS.
                if ( root.Name == "avisReceptionSigne" )
                    return eIType.ARS;
                else if ( root.Name == "avisConformiteSigne" )
                    return eIType.ACS;
            }

            return eIType.ADS;
        }

        /// <summary>
        /// Computes the fault status of the response for a non-ARS piece.
        /// </summary>
        /// <param name="root">Root node of the avis document</param>
        /// <returns>The fault status</returns>
        private eReturns OtherFaultStatus ( XmlNode root )
        {
            int nbDecl, nbDeclKo, nbDeclOk;

            // All three counters must be direct child elements of the root and parse as integers;
            // otherwise the result is Error.
            if ( root != null
                 && root ["nbDecl"] != null
                 && root ["nbDeclOk"] != null
                 && root ["nbDeclKo"] != null
                && int.TryParse ( root ["nbDecl"].InnerXml, out nbDecl )
                && int.TryParse ( root ["nbDeclOk"].InnerXml, out nbDeclOk )
                && int.TryParse ( root ["nbDeclKo"].InnerXml, out nbDeclKo ) )
            {
                // The tests run in order, so nbDecl 0, nbDeclOk 0, nbDeclKo 0 gives Fault. nbDecl
                // 3, nbDeclOk 1, nbDeclKo 2 gives Partial, as does any other combination where
                // neither count equals nbDecl.
                if ( nbDecl == nbDeclKo )
                    return eReturns.Fault;
                else if ( nbDecl == nbDeclOk )
                    return eReturns.Ok;
                else
                    return eReturns.Partial;
            }

            return eReturns.Error;
        }

        /// <summary>
        /// Computes the fault status of the response for a ARS piece.
        /// </summary>
        /// <param name="root">Root node of the ARS document</param>
        /// <returns>The fault status</returns>
        private eReturns ArsFaultStatus ( XmlNode root )
        {
            int nbOk, nbKo, nbNoReturn;
            eReturns status = eReturns.Error;
            nbNoReturn = nbKo = nbOk = 0;

            if ( root != null )
            {
                // Only direct children are counted, by element name; the Precedement names count
                // the same as their plain forms and other children are ignored.
                foreach ( XmlNode child in root.ChildNodes )
                {
                    if ( child.Name == "declarationsAcceptees"
                        || child.Name == "declarationsAccepteesPrecedement" )
                    {
                        nbOk ++;
                    }
                    else if ( child.Name == "declarationsRefusees"
                             || child.Name == "declarationsRefuseesPrecedement" )
                    {
                        nbKo ++;
                    }
                    else if ( child.Name == "declarationsSansRetour" )
                    {
                        nbNoReturn ++;
                    }
                }

                // Precedence: any declarationsSansRetour child makes the result Partial whatever
                // else is present; next, mixed accepted and refused is Partial; only accepted is
                // Ok; only refused is Fault; no matching child leaves Error. Example: two
                // declarationsAcceptees and one declarationsSansRetour give Partial with
                // DeclartionWithoutReturns = 1.
                if ( nbNoReturn > 0 )
                {
                    status = eReturns.Partial;
                    DeclartionWithoutReturns = nbNoReturn;
                }
                else if ( nbOk > 0 && nbKo > 0 )
                {
                    status = eReturns.Partial;
                    DeclartionWithoutReturns = 0;
                }
                else if ( nbOk > 0 && nbKo == 0 )
                    status = eReturns.Ok;

                else if ( nbOk == 0 && nbKo > 0 )
                    status = eReturns.Fault;
            }

            return status;
        }

        /// <summary>
        /// Returns the ADS number.
        /// </summary>
        /// <returns>number</returns>
        public string AdsNumber
        {
            get
            {
                if ( AvisReader != null )
                {
                    XmlNode root = AvisReader.SelectSingleNode ( "/*" );

                    // Returns empty when no avis was loaded or the root has no numeroAds child;
                    // the first child of that name is used.
                    if ( root != null && root ["numeroAds"] != null )
                        return root ["numeroAds"].InnerXml;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the body of the message.
        /// </summary>
        /// <returns>The body as a string.</returns>
        public string MessageBody
        {
            get
            {
                // Index 1 of Attachements is the text after the first inner boundary, taken here
                // as the body part; with fewer than two parts the body is empty.
                if ( this.Attachements != null
                    && this.Attachements.Length > 1 )
                {
                    int ctePos;

                    // Without a Content-Transfer-Encoding header in that part the body is reported
                    // empty, even if text is present.
                    if ( ( ctePos = this.Attachements [1].IndexOf ( TransferEncode ) ) != -1 )
                    {
                        string content, cte;

                        // The header value runs from after the colon to the next CRLF and is
                        // trimmed, so " quoted-printable" becomes quoted-printable, which Decode
                        // matches exactly.
                        cte =
                            ( this.Attachements [1].Substring (
                                ctePos + TransferEncode.Length,
                                this.Attachements [1].IndexOf ( Eol, ctePos + TransferEncode.Length ) - ctePos - TransferEncode.Length ) ).Trim ();

                        // The content starts after the first blank line (CRLF CRLF) of the part,
                        // skipping those four characters; everything after it up to the next
                        // boundary is decoded.
                        content = Decode (
                            this.Attachements [1].Substring ( this.Attachements [1].IndexOf ( "\r\n\r\n" ) + Eol.Length * 2 ),
                            cte );

                        // Quoted-printable text holds each UTF-8 byte as one character: it is turned
                        // back into bytes with code page 1252 and those bytes are read as UTF-8.
                        // Base64 text is already read as UTF-8 by Decode.
                        if ( this.charset != null && this.charset.ToUpperInvariant ().Contains ( "UTF-8" ) && cte != "base64" )
                        {
                            return Encoding.UTF8.GetString (
                                Encoding.GetEncoding ( 1252 ).GetBytes ( content )
                                );
                        }
                        else
                            return content;
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the subject of the message.
        /// </summary>
        /// <returns>The subject as a string.</returns>
        public string MessageSubject
        {
            get
            {
                if ( MsgParts != null && MsgParts.Length > 0 )
                {
                    int subjectPos;

                    // The subject is read only from the top-level header block, MsgParts[0], and
                    // only if both Subject: and MIME-Version: appear in it.
                    if ( ( subjectPos = MsgParts [0].IndexOf ( "Subject:" ) ) != -1 )
                    {
                        int mimePos;

                        if ( ( mimePos = MsgParts [0].IndexOf ( "MIME-Version:" ) ) != -1 )
                        {
                            // start points just after the Subject: label and len reaches the end
                            // of that first line.
                            int start =
                                subjectPos + "Subject:".Length;

                            int len =
                                MsgParts [0].IndexOf ( Eol, start ) - start;

                            // Example: "Subject: =?UTF-8?Q?a?=\r\n =?UTF-8?Q?b?=\r\nMIME-Version:
                            // ..." takes two passes and yields "ab".
                            bool firstIt = true;
                            string subjectPart;
                            var subject = new StringBuilder ();

                            // Each pass decodes one line and appends it with no separator, joining
                            // folded lines between Subject: and MIME-Version:. From the second
                            // pass on, start moves to the CRLF ending the previous line and len
                            // reaches the next CRLF. The loop continues while the line just read
                            // ends before MIME-Version: begins; if MIME-Version: comes first, the
                            // do-while still reads one line.
                            do
                            {
                                if ( !firstIt )
                                {
                                    start =
                                        MsgParts [0].IndexOf ( Eol, start + 1 );

                                    len =
                                        MsgParts [0].IndexOf ( Eol, start + 1 ) - start;
                                }

                                subjectPart = MsgParts [0].Substring ( start, len ).Trim ( new[] { '\r', '\n', ' ' } );
                                // QEncode.Decode handles one encoded word per call; a plain line
                                // without a ?B? or ?Q? marker is appended unchanged.
                                subject.Append ( QEncode.Decode ( subjectPart ) );



                                firstIt = false;
                            }
                            while ( start + len + Eol.Length < mimePos );

                            return subject.ToString ();
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the deep link contained in the receipt piece.
        /// </summary>
        /// <returns>The deep link as a string.</returns>
        public string DeepLink
        {
            get
            {
                if ( AvisReader != null )
                {
                    XmlNode root = AvisReader.SelectSingleNode ( "/*" );

                    if ( root != null && root ["lienProfond"] != null )
                        return root ["lienProfond"].InnerText;
                    else
                        return string.Empty;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the name of the EDI file.
        /// </summary>
        /// <returns>File name.</returns>
        public string EdiFile
        {
            get
            {
                int pos;
                // name= also matches inside filename=, and IndexOf takes its first occurrence in
                // each part.
                var EdiLabel = "name=";

                if ( this.Attachements != null )
                {
                    foreach ( var at in this.Attachements )
                    {
                        if ( ( pos = at.IndexOf ( EdiLabel ) ) != -1 )
                        {
                            // The name runs to the end of its line and is used as written, so it
                            // must be unquoted and match exactly the filename= of the
                            // Content-Disposition label that GetMessageFileName searches for.
                            var filename =
                            at.Substring ( pos + EdiLabel.Length, at.IndexOf ( Eol, pos ) - pos - EdiLabel.Length );

                            // The suffix test is case-sensitive and the first qualifying part
                            // wins, avis.xml included if it comes earlier.
                            if ( filename.EndsWith ( ".edi" ) || filename.EndsWith ( ".xml" ) )
                            {
                                return Decode ( GetMessageFileName ( filename ), GetEncodingFileName ( filename ) );
                            }
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the date (extracted from the headers).
        /// </summary>
        /// <returns>Date as a string.</returns>
        public DateTime Date
        {
            get
            {
                // Only the first header line starting with Date: is used; a value without '('
                // returns default(DateTime) even if it holds a date.
                string pdate = this.GetHeaderPart ( "Date:" ),
                       timeref;

                int bracketPos;

                if ( ( bracketPos = pdate.IndexOf ( '(' ) ) != -1 )
                {
                    // This keeps the characters before '(', dropping a trailing comment such as a
                    // zone name in parentheses.
                    timeref =
                        pdate.Substring ( 0, pdate.Length -
                                          ( pdate.Length - bracketPos )
                        );

                    // DateTime.Parse uses the current culture and throws FormatException when the
                    // remaining text cannot be read.
                    return DateTime.Parse ( timeref );
                }
                return default(DateTime);
            }
        }

        /// <summary>
        /// Returns the rof number.
        /// </summary>
        /// <returns>Rof extracted from the attachement</returns>
        public string RofNumber
        {
            get
            {
                // Each read re-runs EdiFile, which decodes the attachment again.
                var edi = this.EdiFile;
                // Segments are split on the apostrophe, the EDIFACT segment terminator; a line
                // break before a segment keeps StartsWith from matching it.
                var splittedEdi = edi.Split ( '\'' );
                int pos;

                for ( int i = 0; i < splittedEdi.Length; ++ i )
                {
                    // Find the ROF NUMBER
                    if ( splittedEdi [i].StartsWith ( "NAD+DT" ) &&
                        splittedEdi.Length > i + 1 &&
                        splittedEdi [i + 1].StartsWith ( "RFF+ACD" ) )
                    {
                        // The RFF+ACD segment must directly follow the NAD+DT segment; the result
                        // is everything after its first colon, e.g. RFF+ACD:12345 gives 12345.
                        if ( ( pos = splittedEdi [i + 1].IndexOf ( ':' ) ) != -1 )
                        {
                            return splittedEdi [i + 1].Substring ( pos + 1, splittedEdi [i + 1].Length - pos - 1 );
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// returns false if there is  an error with the rof number.
        /// </summary>
        public bool IsRofValid
        {
            get
            {
                // RofNumber is computed twice here, each time re-decoding the EDI attachment;
                // INCONN is compared exactly as returned.
                return this.RofNumber != string.Empty
                       && this.RofNumber != "INCONN";
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Test if the type of the response is correct.
        /// </summary>
        /// <returns>the validity.</returns>
        public static bool IsSameType ( string type, DeclarationEDI.TypePiece typePiece )
        {
            // CompareTo is a culture-sensitive, case-sensitive comparison and type must not be
            // null; the label comes from EnumHelper, so it follows the UI culture of its first,
            // cached lookup.
            if ( type.CompareTo ( PRIVIVAN.CapitalAsset.Module.Common.Helpers.EnumHelper.GetEnumLabelValue ( typePiece ) ) == 0 )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the attachement filename.
        /// </summary>
        /// <param name="filename">File name</param>
        /// <returns>File name.</returns>
        public string GetMessageFileName ( string filename )
        {
            int pos;
            // The label must match a Content-Disposition header written exactly this way, with the
            // same spacing and an unquoted name.
            var LabelFilename = "Content-Disposition: attachment; filename=" + filename;

            if ( this.Attachements != null )
            {
                foreach ( var at in this.Attachements )
                {
                    if ( ( pos = at.IndexOf ( LabelFilename ) ) != -1 )
                    {
                        // The result is the rest of the part after the label, trimmed only of CR
                        // and LF at its ends, so any header lines following the disposition line
                        // stay in it.
                        var msg_begin = at.Substring ( pos + LabelFilename.Length );

                        return msg_begin.Trim ( new[] { '\r', '\n' } );
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns a header part.
        /// </summary>
        /// <param name="part">String to search</param>
        /// <returns>Searched part.</returns>
        public string GetHeaderPart ( string part )
        {
            if ( this.HeaderParts != null )
            {
                foreach ( var at in this.HeaderParts )
                {
                    // Matching is case-sensitive and on the start of the line; the first match
                    // wins and folded continuation lines are not joined.
                    if ( at.StartsWith ( part ) )
                    {
                        return at.Substring ( part.Length ).Trim ();
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Initialize a piece of message following the MIME specification.
        /// </summary>
        /// <param name="newPiece">To set</param>
        /// <returns>True if all went ok.</returns>
        private bool SetPiece ( string newPiece )
        {
            String boundary;
            int charsetPos;

            // The first boundary=" in the whole text gives the outer boundary; with none,
            // SearchBoundary returns an empty string.
            boundary =
                SearchBoundary ( BoundaryToken, newPiece );

            // Only the first occurrence of charset is read: one character after the word, the '=',
            // is skipped, the value runs to the end of that line and quotes are removed, so
            // charset="UTF-8" gives UTF-8.
            if ( ( charsetPos = newPiece.IndexOf ( "charset" ) ) != -1 )
            {
                charsetPos += "charset".Length + 1;
                charset = newPiece.Substring ( charsetPos, newPiece.IndexOf ( Eol, charsetPos ) - charsetPos );
                charset = charset.Replace ( "\"", "" );
            }

            // With empty entries removed, MsgParts[0] is the text before the first outer boundary,
            // the mail headers, and MsgParts[1] is the first body part.
            MsgParts =
                newPiece.Split (
                    new[]
                    {
                        boundary
                    },
                    StringSplitOptions.RemoveEmptyEntries );

            if ( this.MsgParts != null && this.MsgParts.Length > 1 )
            {
                /* Where is the attachment ? */
                this.HeaderParts = this.MsgParts [0].Split (
                    new[]
                    {
                        Eol
                    },
                    StringSplitOptions.RemoveEmptyEntries
                    );

                // The first body part is itself multipart: its own boundary= parameter gives the
                // inner boundary used to split it into Attachements.
                boundary =
                    SearchBoundary ( BoundaryToken, this.MsgParts [1] );

                this.Attachements = this.MsgParts [1].Split (
                    new[]
                    {
                        boundary
                    },
                    StringSplitOptions.RemoveEmptyEntries
                    );

                // More than two inner pieces are required before avis.xml is searched; its text is
                // decoded with its own transfer encoding and handed to XmlDocument as UTF-8 bytes.
                if ( this.Attachements != null && this.Attachements.Length > 2 ) // Avis contained?
                {
                    try
                    {
                        using ( var bytesPiece = new MemoryStream ( Encoding.GetEncoding ( "utf-8" ).GetBytes (
                            Decode ( GetMessageFileName ( "avis.xml" ), GetEncodingFileName ( "avis.xml" ) ) ) ) )
                        {
                            // AvisReader is assigned before Load, so a failed load leaves an empty
                            // document rather than null.
                            this.AvisReader = new XmlDocument ();
                            this.AvisReader.Load ( bytesPiece );
                        }

                        return true;
                    }
                    catch ( ArgumentException )
                    { }
                    catch ( Exception )
                    { }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            // Reached when decoding or loading avis.xml threw; every such exception is swallowed
            // and reported as false, which the constructor turns into Error.
            return false;
        }

        /// <summary>
        /// Search the boundary in a string.
        /// </summary>
        /// <param name="searchToken">Token in the message.</param>
        /// <param name="toSearch">String to search in</param>
        /// <returns>Boundary as a string with the token -- en front.</returns>
        private string SearchBoundary ( string searchToken, string toSearch )
        {
            int pos;

            if ( ( pos = toSearch.IndexOf ( searchToken ) ) != -1 )
            {
                int end;

                // The closing quote is searched from one character past the opening quote. With
                // the same token in both calls, the length is the text between the quotes: for
                // boundary="abc" at position 0, end is 13 and the substring is (10, 3), giving
                // --abc.
                if ( ( end = toSearch.IndexOf ( '"', pos + BoundaryToken.Length + 1 ) ) != -1 )
                {
                    // The -- prefix makes the result the delimiter as it appears in the body,
                    // ready for Split.
                    return "--" +
                           toSearch.Substring (
                               pos + searchToken.Length,
                               end - pos - BoundaryToken.Length
                           );
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the attachement encoding standard.
        /// </summary>
        /// <param name="filename">Name of the file</param>
        /// <returns>the encoding for this file.</returns>
        private string GetEncodingFileName ( string filename )
        {
            int pos;
            var LabelFilename = "Content-Disposition: attachment; filename=" + filename;

            if ( this.Attachements != null )
            {
                foreach ( var at in this.Attachements )
                {
                    if ( ( pos = at.IndexOf ( LabelFilename ) ) != -1 )
                    {
                        // Only parts containing the disposition label are considered, but the
                        // first Content-Transfer-Encoding anywhere in that part is taken, even one
                        // before the label; a matching part without one passes the search on to
                        // the next part.
                        if ( ( pos = at.IndexOf ( TransferEncode ) ) != -1 )
                        {
                            return at.Substring ( pos + TransferEncode.Length, at.IndexOf ( Eol, pos ) - pos - TransferEncode.Length ).Trim ();
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Decode a string.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="encoding"></param>
        /// <returns>Decoded string</returns>
        private string Decode ( string content, string encoding )
        {
            // Encoding names must match exactly in lowercase; anything else, including an empty
            // string, returns the content unchanged.
            if ( encoding.CompareTo ( "quoted-printable" ) == 0 )
            {
                return QuotedPrintable.Decode ( content );
            }
            else if ( encoding.CompareTo ( "base64" ) == 0 )
            {
                try
                {
                    // Base64 bytes are always read as UTF-8 here, whatever charset the message
                    // declares.
                    return Encoding.GetEncoding ( "utf-8" ).GetString ( Convert.FromBase64String ( content ) );
                }
                catch ( ArgumentException )
                {
                    return content;
                }
                catch ( FormatException )
                {
                    return content;
                }
            }

            return content;
        }

        #endregion Methods
    }
}
