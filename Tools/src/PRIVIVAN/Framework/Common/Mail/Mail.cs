using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

namespace PRIVIVAN.Framework.Common.Mail
{
	public class Mail : IDisposable
	{
		#region Class Variables

		private List<string> recipientsTo;
		private List<string> recipientsCc;
		private List<string> recipientsBcc;
		private List<string> attachments;

		private string subject;
		private string body;

		private int lastError;
		private bool disposed;

		#endregion
		#region Constructors & Destructors

		public Mail()
		{
			this.recipientsTo = new List<string>();
			this.recipientsCc = new List<string>();
			this.recipientsBcc = new List<string>();
			this.attachments = new List<string>();
			this.lastError = 0;
			this.disposed = false;
		}

		~Mail() { Dispose(false); }

		#endregion
		#region Class Properties

		private List<string> RecipientsTo { get { return recipientsTo; } set { recipientsTo = value; } }
		private List<string> RecipientsCc { get { return recipientsCc; } set { recipientsCc = value; } }
		private List<string> RecipientsBcc { get { return recipientsBcc; } set { recipientsBcc = value; } }
		private List<string> Attachments { get { return attachments; } set { attachments = value; } }

		public string Subject { get { return subject; } set { subject = value; } }
		public string Body { get { return body; } set { body = value; } }

		private int LastError { get { return lastError; } set { lastError = value; } }

		#endregion
		#region Public Methods

		/// <summary>
		/// Ajoute un destinataire
		/// </summary>
		/// <param name="email">Email du destinataire</param>
		public void AddRecipientTo(string email)
		{
			if (!string.IsNullOrEmpty(email))
				RecipientsTo.Add(email);
		}

		/// <summary>
		/// Ajoute un destinataire
		/// </summary>
		/// <param name="email">Email du destinataire</param>
		public void AddRecipientCC(string email)
		{
			if (!string.IsNullOrEmpty(email))
				RecipientsCc.Add(email);
		}

		/// <summary>
		/// Ajoute un destinataire
		/// </summary>
		/// <param name="email">Email du destinataire</param>
		public void AddRecipientBCC(string email)
		{
			if (!string.IsNullOrEmpty(email))
				RecipientsBcc.Add(email);
		}

		/// <summary>
		/// Ajoute un fichier
		/// </summary>
		/// <param name="file">Chemin du fichier</param>
		public void AddAttachment(string file)
		{
			if (!string.IsNullOrEmpty(file))
				Attachments.Add(file);
		}

		/// <summary>
		/// Envoi du mail en affichant la popup de MAPI
		/// </summary>
		/// <returns>Résultat de l'envoi</returns>
		public int SendMailPopup()
		{
			return SendMail(Subject, Body, 9);
		}

		/// <summary>
		/// Envoi du mail sans afficher de popup
		/// </summary>
		/// <returns>Résultat de l'envoi</returns>
		public int SendMailDirect()
		{
			return SendMail(Subject, Body, 0);
		}

		/// <summary>
		/// Retourne une explication sur le code d'envoi de mail MAPI
		/// </summary>
		/// <returns>Explication sur le code d'envoi de mail MAPI</returns>
		public string GetLastError()
		{
			if (LastError <= 26)
				return errors[LastError];
			else
				return string.Format(Resources.Error, LastError);
		}

		#endregion
		#region Class Destructors

		/// <summary>
		/// Dispose all the resources of this object
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose all the resources of this object
		/// </summary>
		/// <param name="disposing">State</param>
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					this.Attachments.Clear();
					this.Attachments = null;
					this.RecipientsBcc.Clear();
					this.RecipientsBcc = null;
					this.RecipientsCc.Clear();
					this.RecipientsCc = null;
					this.RecipientsTo.Clear();
					this.RecipientsTo = null;
				}

