// The native half's structures and start-up state that the managed half of the mixed-mode module
// reads, declared in namespace b (sized by the offsets the code reads, a 32-bit layout), and the
// WCF contracts of the publishing and upload services that it fills.
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("b.Tests")]

namespace b
{
    /// <summary>
    /// Holds only the State enum, whose three values the startup code's four progress fields take;
    /// their reset methods set them back to Uninitialized, the zero value.
    /// </summary>
    internal static class Progress
    {
        internal enum State { Uninitialized, Initializing, Initialized }
    }

    /// <summary>
    /// __native_startup_state takes these values; its zero value __uninitialized is what
    /// NeedsInitialization tests for and what ResetProcessState and ExitCallback restore.
    /// </summary>
    internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

    /// <summary>
    /// Declares only a size and no fields: ToManagedGuid reads this 16-byte block as a uint at
    /// offset 0, ushorts at offsets 4 and 6, then eight single bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _EXCEPTION_POINTERS { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _s__ThrowInfo { }
    /// <summary>
    /// Four bytes because the startup code treats it as a MessageHolder at offset 0, so
    /// constructing, messaging and destroying it all act on that one handle slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LanguageSupport { }
    /// <summary>Holds a GCHandle (4 bytes on the native side).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct MessageHolder { }
    /// <summary>
    /// Same 4-byte size as MessageHolder: one pointer-sized slot on a 32-bit layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PublishingServiceHolder { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct UploadServiceHolder { }