				this.LastError = 0;
			}

			this.disposed = true;
		}

		private int SendMail(string strSubject, string strBody, int how)
		{
			if (attachments != null && attachments.Count > maxAttachments)
				return LastError = (int)ReturnValue.MAPI_E_TOO_MANY_FILES;

			// Permet des les recipients
			List<MapiRecipDesc> recipients = new List<MapiRecipDesc>();

			// Le message
			MapiMessage msg = new MapiMessage();

			try
			{
				// Ajoute les destinataires To, CC et BCC donnés
				foreach (string email in RecipientsTo)
					AddRecipient(recipients, email, HowTo.MAPI_TO);
				foreach (string email in RecipientsCc)
					AddRecipient(recipients, email, HowTo.MAPI_CC);
				foreach (string email in RecipientsBcc)
					AddRecipient(recipients, email, HowTo.MAPI_BCC);

				// Ajoute les informations du message
				msg.subject = strSubject;
				msg.noteText = strBody;

				// Ajoute les destinataires MAPI
				msg.recips = GetRecipients(recipients, out msg.recipCount);

				// Ajoute les pièces jointes
				msg.files = GetAttachments(attachments, out msg.fileCount);

				// Envoi du mail MAPI
				LastError = MAPISendMail(new IntPtr(0), new IntPtr(0), msg, how, 0);
			}
			finally
			{
				// Libère la mémoire
				recipients.Clear();
				// Libère la mémoire MAPI
				Cleanup(ref msg);
			}

			return LastError;
		}

		/// <summary>
		/// Ajoute un destinataire
		/// </summary>
		/// <param name="recipients">Liste des destinataires</param>
		/// <param name="email">Email</param>
		/// <param name="howTo">Type d'envoi TO CC ou BCC</param>
		private void AddRecipient(IList<MapiRecipDesc> recipients, string email, HowTo howTo)
		{
			// Donnée MAPI propore à un destinataire
			MapiRecipDesc recipient = new MapiRecipDesc();

			// Type de destinataire
			recipient.recipClass = (int)howTo;
			// Email du destinataire
			recipient.name = email;

			// Ajoute le destinataire à la liste
			recipients.Add(recipient);
		}

		/// <summary>
		///  Récupère la liste des destinataires MAPI
		/// </summary>
		/// <param name="recipients">Liste des destinataires</param>
		/// <param name="recipCount">Nombre de destinataires</param>
		/// <returns>Liste des destinataires MAPI</returns>
		private IntPtr GetRecipients(IList<MapiRecipDesc> recipients, out int recipCount)
		{
			// Initialize output variable
			recipCount = 0;

			// Exit if there is no recipient
			if (recipients.Count == 0)
				return IntPtr.Zero;

			int TaillesPP = Marshal.SizeOf(typeof(MapiRecipDesc));
			//Allocates memory for n structures of meppilib.MapiRecipDesc
			IntPtr intPtr = Marshal.AllocHGlobal(recipients.Count * TaillesPP);

			IntPtr ptr = intPtr;
			for (int i = 0; i < recipients.Count; i++)
			{
				Marshal.StructureToPtr(recipients[i], ptr, false);
				ptr = IntPtr.Add(ptr, TaillesPP);
			}

			// Final output
			recipCount = recipients.Count;
			return intPtr;
		}

		private IntPtr GetAttachments(IList<string> attachments, out int fileCount)
		{
			// Output variable
			fileCount = 0;

			// Exit if invalid list
			if (attachments == null)
				return IntPtr.Zero;

			if ((attachments.Count <= 0) || (attachments.Count > maxAttachments))
				return IntPtr.Zero;

			//Calculates the size of the meppilib.MapiFileDesc
			int tTaillePJ = Marshal.SizeOf(typeof(MapiFileDesc));
			//Allocates memory for n  structures of meppilib.MapiFileDesc
			IntPtr pInt = Marshal.AllocHGlobal(attachments.Count * tTaillePJ);
			//initializes a meppilib.MapiFileDesc
			MapiFileDesc fileDesc = new MapiFileDesc();
			//-1 is a flag for renders the file as an attachment
			fileDesc.position = -1;
			//gets the pointer
			IntPtr ptr = pInt;
			foreach (string pjFile in attachments)
			{
				fileDesc.name = Path.GetFileName(pjFile);
				fileDesc.path = pjFile;
				//converts the meppilib.MapiFileDesc into a IntPtr
				Marshal.StructureToPtr(fileDesc, ptr, false);
				ptr = IntPtr.Add(ptr, tTaillePJ);
			}

			// Final output
			fileCount = attachments.Count;
			// returns the meppilib.MapiMessage.files attribute
			return pInt;
		}

		/// <summary>
		/// Libère la mémoire MAPI
		/// </summary>
		/// <param name="msg">Message contenant la donnée MAPI des destinataires et des pièces jointes</param>
		private void Cleanup(ref MapiMessage msg)
		{
			// Taille des données des destinataires max
			int sizeRecipDesc = Marshal.SizeOf(typeof(MapiRecipDesc));
			IntPtr ip = IntPtr.Zero;

			// Libère l'allocation des destinataires
			if (msg.recips != IntPtr.Zero)
			{
				ip = msg.recips;
				for (int i = 0; i < msg.recipCount; i++)
				{
					Marshal.DestroyStructure(ip, typeof(MapiRecipDesc));
					ip = IntPtr.Add(ip, sizeRecipDesc);
				}
				Marshal.FreeHGlobal(msg.recips);
			}

			// Libère l'allocation des pièces jointes
			if (msg.files != IntPtr.Zero)
			{
				// Taille des données des pièces jointes max
				sizeRecipDesc = Marshal.SizeOf(typeof(MapiFileDesc));
				ip = msg.files;
				for (int i = 0; i < msg.fileCount; i++)
				{
					Marshal.DestroyStructure(ip, typeof(MapiFileDesc));
					ip = IntPtr.Add(ip, sizeRecipDesc);
				}
				Marshal.FreeHGlobal(msg.files);
			}
		}

		#endregion

		#region IDisposable Members

		void IDisposable.Dispose()
		{
			Dispose();
		}

		#endregion

		readonly string[] errors = new string[]{
			  Resources.Ok,
			  Resources.UserAbort,
			  Resources.GeneralMapiFailure,
			  Resources.MapiLoginFailure,
			  Resources.DiskFull,
			  Resources.InsufficientMemory,
			  Resources.AccessDenied,
			  Resources.UnknownError,
			  Resources.TooManySessions,
			  Resources.TooManyFiles,
			  Resources.TooManyRecipients,
			  Resources.AttachmentNotFound,
			  Resources.AttachmentOpenFailure,
			  Resources.AttachmentWriteFailure,
			  Resources.UnknownRecipient,
			  Resources.BadRecipientType,
			  Resources.NoMessages,
			  Resources.InvalidMessage,
			  Resources.TextTooLarge,
			  Resources.InvalidSession,
			  Resources.TypeNotSupported,
			  Resources.RecipientAmbiguous,
			  Resources.MessageInUse,
			  Resources.NetworkFailure,
			  Resources.InvalidEditFields,
			  Resources.InvalidRecipients,
			  Resources.NotSupported
		};

		#region MAPI constants

		/// <summary>
		/// Maximum number of attachments
		/// </summary>
		const int maxAttachments = 20;
		/// <summary>
		/// The MAPI_LOGON_UI flag is set when a logon dialog may be presented to the user; if this flag is not set, no logon dialog will be displayed. If the user needs to log on and this flag is not set, the MAPI_E_FAILURE error results.
		/// </summary>
		private const int MAPI_LOGON_UI = 0x00000001;
		/// <summary>
		/// If the MAPI_DIALOG flag is set and the send operation requires addressing information (that is, one or more recipients and no message files), a dialog will be displayed that allows the user to enter this information.
		/// </summary>
		private const int MAPI_DIALOG = 0x00000008;

		#endregion
		#region MAPI objects

		/// <summary>
		/// Defines a wire protocol MAPI message.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage
		{
			/// <summary>
			/// Reserved; must be zero.
			/// </summary>
			public int reserved;
			/// <summary>
			/// Pointer to a null-terminated string containing the text of the message's subject. The maximum number of characters is 512.
			/// </summary>
			public string subject;
			/// <summary>
			/// Pointer to a null-terminated string containing the text of the note (the message itself). The maximum length of this string is 65,535 bytes.
			/// </summary>
			public string noteText;
			/// <summary>
			/// Pointer to a null-terminated string indicating the message's type as registered by the messaging system spooler. This member is ignored when messages are sent. When messages are read, it is set to the empty string when the recipient class is MAPI_E_TO or MAPI_E_CC or a message class as described in the section "MAPI Message Classes" under Appendixes.
			/// </summary>
			public string messageType;
			/// <summary>
			/// Pointer to a null-terminated string containing the date the message was received. This string is formatted in the 24-hour style as follows: YYYY/MM/DD HH:MM. This member is ignored when messages are sent, and optional when messages are read (that is, the value of this member may be NULL).
			/// </summary>
			public string dateReceived;
			/// <summary>
			/// Pointer to a null-terminated string containing an implementation-defined thread identification. If this member is NULL, the message is not part of an existing discussion thread.
			/// </summary>
			public string conversationID;
			/// <summary>
			/// Bitmask describing the message's ms mapi status.
			/// </summary>
			public int flags;
			/// <summary>
			/// Reserved; must be zero.
			/// </summary>
			public IntPtr originator;
			/// <summary>
			/// Count of the number of elements in the recips array.
			/// </summary>
			public int recipCount;
			/// <summary>
			/// A pointer to an array of recipient structures (MapiRecipDesc) corresponding to those originally supplied in the call to MAPISendMail.
			/// The number of elements is recipCount.
			/// </summary>
			public IntPtr recips;
			/// <summary>
			/// A count of the attachments,if any, in the files array.
			/// </summary>
			public int fileCount;
			/// <summary>
			/// A pointer to an array of file attachment structures (MapiFileDesc) corresponding to those originally supplied with MAPISendMail.
			/// The number of elements is fileCount.
			/// </summary>
			public IntPtr files;
		}

		/// <summary>
		/// Defines a wire protocol MAPI file attachment.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiFileDesc
		{
			/// <summary>
			/// Reserved; must be zero.
			/// </summary>
			public int reserved;
			/// <summary>
			/// Bitmask containing zero or more flags defined in MapiFlagEnum
			/// </summary>
			public int flags;
			/// <summary>
			/// Indication of where to draw the attachment in the body of the note portion of the message. The possible values are:
			/// <para>-1	Attachment should be in the place where the user chooses.	</para>
			/// <para>0 - n	Index of character in Notetext where the attachment should be drawn.	</para>	
			/// </summary>
			public int position;
			/// <summary>
			/// Full path name of the file, or, if flag is set to MAPI_OLE or MAPI_OLE_STATIC, path identifying the OLE object.
			/// </summary>
			public string path;
			/// <summary>
			/// Original file name of the file or, if flag is set to MAPI_OLE or MAPI_OLE_STATIC, display name for the OLE attachment, or NULL to use the pathname as the display name.
			/// </summary>
			public string name;
			/// <summary>
			/// Pointer to an object representing the type of attachment.
			/// </summary>
			public IntPtr type;
		}

		/// <summary>
		/// Defines a recipient or originator of a message.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiRecipDesc
		{
			/// <summary>
			/// Reserved; must be zero.
			/// </summary>
			public int reserved;
			/// <summary>
			/// Recipient's class.
			/// </summary>
			public int recipClass;
			/// <summary>
			/// Pointer to a null-terminated string identifying the recipient.
			/// </summary>
			public string name;
			/// <summary>
			/// Pointer to a null-terminated address for a recipient or originator.
			/// </summary>
			public string address;
			/// <summary>
			/// Size in bytes of the entryID array.
			/// </summary>
			public int eIDSize;
			/// <summary>
			/// Pointer to an array of system-defined bytes used internally by the messaging system spooler.
			/// </summary>
			public IntPtr entryID;
		}

		#endregion
		#region MAPI methods

		/// <summary>
		/// Sends a note to the specified recipients. 
		/// </summary>
		/// <param name="mapiSession">Specifies the ms mapi session identifier for the user. If this value is 0, send the message with the default user. </param>
		/// <param name="uiParam"> Specifies the parent window to display dialog boxes, if desired. If MAPI_DIALOG is set and this parameter is 0, the Windows ms mapi subsystem uses the desktop as the parent window. </param>
		/// <param name="message"> Specifies the message to send. For more information on the structure of the MapiMessage structure, see the above. </param>
		/// <param name="how"> Specifies none or more of the bitmask flags.</param>
		/// <param name="reserved"> Reserved; must be zero </param>
		/// <returns>Nonnegative error number.</returns>
		[DllImport("MAPI32.DLL")]
		private static extern int MAPISendMail(IntPtr mapiSession, IntPtr uiParam, MapiMessage message, int how, int reserved);

		public enum ReturnValue
		{
			/// <summary>
			/// One or more unresolved or ambiguous recipient names were encountered while sending the message (MAPI_DIALOG was not set).
			/// </summary>
			MAPI_E_AMBIGUOUS_RECIPIENT = 21,
			/// <summary>
			/// One or more file attachments in the originFiles array were not found.
			/// </summary>
			MAPI_E_ATTACHMENT_NOT_FOUND = 11,
			/// <summary>
			/// One of the file attachments could not be opened (MAPI_DIALOG was not set). The bad file will be indicated by a nonnegative value in position. 
			/// </summary>
			MAPI_E_ATTACHMENT_OPEN_FAILURE = 12,
			/// <summary>
			/// A recipient in recips has an invalid type in class.
			/// </summary>
			MAPI_E_BAD_RECIPTYPE = 15,
			/// <summary>
			/// Unspecified error occurred.
			/// </summary>
			MAPI_E_FAILURE = 2,
			/// <summary>
			/// There was insufficient system memory to comply with the operation.
			/// </summary>
			MAPI_E_INSUFFICIENT_MEMORY = 5,
			/// <summary>
			/// One or more recipients were invalid (MAPI_DIALOG was not set).
			/// </summary>
			MAPI_E_INVALID_RECIPS = 25,
			MAPI_E_LOGIN_FAILURE = 3,
			/// <summary>
			/// The text of the message, note, exceeds the implementation's prescribed maximum text length.
			/// </summary>
			MAPI_E_TEXT_TOO_LARGE = 18,
			/// <summary>
			/// More than the implementation-specified maximum limit of attachments were included in the message.
			/// </summary>
			MAPI_E_TOO_MANY_FILES = 9,
			/// <summary>
			/// More than the implementation's prescribed maximum limit of recipients were included in the message. 
			/// </summary>
			MAPI_E_TOO_MANY_RECIPIENTS = 10,
			/// <summary>
			/// Unable to resolve a recipient name (MAPI_DIALOG was not set). 
			/// </summary>
			MAPI_E_UNKNOWN_RECIPIENT = 14,
			/// <summary>
			/// The user canceled one of the dialog boxes (the MAPI_DIALOG bit was set in the flags argument) before the message could be sent.
			/// </summary>
			MAPI_E_USER_ABORT = 1,
			SUCCESS_SUCCESS = 0,
		}

		private enum HowTo
		{
			MAPI_ORIG = 0, //Recipient is message originator

			MAPI_TO, //Recipient is a primary recipient

			MAPI_CC, // Recipient is a copy recipient

			MAPI_BCC // Recipient is blind copy recipient
		}

		#endregion
	}
}