    /// <summary>
    /// These native structures have no fields here, so their sizes must match the native layout
    /// exactly; pointer arithmetic over arrays of them, as in CopyCollection, steps by sizeof.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct SyveNorDateTime { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct EApplicationInfo { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct EUserContract { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct EFileContract { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct EFolderContract { }
    /// <summary>
    /// At 44 bytes each, a collection of three documents copies 132 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 44)] internal struct EDocumentContract { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct EPublicationIdentifierContract { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] internal struct EUploadFileContract { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EAuthenticationContract { }
    [StructLayout(LayoutKind.Sequential, Size = 44)] internal struct EAuthenticatedPublishingService { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] internal struct EAuthorizationContract { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ETokenContract { }
    [StructLayout(LayoutKind.Sequential, Size = 104)] internal struct EPublicationContract { }
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct SyveNorDataDefaultProxy { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct SyveNorException { }
    /// <summary>{ int count; T* items; } collections.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct EUserContractCollection { }
    /// <summary>
    /// Every collection is 8 bytes so that CopyCollection can read the count at offset 0 and the
    /// item pointer at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct EFileContractCollection { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct EDocumentContractCollection { }
    /// <summary>
    /// Items are copied as IntPtr, so only the string pointers are duplicated, not the characters
    /// they point to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct EStringCollection { }

    /// <summary>
    /// Thrown by ThrowLoadException when module start-up fails, carrying the message last stored in
    /// the language-support holder.
    /// </summary>
    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message) : base(message) { }
        public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Raised when cleanup after a failed load fails as well: InnerException is the original load
    /// failure and NestedException is the cleanup failure, or null when the cleanup threw a
    /// non-Exception object.
    /// </summary>
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException) { NestedException = nestedException; }
        public Exception NestedException { get; }
    }

    internal static class ModuleUninitializer
    {
        /// <summary>Runs the module's unload handlers when the application domain goes away.</summary>
        internal static class _ModuleUninitializer
        {
            /// <summary>
            /// Subscribes the same handler to both DomainUnload and ProcessExit, so it can be
            /// called twice; OnDomainUnload guards against that with an interlocked flag.
            /// </summary>
            internal static void AddHandler(EventHandler handler)
            {
                AppDomain.CurrentDomain.DomainUnload += handler;
                AppDomain.CurrentDomain.ProcessExit += handler;
            }
        }
    }

    /// <summary>
    /// Empty marker type; GetThisModuleHandle uses typeof(ThisModule).Module to find the module
    /// this code lives in.
    /// </summary>
    internal class ThisModule { }

    internal partial class ManagedModule
    {
        // The native start-up state: DllMain and vcclrit reasons (uint.MaxValue when there is none).
        internal static uint __native_dllmain_reason = uint.MaxValue;
        internal static uint __native_vcclrit_reason = uint.MaxValue;
        /// <summary>
        /// Starts at __uninitialized, the enum's zero value.
        /// </summary>
        internal static __enative_startup_state __native_startup_state;
        // The process-wide state: flags, the number of domains using the module and the process exit list.
        internal static bool moduleInitialized, defaultDomainInitialized, processInitialized, crtStarted;
        /// <summary>
        /// Incremented once per domain by InitializeLanguageSupport and decremented by
        /// OnDomainUnload or CleanupAfterFailure; reaching zero marks the last domain and triggers
        /// ResetProcessState.
        /// </summary>
        internal static int domainCount;
        /// <summary>
        /// Capacity of the process exit list in 4-byte entries; _initatexit_m sets it to 32 and
        /// _atexit_helper grows it.
        /// </summary>
        internal static uint __exit_list_size;
        /// <summary>
        /// Begin and end of the process exit list, stored as EncodePointer returned them; end minus
        /// begin is the used byte count.
        /// </summary>
        internal static unsafe delegate*<void>* __onexitbegin_m;
        internal static unsafe delegate*<void>* __onexitend_m;

        /// <summary>Whether the module runs in the process's default application domain.</summary>
        internal static bool IsDefaultDomain() => AppDomain.CurrentDomain.IsDefaultAppDomain();

        /// <summary>Whether the module is initialized per application domain (in a non-default domain).</summary>
        internal static bool InitializesPerDomain() => !AppDomain.CurrentDomain.IsDefaultAppDomain();

        /// <summary>Marks the default domain as initialized.</summary>
        internal static void MarkDefaultDomainInitialized() => defaultDomainInitialized = true;

        /// <summary>
        /// The self pointer is not read; only the flag is set.
        /// </summary>
        internal static unsafe void MarkModuleInitialized(LanguageSupport* self) => moduleInitialized = true;

        /// <summary>Last domain gone: the process-wide state is reset.</summary>
        internal static void ResetProcessState()
        {
            // moduleInitialized, crtStarted and the exit list are left as they are; ExitCallback
            // is the path that clears those.
            processInitialized = false;
            __native_startup_state = __enative_startup_state.__uninitialized;
        }

        /// <summary>
        /// Both exit callbacks only zero the capacity counter; the exit list block and its begin
        /// and end pointers are left untouched.
        /// </summary>
        internal static void _app_exit_callback() => __exit_list_size = 0;

        internal static void _exit_callback() => __exit_list_size = 0;

        /// <summary>
        /// Normal GCHandle to the shared lock object; its IsAllocated flag is what makes the lock
        /// count as available.
        /// </summary>
        static GCHandle lockObject;

        internal static void AllocateLockObject(object value)
        {
            // Frees any previous handle first, so reallocating does not leave an older handle
            // allocated.
            FreeLockObject();
            lockObject = GCHandle.Alloc(value);
        }

        /// <summary>
        /// Returns null once the handle is freed, which IsLockAvailable and TryEnterLock rely on.
        /// </summary>
        internal static object GetLockObject() => lockObject.IsAllocated ? lockObject.Target : null;

        internal static void FreeLockObject()
        {
            // The IsAllocated test makes a second call harmless, since GCHandle.Free throws on an
            // unallocated handle.
            if (lockObject.IsAllocated)
                lockObject.Free();
        }

        /// <summary>
        /// Copies a native count-plus-pointer collection into self: the count is copied, and a
        /// fresh HGlobal block of count*sizeof(T) bytes is allocated and filled from other's items;
        /// self then owns that block. For two EUserContract items of 20 bytes each, 40 bytes are
        /// allocated and copied.
        /// </summary>
        static unsafe void CopyCollection<T>(byte* self, byte* other) where T : unmanaged
        {
            int count = *(int*)other;
            *(int*)self = count;
            // With a zero count, nothing is copied.
            var items = (T*)Marshal.AllocHGlobal(count * sizeof(T));
            // The source pointer sits at offset 4, after the 4-byte count of the 32-bit layout.
            Buffer.MemoryCopy(*(T**)(other + 4), items, count * sizeof(T), count * sizeof(T));
            *(T**)(self + 4) = items;
        }

        /// <summary>
        /// Frees the block only when bit 0 of flags is set, and returns the same pointer either
        /// way, so an even flags value deletes nothing.
        /// </summary>
        static unsafe void* DeleteVector(void* items, uint flags)
        {
            if ((flags & 1) != 0)
                Marshal.FreeHGlobal((IntPtr)items);
            return items;
        }

        // Vector copies of the collections and vector deletes of their items.
        internal static unsafe void CopyUserContracts(EUserContractCollection* self, EUserContractCollection* other) => CopyCollection<EUserContract>((byte*)self, (byte*)other);
        /// <summary>
        /// Each delete releases a block from the same HGlobal heap that the matching copy allocated
        /// from.
        /// </summary>
        internal static unsafe void* DeleteUserContracts(EUserContract* items, uint flags) => DeleteVector(items, flags);
        internal static unsafe void CopyFileContracts(EFileContractCollection* self, EFileContractCollection* other) => CopyCollection<EFileContract>((byte*)self, (byte*)other);
        internal static unsafe void* DeleteFileContracts(EFileContract* items, uint flags) => DeleteVector(items, flags);
        internal static unsafe void CopyDocumentContracts(EDocumentContractCollection* self, EDocumentContractCollection* other) => CopyCollection<EDocumentContract>((byte*)self, (byte*)other);
        internal static unsafe void* DeleteDocumentContracts(EDocumentContract* items, uint flags) => DeleteVector(items, flags);
        internal static unsafe void CopyStrings(EStringCollection* self, EStringCollection* other) => CopyCollection<IntPtr>((byte*)self, (byte*)other);
    }
}

namespace WSPublishing
{
    /// <summary>
    /// Service contract with no operations, under the tempuri namespace that the upload contract
    /// also uses.
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface IPublishingService { }

    /// <summary>
    /// Data contract serialized by WCF; no member sets a Name, so property names are the wire
    /// names, and renaming one changes the message.
    /// </summary>
    [DataContract] public class ApplicationInfo
    {
        [DataMember] public string ShortName { get; set; }
        [DataMember] public int License { get; set; }
        [DataMember] public string WebKey { get; set; }
        [DataMember] public string Version { get; set; }
        [DataMember] public string CountryId { get; set; }
        [DataMember] public string MachineKey { get; set; }
        [DataMember] public string ActivationCode { get; set; }
    }

    /// <summary>
    /// A single string member.
    /// </summary>
    [DataContract] public class AuthenticationContract { [DataMember] public string Token { get; set; } }

    [DataContract] public class UserContract
    {
        [DataMember] public string FirstName { get; set; }
        [DataMember] public bool IsAdmin { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public string Username { get; set; }
    }

    [DataContract] public class FileContract
    {
        [DataMember] public string FileName { get; set; }
        [DataMember] public int FileSize { get; set; }
    }

    [DataContract] public class FolderContract
    {
        [DataMember] public string Name { get; set; }
        /// <summary>
        /// The data contract serializer writes byte arrays as base64 text in the message.
        /// </summary>
        [DataMember] public byte[] Picture { get; set; }
        [DataMember] public string PictureType { get; set; }
    }

    [DataContract] public class PublicationIdentifierContract
    {
        /// <summary>
        /// Both ids are Guids; ToManagedGuid builds this type from a native _GUID.
        /// </summary>
        [DataMember] public Guid DatabaseId { get; set; }
        [DataMember] public Guid PublicationId { get; set; }
    }
}

namespace WSUpload
{
    /// <summary>
    /// Same members as WSPublishing.ApplicationInfo but a distinct type, so values move between the
    /// two member by member.
    /// </summary>
    [DataContract] public class ApplicationInfo
    {
        [DataMember] public string ShortName { get; set; }
        [DataMember] public int License { get; set; }
        [DataMember] public string WebKey { get; set; }
        [DataMember] public string Version { get; set; }
        [DataMember] public string CountryId { get; set; }
        [DataMember] public string MachineKey { get; set; }
        [DataMember] public string ActivationCode { get; set; }
    }

    [DataContract] public class AuthenticationContract { [DataMember] public string Token { get; set; } }

    [DataContract] public class FileContract
    {
        [DataMember] public string FileName { get; set; }
        [DataMember] public int FileSize { get; set; }
    }

    [DataContract] public class PublicationIdentifierContract
    {
        [DataMember] public Guid DatabaseId { get; set; }
        [DataMember] public Guid PublicationId { get; set; }
    }

    /// <summary>
    /// Nests the FileContract and PublicationIdentifierContract of this namespace, not the
    /// WSPublishing ones.
    /// </summary>
    [DataContract] public class UploadFileContract
    {
        [DataMember] public string DocumentName { get; set; }
        [DataMember] public FileContract File { get; set; }
        [DataMember] public PublicationIdentifierContract Publication { get; set; }
        [DataMember] public Guid UploadId { get; set; }
    }

    [ServiceContract(Namespace = "http://tempuri.org/")]
    public interface IUploadService { }

    /// <summary>
    /// Declares no constructors, so only the parameterless one that calls ClientBase's default
    /// constructor exists, which takes its endpoint from configuration.
    /// </summary>
    public class UploadServiceClient : ClientBase<IUploadService>, IUploadService { }
}
