/*
 * Lets managed code build, copy, free and read native records that live in unmanaged memory,
 * treating each record as raw bytes at fixed offsets with 4-byte pointer slots. It turns those
 * records into the request objects of the WSPublishing and WSUpload service proxies, and builds
 * the WCF binding those proxies use. Construct functions zero every owned pointer slot, Set
 * functions replace a slot's string through CopyString, and Destroy functions hand each owned slot
 * to the native delete. A record must be constructed before any Set or Destroy call, since each of
 * them deletes whatever the slot holds. Holder records keep a managed service client reachable
 * from native memory through a GCHandle until they are destroyed.
 */
using System;
using System.Security;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;

namespace b
{
    internal partial class ManagedModule 
    {
        /// <summary>
        /// The pointer-encoding entry points come from KERNEL32 with StdCall, the same convention
        /// as the other Windows API import, Sleep.
        /// </summary>
        [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
        [SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SecurityCritical]
        public static unsafe extern void* DecodePointer(void* Ptr);

        /// <summary>
        /// Binds by name into MSVCR100 with Cdecl, the convention its C exports use.
        /// </summary>
        [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = false)]
        [SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SecurityCritical]
        public static unsafe extern void* _encoded_null();

        [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
        [SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SecurityCritical]
        public static unsafe extern void* EncodePointer(void* Ptr);

        /// <summary>
        /// Every import that follows carries SuppressUnmanagedCodeSecurity, which skips the
        /// runtime's stack walk for the unmanaged-code permission on each call. Here p1 is the
        /// destination's size in bytes, terminator included.
        /// </summary>
        [DllImport("MSVCR100.dll", EntryPoint="strcpy_s", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

        /// <summary>
        /// Counts bytes up to the terminating zero, not including it. CopyString and
        /// SetExceptionMessage add one to this count for the terminator.
        /// </summary>
        [DllImport("MSVCR100.dll", EntryPoint="strlen", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern uint strlen(sbyte* p0);

        [DllImport("MSVCR100.dll", EntryPoint="??3@YAXPAX@Z", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void delete(void* p0);
        
        /// <summary>
        /// Allocates p0 bytes from the same native heap that delete releases.
        /// </summary>
        [DllImport("MSVCR100.dll", EntryPoint="??2@YAPAXI@Z", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void* @new(uint p0);

        [DllImport("MSVCR100.dll", EntryPoint="_CxxThrowException", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);


        /// <summary>
        /// The functions below are bound to MSVCR100 exports by entry-point name.
        /// </summary>
        [DllImport("MSVCR100.dll", EntryPoint="memset", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void* memset(void* p0, int p1, uint p2);

        /// <summary>
        /// Copies p2 raw bytes. SetFolderPicture and SetPublicationPicture use it for binary
        /// pictures, which may hold zero bytes and so cannot be copied with string functions.
        /// </summary>
        [DllImport("MSVCR100.dll", EntryPoint="memcpy", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void* memcpy(void* p0, void* p1, uint p2);

        /// <summary>
        /// Returns zero only when both strings hold the same bytes. AssignUserContract relies on
        /// that to skip reallocating strings that are already equal.
        /// </summary>
        [DllImport("MSVCR100.dll", EntryPoint="strcmp", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern int strcmp(sbyte* p0, sbyte* p1);

        /// <summary>
        /// These two declarations carry no DllImport, so the runtime binds them by MethodImpl
        /// alone.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static unsafe extern void* _getFiberPtrId();

        [DllImport("MSVCR100.dll", EntryPoint="_amsg_exit", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void _amsg_exit(int p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        internal static unsafe extern void __security_init_cookie();

        /// <summary>
        /// Takes a count of milliseconds.
        /// </summary>
        [DllImport("KERNEL32.dll", EntryPoint="Sleep", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void Sleep(uint p0);


        [DllImport("MSVCR100.dll", EntryPoint="_cexit", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void _cexit();


        [DllImport("MSVCR100.dll", EntryPoint="terminate", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void terminate();

        [DllImport("MSVCR100.dll", EntryPoint="__FrameUnwindFilter", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
        
        /// <summary>
        /// Writes only the flag in byte 0, setting it to 1. The year, month, day and the three ints
        /// at offsets 8, 12 and 16 keep whatever the memory already held.
        /// </summary>
        internal static unsafe SyveNorDateTime* ConstructDateTime(SyveNorDateTime* self)
        { *(sbyte*) self = 1; return self; }

        /// <summary>
        /// Copies every field of other into self. No memory is owned, so no freeing is needed
        /// first.
        /// </summary>
        internal static unsafe SyveNorDateTime* ConstructDateTime(SyveNorDateTime* self, SyveNorDateTime* other)
        { CopyDateTime(self, other); return self; }

        /// <summary>
        /// Byte 0 becomes 1 only when year, month and day are all zero; for example year 0, month
        /// 0, day 0 gives 1, while any nonzero part gives 0. Year goes to offset 2 as a ushort,
        /// month to offset 4, day to offset 5. The ints at 8, 12 and 16 are not written.
        /// </summary>
        internal static unsafe SyveNorDateTime* ConstructDateTime(SyveNorDateTime* self, ushort year, byte month, byte day)
        { *(sbyte*) self = (sbyte)(((year == 0) && ((month == 0) && (day == 0))) ? 1 : 0); *(ushort*) (((sbyte*) self) + 2) = year; *(byte*) (((sbyte*) self) + 4) = month; *(byte*) (((sbyte*) self) + 5) = day; return self; }

        /// <summary>
        /// Nothing to release: the record holds no pointers.
        /// </summary>
        internal static unsafe void DestroyDateTime(SyveNorDateTime* self)
        {}
        /// <summary>
        /// Copies field by field instead of as one block. This skips byte 1 and bytes 6 to 7, which
        /// lie between fields, and covers the three ints ending at byte 20.
        /// </summary>
        internal static unsafe void CopyDateTime(SyveNorDateTime* self, SyveNorDateTime* other)
        { *(byte*) self = *(byte*) other; *(ushort*) (((sbyte*) self) + 2) = *(ushort*) (((sbyte*) other) + 2); *(byte*) (((sbyte*) self) + 4) = *(byte*) (((sbyte*) other) + 4); *(byte*) (((sbyte*) self) + 5) = *(byte*) (((sbyte*) other) + 5); *(int*) (((sbyte*) self) + 8) = *(int*) (((sbyte*) other) + 8); *(int*) (((sbyte*) self) + 12) = *(int*) (((sbyte*) other) + 12); *(int*) (((sbyte*) self) + 16) = *(int*) (((sbyte*) other) + 16); }

        /// <summary>
        /// The int at offset 0 and the items pointer at offset 4 both start at zero, so the empty
        /// collection owns no item array.
        /// </summary>
        internal static unsafe EUserContractCollection* ConstructUserContractCollection(EUserContractCollection* self)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; return self; }

        /// <summary>
        /// Zeroes both slots before copying, so CopyUserContracts starts from an empty collection
        /// rather than from leftover memory.
        /// </summary>
        internal static unsafe EUserContractCollection* ConstructUserContractCollection(EUserContractCollection* self, EUserContractCollection* other)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; CopyUserContracts(self, other); return self; }

        /// <summary>
        /// Reads the items pointer at offset 4 and hands it to DeleteUserContracts only when it is
        /// non-null. The int at offset 0 and the pointer slot itself are left unchanged.
        /// </summary>
        internal static unsafe void DestroyUserContractCollection(EUserContractCollection* self)
        { EUserContract* items = *((EUserContract**)(((sbyte*) self) + 4)); if (items != null) DeleteUserContracts(items, 3); }

        /// <summary>
        /// Indexes the item array with a 20-byte stride, the size of one user contract (five 4-byte
        /// slots). For example pos 3 gives the item at byte 60 of the array. pos is not checked
        /// against the count at offset 0, so callers must keep it below that count.
        /// </summary>
        internal static unsafe EUserContract* GetUserContract(EUserContractCollection* self, uint pos)
        { return ((EUserContract*)(((sbyte*)(*((EUserContract**)(((sbyte*) self) + 4)))) + (int)(pos * 20))); }

        /// <summary>
        /// Same two-slot layout as the user collection: an int at offset 0 and an item pointer at
        /// offset 4, both zeroed.
        /// </summary>
        internal static unsafe EFileContractCollection* ConstructFileContractCollection(EFileContractCollection* self)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; return self; }

        internal static unsafe EFileContractCollection* ConstructFileContractCollection(EFileContractCollection* self, EFileContractCollection* other)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; CopyFileContracts(self, other); return self; }

        /// <summary>
        /// Frees the item array through DeleteFileContracts, and only when the pointer at offset 4
        /// is set.
        /// </summary>
        internal static unsafe void DestroyFileContractCollection(EFileContractCollection* self)
        { EFileContract* items = *((EFileContract**)(((sbyte*) self) + 4)); if (items != null) DeleteFileContracts(items, 3); }

        /// <summary>
        /// A file contract is 8 bytes, a name pointer followed by an int size, so pos 2 lands at
        /// byte 16.
        /// </summary>
        internal static unsafe EFileContract* GetFileContract(EFileContractCollection* self, uint pos)
        { return ((EFileContract*)(((sbyte*)(*((EFileContract**)(((sbyte*) self) + 4)))) + (int)(pos * 8))); }

        /// <summary>
        /// Same header as the other collections: a zeroed int and a zeroed item pointer.
        /// </summary>
        internal static unsafe EDocumentContractCollection* ConstructDocumentContractCollection(EDocumentContractCollection* self)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; return self; }

        internal static unsafe EDocumentContractCollection* ConstructDocumentContractCollection(EDocumentContractCollection* self, EDocumentContractCollection* other)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; CopyDocumentContracts(self, other); return self; }

        internal static unsafe void DestroyDocumentContractCollection(EDocumentContractCollection* self)
        { EDocumentContract* items = *((EDocumentContract**)(((sbyte*) self) + 4)); if (items != null) DeleteDocumentContracts(items, 3); }

        /// <summary>
        /// A document contract spans 44 bytes; its string slots lie at offsets 0, 4, 8 and 36 (see
        /// SetDocumentText1 to SetDocumentText4). pos 1 starts at byte 44.
        /// </summary>
        internal static unsafe EDocumentContract* GetDocumentContract(EDocumentContractCollection* self, uint pos)
        { return ((EDocumentContract*)(((sbyte*)(*((EDocumentContract**)(((sbyte*) self) + 4)))) + (int)(pos * 44))); }

        /// <summary>
        /// Zeroes the same two 4-byte slots as the other collections.
        /// </summary>
        internal static unsafe EStringCollection* ConstructStringCollection(EStringCollection* self)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; return self; }

        internal static unsafe EStringCollection* ConstructStringCollection(EStringCollection* self, EStringCollection* other)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; CopyStrings(self, other); return self; }

        /// <summary>
        /// Zeroes all eight 4-byte slots. Seven hold owned strings: short name 0, web key 8,
        /// version 12, country 16, language 20, machine key 24 and activation code 28. The int at
        /// offset 4 holds the license number.
        /// </summary>
        internal static unsafe EApplicationInfo* ConstructApplicationInfo(EApplicationInfo* self)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; *((int*)(((sbyte*) self) + 8)) = 0; *((int*)(((sbyte*) self) + 12)) = 0; *((int*)(((sbyte*) self) + 16)) = 0; *((int*)(((sbyte*) self) + 20)) = 0; *((int*)(((sbyte*) self) + 24)) = 0; *((int*)(((sbyte*) self) + 28)) = 0; return self; }

        /// <summary>
        /// Releases the seven string slots and skips offset 4, which is a plain int. The slots are
        /// not reset to zero afterwards, so the record must not be destroyed twice.
        /// </summary>
        internal static unsafe void DestroyApplicationInfo(EApplicationInfo* self)
        { delete(*((void**)(((sbyte*) self) + 0))); delete(*((void**)(((sbyte*) self) + 8))); delete(*((void**)(((sbyte*) self) + 12))); delete(*((void**)(((sbyte*) self) + 16))); delete(*((void**)(((sbyte*) self) + 20))); delete(*((void**)(((sbyte*) self) + 24))); delete(*((void**)(((sbyte*) self) + 28))); }

        /// <summary>
        /// Zeroes every slot first so that each Set call below deletes only zero. Each string is
        /// then duplicated into a new buffer, so the two records never share memory.
        /// </summary>
        internal static unsafe EApplicationInfo* ConstructApplicationInfo(EApplicationInfo* self, EApplicationInfo* other)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; *((int*)(((sbyte*) self) + 8)) = 0; *((int*)(((sbyte*) self) + 12)) = 0; *((int*)(((sbyte*) self) + 16)) = 0; *((int*)(((sbyte*) self) + 20)) = 0; *((int*)(((sbyte*) self) + 24)) = 0; *((int*)(((sbyte*) self) + 28)) = 0; SetShortName(self, *((sbyte**)(((sbyte*) other) + 0))); SetWebKey(self, *((sbyte**)(((sbyte*) other) + 8))); SetVersion(self, *((sbyte**)(((sbyte*) other) + 12))); SetCountryId(self, *((sbyte**)(((sbyte*) other) + 16))); SetMachineKey(self, *((sbyte**)(((sbyte*) other) + 24))); SetActivationCode(self, *((sbyte**)(((sbyte*) other) + 28))); SetLicense(self, *((int*)(((sbyte*) other) + 4))); SetLanguageId(self, *((sbyte**)(((sbyte*) other) + 20))); return self; }

        /// <summary>
        /// Each setter below passes the address of one slot to CopyString, which frees the old
        /// buffer and stores a fresh copy or zero.
        /// </summary>
        internal static unsafe void SetShortName(EApplicationInfo* self, sbyte* kszShortName)
        { CopyString(((sbyte**)(((sbyte*) self) + 0)), kszShortName); }

        internal static unsafe void SetWebKey(EApplicationInfo* self, sbyte* kszWebKey)
        { CopyString(((sbyte**)(((sbyte*) self) + 8)), kszWebKey); }

        internal static unsafe void SetVersion(EApplicationInfo* self, sbyte* kszVersion)
        { CopyString(((sbyte**)(((sbyte*) self) + 12)), kszVersion); }

        internal static unsafe void SetCountryId(EApplicationInfo* self, sbyte* kszCountryId)
        { CopyString(((sbyte**)(((sbyte*) self) + 16)), kszCountryId); }

        internal static unsafe void SetMachineKey(EApplicationInfo* self, sbyte* kszMachineKey)
        { CopyString(((sbyte**)(((sbyte*) self) + 24)), kszMachineKey); }

        internal static unsafe void SetActivationCode(EApplicationInfo* self, sbyte* kszActivationCode)
        { CopyString(((sbyte**)(((sbyte*) self) + 28)), kszActivationCode); }

        /// <summary>
        /// The license is stored by value; there is nothing to free.
        /// </summary>
        internal static unsafe void SetLicense(EApplicationInfo* self, int kszLicense)
        { *((int*)(((sbyte*) self) + 4)) = kszLicense; }

        internal static unsafe void SetLanguageId(EApplicationInfo* self, sbyte* kszLanguageId)
        { CopyString(((sbyte**)(((sbyte*) self) + 20)), kszLanguageId); }

        /// <summary>
        /// Reads byte 36 as a flag: any nonzero value counts as true. The U1 return marshalling
        /// makes the bool one byte wide when seen from native code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool GetServiceFlag(EAuthenticatedPublishingService* self)
        { return (*((byte*)(((sbyte*) self) + 36)) != 0); }

        /// <summary>
        /// Returns the pointer stored at offset 40 as is. The record keeps ownership of it.
        /// </summary>
        internal static unsafe sbyte* GetServiceText(EAuthenticatedPublishingService* self)
        { return *((sbyte**)(((sbyte*) self) + 40)); }

        /// <summary>
        /// Returns the pointer held at offset 32, not the address of an embedded record.
        /// </summary>
        internal static unsafe EAuthenticationContract* GetServiceAuthentication(EAuthenticatedPublishingService* self)
        { return *((EAuthenticationContract**)(((sbyte*) self) + 32)); }

        /// <summary>
        /// Same steps as CopyString, applied to the slot at offset 4. For a 5-character message it
        /// allocates 6 bytes, so the terminator fits. A null message leaves the slot zero.
        /// </summary>
        internal static unsafe void SetExceptionMessage(SyveNorException* self, sbyte* kszMessage)
        { delete(*((void**)(((sbyte*) self) + 4))); if (kszMessage != null) { int length = (int)strlen(kszMessage) + 1; sbyte* copy = (sbyte*)@new((uint)length); *((sbyte**)(((sbyte*) self) + 4)) = copy; strcpy_s(*((sbyte**)(((sbyte*) self) + 4)), (uint)length, kszMessage); } else *((int*)(((sbyte*) self) + 4)) = 0; }

        /// <summary>
        /// Always runs the destructor. Bit 0 of flags decides whether the holder's own memory is
        /// freed as well: flags 1 frees it, flags 0 leaves it for the caller. self is returned
        /// either way, even after it has been freed.
        /// </summary>
        internal static unsafe void* DeletePublishingServiceHolder(PublishingServiceHolder* self, uint flags)
        { DestroyPublishingServiceHolder(self); if ((flags & 1) != 0) delete(self); return self; }

        /// <summary>
        /// Same flags rule: the token is always freed, and the record itself only when bit 0 is
        /// set.
        /// </summary>
        internal static unsafe void* DeleteAuthenticationContract(EAuthenticationContract* self, uint flags)
        { DestroyAuthenticationContract(self); if ((flags & 1) != 0) delete(self); return self; }

        /// <summary>
        /// Allocates a normal GCHandle for the service and stores its IntPtr in the first pointer
        /// slot. The handle keeps the client alive even though the only reference to it sits in
        /// unmanaged memory.
        /// </summary>
        internal static unsafe PublishingServiceHolder* ConstructPublishingServiceHolder(PublishingServiceHolder* self, WSPublishing.IPublishingService service)
        { *((void**)self) = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(service)); return self; }

        /// <summary>
        /// Frees the GCHandle, which ends the reference to the service, and then zeroes the slot.
        /// Exactly one Destroy must follow each Construct, because a freed handle must not be freed
        /// again.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe void DestroyPublishingServiceHolder(PublishingServiceHolder* self)
        { GCHandle.FromIntPtr(new IntPtr(*((void**)self))).Free(); *((int*)self) = 0; }

        /// <summary>
        /// Turns the stored IntPtr back into the GCHandle and casts its target. This is valid only
        /// between ConstructPublishingServiceHolder and DestroyPublishingServiceHolder.
        /// </summary>
        [SecuritySafeCritical]
        internal static unsafe WSPublishing.IPublishingService GetPublishingService(PublishingServiceHolder* self)
        { return (WSPublishing.IPublishingService)GCHandle.FromIntPtr(new IntPtr(*((void**)self))).Target; }

        /// <summary>
        /// The record is a single owned string pointer, the token; it starts at zero.
        /// </summary>
        internal static unsafe EAuthenticationContract* ConstructAuthenticationContract(EAuthenticationContract* self)
        { *((int*)self) = 0; return self; }

        /// <summary>
        /// Frees the token buffer but leaves the slot unchanged.
        /// </summary>
        internal static unsafe void DestroyAuthenticationContract(EAuthenticationContract* self)
        { delete(*((void**)self)); }

        /// <summary>
        /// Copies the token into a fresh buffer, so the two records never share it.
        /// </summary>
        internal static unsafe EAuthenticationContract* ConstructAuthenticationContract(EAuthenticationContract* self, EAuthenticationContract* other)
        { *((int*)self) = 0; SetToken(self, *((sbyte**)other)); return self; }

        internal static unsafe void SetToken(EAuthenticationContract* self, sbyte* kszToken)
        { CopyString(((sbyte**)self), kszToken); }

        /// <summary>
        /// Zeroes byte 0, the ints from 4 through 44, a long at 48 and an int at 56, so the record
        /// covers at least 60 bytes. The only owned pointer is at offset 32.
        /// </summary>
        internal static unsafe EAuthorizationContract* ConstructAuthorizationContract(EAuthorizationContract* self)
        { *((sbyte*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; *((int*)(((sbyte*) self) + 8)) = 0; *((int*)(((sbyte*) self) + 12)) = 0; *((int*)(((sbyte*) self) + 16)) = 0; *((int*)(((sbyte*) self) + 20)) = 0; *((int*)(((sbyte*) self) + 24)) = 0; *((int*)(((sbyte*) self) + 28)) = 0; *((int*)(((sbyte*) self) + 32)) = 0; *((int*)(((sbyte*) self) + 36)) = 0; *((int*)(((sbyte*) self) + 40)) = 0; *((int*)(((sbyte*) self) + 44)) = 0; *((long*)(((sbyte*) self) + 48)) = 0; *((int*)(((sbyte*) self) + 56)) = 0; return self; }

        /// <summary>
        /// Only offset 32 is released; every other field is plain data.
        /// </summary>
        internal static unsafe void DestroyAuthorizationContract(EAuthorizationContract* self)
        { delete(*((void**)(((sbyte*) self) + 32))); }

        internal static unsafe void SetAuthorizationMessage(EAuthorizationContract* self, sbyte* kszMessage)
        { CopyString(((sbyte**)(((sbyte*) self) + 32)), kszMessage); }

        /// <summary>
        /// Byte 0 says whether an explicit proxy is used and byte 12 whether Windows credentials
        /// are sent (both read in CreateBinding). Byte 24 is the bypass-on-local flag. Offsets 4,
        /// 16 and 20 are owned strings, with the address at 4. The int at 8 is plain data.
        /// </summary>
        internal static unsafe SyveNorDataDefaultProxy* ConstructDefaultProxy(SyveNorDataDefaultProxy* self)
        { *((sbyte*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; *((int*)(((sbyte*) self) + 8)) = 0; *((sbyte*)(((sbyte*) self) + 12)) = 0; *((int*)(((sbyte*) self) + 16)) = 0; *((int*)(((sbyte*) self) + 20)) = 0; *((sbyte*)(((sbyte*) self) + 24)) = 0; return self; }

        /// <summary>
        /// Frees the three string slots; the flags and the int at offset 8 need no release.
        /// </summary>
        internal static unsafe void DestroyDefaultProxy(SyveNorDataDefaultProxy* self)
        { delete(*((void**)(((sbyte*) self) + 4))); delete(*((void**)(((sbyte*) self) + 16))); delete(*((void**)(((sbyte*) self) + 20))); }
        /// <summary>
        /// After zeroing, the strings are duplicated with the Set functions and the flags and int
        /// are copied by value; the flag at byte 0 is copied last.
        /// </summary>
        internal static unsafe SyveNorDataDefaultProxy* ConstructDefaultProxy(SyveNorDataDefaultProxy* self, SyveNorDataDefaultProxy* other)
        { *((sbyte*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; *((int*)(((sbyte*) self) + 8)) = 0; *((sbyte*)(((sbyte*) self) + 12)) = 0; *((int*)(((sbyte*) self) + 16)) = 0; *((int*)(((sbyte*) self) + 20)) = 0; *((sbyte*)(((sbyte*) self) + 24)) = 0; SetProxyAddress(self, *((sbyte**)(((sbyte*) other) + 4))); *((int*)(((sbyte*) self) + 8)) = *((int*)(((sbyte*) other) + 8)); *((bool*)(((sbyte*) self) + 12)) = *((bool*)(((sbyte*) other) + 12)); SetProxyText1(self, *((sbyte**)(((sbyte*) other) + 16))); SetProxyText2(self, *((sbyte**)(((sbyte*) other) + 20))); *((bool*)(((sbyte*) self) + 24)) = *((bool*)(((sbyte*) other) + 24)); *((bool*)(((sbyte*) self))) = *((bool*)(((sbyte*) other) + 0)); return self; }

        internal static unsafe void SetProxyAddress(SyveNorDataDefaultProxy* self, sbyte* kszAddress)
        { CopyString(((sbyte**)(((sbyte*) self) + 4)), kszAddress); }

        internal static unsafe void SetProxyText1(SyveNorDataDefaultProxy* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 16)), kszValue); }

        internal static unsafe void SetProxyText2(SyveNorDataDefaultProxy* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 20)), kszValue); }

        /// <summary>
        /// new string(sbyte*) decodes each native string with the system's ANSI code page and turns
        /// a null pointer into an empty string. An unset field therefore reaches the service as ""
        /// rather than null. The license at offset 4 is copied as an int. The language slot at
        /// offset 20 is not read.
        /// </summary>
        internal static unsafe WSPublishing.ApplicationInfo ToPublishingContract(EApplicationInfo* application)
        { WSPublishing.ApplicationInfo contract = new WSPublishing.ApplicationInfo(); contract.ShortName = new string(*((sbyte**)(((sbyte*) application) + 0))); contract.License = *((int*)(((sbyte*) application) + 4)); contract.WebKey = new string(*((sbyte**)(((sbyte*) application) + 8))); contract.Version = new string(*((sbyte**)(((sbyte*) application) + 12))); contract.CountryId = new string(*((sbyte**)(((sbyte*) application) + 16))); contract.MachineKey = new string(*((sbyte**)(((sbyte*) application) + 24))); contract.ActivationCode = new string(*((sbyte**)(((sbyte*) application) + 28))); return contract; }

        /// <summary>
        /// The token at offset 0 becomes the contract's Token, and a null pointer becomes an empty
        /// string.
        /// </summary>
        internal static unsafe WSPublishing.AuthenticationContract ToPublishingContract(EAuthenticationContract* authentication)
        { WSPublishing.AuthenticationContract contract = new WSPublishing.AuthenticationContract(); contract.Token = new string(*((sbyte**)(((sbyte*) authentication) + 0))); return contract; }

        /// <summary>
        /// Password alone is tested for null first, so the service can tell a missing password
        /// (null) from an empty one. The other string fields turn null into "". IsAdmin reads the
        /// byte at offset 4 as a bool.
        /// </summary>
        internal static unsafe WSPublishing.UserContract ToPublishingContract(EUserContract* userContract)
        { WSPublishing.UserContract contract = new WSPublishing.UserContract(); contract.FirstName = new string(*((sbyte**)(((sbyte*) userContract) + 0))); contract.IsAdmin = *((bool*)(((sbyte*) userContract) + 4)); contract.LastName = new string(*((sbyte**)(((sbyte*) userContract) + 8))); if ((*((sbyte**)(((sbyte*) userContract) + 12)) == null)) contract.Password = null; else contract.Password = new string(*((sbyte**)(((sbyte*) userContract) + 12))); contract.Username = new string(*((sbyte**)(((sbyte*) userContract) + 16))); return contract; }

        /// <summary>
        /// The name at 0 and the int size at 4 map one to one. The size is copied as is, with no
        /// check for negative values.
        /// </summary>
        internal static unsafe WSPublishing.FileContract ToPublishingContract(EFileContract* fileContract)
        { WSPublishing.FileContract contract = new WSPublishing.FileContract(); contract.FileName = new string(*((sbyte**)(((sbyte*) fileContract) + 0))); contract.FileSize = *((int*)(((sbyte*) fileContract) + 4)); return contract; }

        /// <summary>
        /// Name is assigned only when its pointer is set, so otherwise the contract keeps its
        /// default. A picture is copied only when both the pointer at 4 and the size at 8 are
        /// nonzero; a size of 3, for example, yields a new 3-byte array. If either is zero, Picture
        /// is null. PictureType is read only when its slot at 12 is nonzero.
        /// </summary>
        internal static unsafe WSPublishing.FolderContract ToPublishingContract(EFolderContract* folderContract)
        { WSPublishing.FolderContract contract = new WSPublishing.FolderContract(); if ((*((sbyte**)(((sbyte*) folderContract) + 0)) != null)) contract.Name = new string(*((sbyte**)(((sbyte*) folderContract) + 0))); WSPublishing.FolderContract g = default(WSPublishing.FolderContract); if ((((*((sbyte**)(((sbyte*) folderContract) + 4)) != null) && (*((int*)(((sbyte*) folderContract) + 8)) != 0)))) { contract.Picture = new byte[*((int*)(((sbyte*) folderContract) + 8))]; IntPtr m = new IntPtr(*((sbyte**)(((sbyte*) folderContract) + 4))); Marshal.Copy(m, contract.Picture, 0, *((int*)(((sbyte*) folderContract) + 8))); } else contract.Picture = null; if (((*((int*)(((sbyte*) folderContract) + 12)) != 0))) contract.PictureType = new string(*((sbyte**)(((sbyte*) folderContract) + 12))); g = contract; return g; }

        /// <summary>
        /// Reads 16 bytes as a uint, two ushorts and eight single bytes, the field order of a
        /// Windows GUID. The multi-byte fields are read in the machine's own byte order.
        /// </summary>
        internal static unsafe Guid ToGuid(_GUID* self)
        { return new Guid(*((uint*)(((sbyte*) self) + 0)), *((ushort*)(((sbyte*) self) + 4)), *((ushort*)(((sbyte*) self) + 6)), *((byte*)(((sbyte*) self) + 8)), *((byte*)(((sbyte*) self) + 9)), *((byte*)(((sbyte*) self) + 10)), *((byte*)(((sbyte*) self) + 11)), *((byte*)(((sbyte*) self) + 12)), *((byte*)(((sbyte*) self) + 13)), *((byte*)(((sbyte*) self) + 14)), *((byte*)(((sbyte*) self) + 15))); }

        /// <summary>
        /// The record holds two GUIDs back to back, 32 bytes in all: the database id at 0 and the
        /// publication id at 16.
        /// </summary>
        internal static unsafe WSPublishing.PublicationIdentifierContract ToPublishingContract(EPublicationIdentifierContract* publication)
        { WSPublishing.PublicationIdentifierContract contract = new WSPublishing.PublicationIdentifierContract(); contract.DatabaseId = ToGuid(((_GUID*)publication)); contract.PublicationId = ToGuid(((_GUID*)(((sbyte*) publication) + 16))); return contract; }

        internal static unsafe DateTime ToDateTime(SyveNorDateTime* date)
        {
            // Builds a UTC DateTime from the year at 2, the month at 4 and the day at 5, then the
            // ints at 8, 12 and 16 as hour, minute and second. The flag in byte 0 is ignored. A
            // record built with year, month and day all zero makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            return new DateTime(*((ushort*)(((sbyte*) date) + 2)), *((byte*)(((sbyte*) date) + 4)), *((byte*)(((sbyte*) date) + 5)), *((int*)(((sbyte*) date) + 8)), *((int*)(((sbyte*) date) + 12)), *((int*)(((sbyte*) date) + 16)), DateTimeKind.Utc);
        }

        /// <summary>
        /// Returns null, not an empty array, when data is null or len is zero. Otherwise it copies
        /// len bytes; len is cast to int, so a value above int.MaxValue would turn negative.
        /// </summary>
        internal static unsafe byte[] ToByteArray(byte* data, uint len)
        { if (data != null && len != 0) { byte[] bytes = new byte[(int)len]; Marshal.Copy(new IntPtr(data), bytes, 0, (int)len); return bytes; } return null; }

        /// <summary>
        /// Same field mapping and null-to-empty rule as the publishing version, but it fills the
        /// upload service's own ApplicationInfo type.
        /// </summary>
        internal static unsafe WSUpload.ApplicationInfo ToUploadContract(EApplicationInfo* application)
        { WSUpload.ApplicationInfo contract = new WSUpload.ApplicationInfo(); contract.ShortName = new string(*((sbyte**)(((sbyte*) application) + 0))); contract.License = *((int*)(((sbyte*) application) + 4)); contract.WebKey = new string(*((sbyte**)(((sbyte*) application) + 8))); contract.Version = new string(*((sbyte**)(((sbyte*) application) + 12))); contract.CountryId = new string(*((sbyte**)(((sbyte*) application) + 16))); contract.MachineKey = new string(*((sbyte**)(((sbyte*) application) + 24))); contract.ActivationCode = new string(*((sbyte**)(((sbyte*) application) + 28))); return contract; }

        /// <summary>
        /// Same as the publishing token conversion, but for the upload contract type.
        /// </summary>
        internal static unsafe WSUpload.AuthenticationContract ToUploadContract(EAuthenticationContract* authentication)
        { WSUpload.AuthenticationContract contract = new WSUpload.AuthenticationContract(); contract.Token = new string(*((sbyte**)(((sbyte*) authentication) + 0))); return contract; }

        /// <summary>
        /// The request embeds its parts instead of pointing to them. The name pointer is at 0, an
        /// 8-byte file contract at 4 and a 32-byte publication identifier at 12, so the upload GUID
        /// begins at 4 + 8 + 32 = 44.
        /// </summary>
        internal static unsafe WSUpload.UploadFileContract ToUploadContract(EUploadFileContract* request)
        { WSUpload.UploadFileContract contract = new WSUpload.UploadFileContract(); contract.DocumentName = new string(*((sbyte**)(((sbyte*) request) + 0))); contract.File = ToUploadContract(((EFileContract*)(((sbyte*) request) + 4))); contract.Publication = ToUploadContract(((EPublicationIdentifierContract*)(((sbyte*) request) + 12))); contract.UploadId = ToGuid(((_GUID*)(((sbyte*) request) + 44))); return contract; }

        /// <summary>
        /// Same mapping as the publishing file contract: the name at 0 (null becomes "") and the
        /// size at 4.
        /// </summary>
        internal static unsafe WSUpload.FileContract ToUploadContract(EFileContract* fileContract)
        { WSUpload.FileContract contract = new WSUpload.FileContract(); contract.FileName = new string(*((sbyte**)(((sbyte*) fileContract) + 0))); contract.FileSize = *((int*)(((sbyte*) fileContract) + 4)); return contract; }

        /// <summary>
        /// Reads the same two GUIDs at 0 and 16 as the publishing conversion.
        /// </summary>
        internal static unsafe WSUpload.PublicationIdentifierContract ToUploadContract(EPublicationIdentifierContract* publication)
        { WSUpload.PublicationIdentifierContract contract = new WSUpload.PublicationIdentifierContract(); contract.DatabaseId = ToGuid(((_GUID*)publication)); contract.PublicationId = ToGuid(((_GUID*)(((sbyte*) publication) + 16))); return contract; }

        /// <summary>
        /// Chooses the security mode from the URI scheme, then applies the proxy settings and fixed
        /// message limits. Changing the proxy record's layout means updating the offsets read here
        /// as well.
        /// </summary>
        internal static unsafe Binding CreateBinding(Uri uri, SyveNorDataDefaultProxy* proxyDefault)
        {
            BasicHttpBinding binding;
            // The comparison ignores case, so "http" and "HTTP" both match.
            if (string.Equals(uri.Scheme, "HTTP", StringComparison.InvariantCultureIgnoreCase))
            {
                // Plain HTTP carries no transport or message security in this branch.
                binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
            }
            else if (string.Equals(uri.Scheme, "HTTPS", StringComparison.InvariantCultureIgnoreCase))
            {
                // HTTPS turns on transport security, so the traffic is carried over TLS.
                binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            }
            else
            {
                // Any other scheme, such as net.tcp or file, is rejected before the proxy record
                // is read.
                throw new ArgumentException("Uri scheme not supported", "uri");
            }

            // The flag at byte 0 chooses between the explicit proxy configured below and the
            // process-wide default proxy.
            if (*((bool*)(((sbyte*) proxyDefault) + 0)))
            {
                // A null address pointer becomes an empty string, and new Uri then throws
                // UriFormatException. The flag at byte 0 therefore needs a valid address at offset
                // 4.
                binding.ProxyAddress = new Uri(new string(*((sbyte**)(((sbyte*) proxyDefault) + 4))));
                binding.BypassProxyOnLocal = *((bool*)(((sbyte*) proxyDefault) + 24));

                // The mode is recomputed below because each proxy branch replaces the mode chosen
                // from the scheme.
                bool https = string.Equals(uri.Scheme, "HTTPS", StringComparison.InvariantCultureIgnoreCase);
                // Byte 12 selects Windows authentication for both the endpoint and the proxy.
                if (*((bool*)(((sbyte*) proxyDefault) + 12)))
                {
                    // Over plain HTTP, TransportCredentialOnly sends the Windows credentials
                    // without encrypting the messages; over HTTPS, Transport does both.
                    binding.Security.Mode = https ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.TransportCredentialOnly;
                    binding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                    binding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
                    binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                    binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Windows;
                }
                else
                {
                  binding.Security.Mode = https ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None;
                  binding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                  binding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
                  binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                  binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                  binding.Security.Transport.Realm = "";
                }
                // This must be false, or WCF uses the system default proxy and ignores
                // ProxyAddress.
                binding.UseDefaultWebProxy = false;
                }
            else
            {
                // Replaces the default proxy for the whole process with a WebProxy that has no
                // address. Every other WebRequest user in the process is affected, and the binding
                // below sends requests directly, with no proxy.
                WebRequest.DefaultWebProxy = new WebProxy();
                binding.UseDefaultWebProxy = true;
                }

            // In buffered mode WCF requires MaxBufferSize to equal MaxReceivedMessageSize, so
            // raising one means raising the other. A response larger than 65536 bytes is rejected.
            binding.MaxBufferSize = 65536;
            binding.MaxBufferPoolSize = 524288;
            binding.MaxReceivedMessageSize = 65536;
            binding.MessageEncoding = WSMessageEncoding.Text;
            binding.TextEncoding = System.Text.Encoding.UTF8;
            binding.TransferMode = TransferMode.Buffered;
            binding.ReaderQuotas.MaxDepth = 32;
            // Limits any single string in a message to 8192 characters, and at most 16384 array
            // elements are read.
            binding.ReaderQuotas.MaxStringContentLength = 8192;
            binding.ReaderQuotas.MaxArrayLength = 16384;
            binding.ReaderQuotas.MaxBytesPerRead = 4096;
            binding.ReaderQuotas.MaxNameTableCharCount = 16384;

            return binding;
        }
        
        internal static unsafe void CopyString(sbyte** szDest, sbyte* kszValue)
        { delete(*((void**)(((sbyte*) szDest) + 0))); if (kszValue != null) { int length = (int)strlen(kszValue) + 1; sbyte* copy = (sbyte*)@new((uint)length); *((sbyte**)(((sbyte*) szDest) + 0)) = copy; strcpy_s(*((sbyte**)(((sbyte*) szDest) + 0)), (uint)length, kszValue); } else *((int*)(((sbyte*) szDest) + 0)) = 0; }

        /// <summary>
        /// The four document setters write the string slots at offsets 0, 4, 8 and 36 of the
        /// 44-byte record.
        /// </summary>
        internal static unsafe void SetDocumentText1(EDocumentContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)self), kszValue); }

        internal static unsafe void SetDocumentText2(EDocumentContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 4)), kszValue); }

        internal static unsafe void SetDocumentText3(EDocumentContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 8)), kszValue); }

        internal static unsafe void SetDocumentText4(EDocumentContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 36)), kszValue); }

        /// <summary>
        /// Zeroes the name pointer and the size, so the first SetFileName deletes nothing but zero.
        /// </summary>
        internal static unsafe EFileContract* ConstructFileContract(EFileContract* self)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; return self; }

        /// <summary>
        /// Zeroes the slots before copying, for the same reason as the other copy constructors.
        /// </summary>
        internal static unsafe EFileContract* ConstructFileContract(EFileContract* self, EFileContract* other)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; CopyFileContract(self, other); return self; }

        /// <summary>
        /// Releases the name at offset 0; the size needs no release.
        /// </summary>
        internal static unsafe void DestroyFileContract(EFileContract* self)
        { delete(*((void**)self)); }

        /// <summary>
        /// Duplicates the name into a new buffer and copies the size by value.
        /// </summary>
        internal static unsafe void CopyFileContract(EFileContract* self, EFileContract* other)
        { SetFileName(self, *((sbyte**)(((sbyte*) other) + 0))); *((int*)(((sbyte*) self) + 4)) = *((int*)(((sbyte*) other) + 4)); }

        internal static unsafe void SetFileName(EFileContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)self), kszValue); }

        /// <summary>
        /// Zeroes the owned slots at 0, 4 and 12: the name, the picture and the picture type.
        /// </summary>
        internal static unsafe EFolderContract* ConstructFolderContract(EFolderContract* self)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; *((int*)(((sbyte*) self) + 12)) = 0; return self; }

        /// <summary>
        /// The three owned buffers are the name, the picture and the picture type; the size at
        /// offset 8 owns nothing.
        /// </summary>
        internal static unsafe void DestroyFolderContract(EFolderContract* self)
        { delete(*((void**)(((sbyte*) self) + 0))); delete(*((void**)(((sbyte*) self) + 4))); delete(*((void**)(((sbyte*) self) + 12))); }

        /// <summary>
        /// Runs the plain constructor first so that CopyFolderContract sees zeroed slots.
        /// </summary>
        internal static unsafe EFolderContract* ConstructFolderContract(EFolderContract* self, EFolderContract* other)
        { ConstructFolderContract(self); CopyFolderContract(self, other); return self; }

        internal static unsafe void SetFolderName(EFolderContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)self), kszValue); }

        /// <summary>
        /// Frees the old picture, records size at offset 8, then allocates exactly size bytes and
        /// copies them with memcpy. The source must hold at least size bytes, and it is not checked
        /// for null.
        /// </summary>
        internal static unsafe void SetFolderPicture(EFolderContract* self, sbyte* kszValue, int size)
        { delete(*((void**)(((sbyte*) self) + 4))); *((int*)(((sbyte*) self) + 8)) = size; sbyte* copy = (sbyte*)@new((uint)size); *((sbyte**)(((sbyte*) self) + 4)) = copy; memcpy(*((sbyte**)(((sbyte*) self) + 4)), (void*)kszValue, (uint)size); }

        internal static unsafe void SetFolderPictureType(EFolderContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 12)), kszValue); }

        /// <summary>
        /// The size is written into self before SetFolderPicture reads it back, so the new picture
        /// buffer has the same length as other's.
        /// </summary>
        internal static unsafe void CopyFolderContract(EFolderContract* self, EFolderContract* other)
        { SetFolderName(self, *((sbyte**)(((sbyte*) other) + 0))); *((int*)(((sbyte*) self) + 8)) = *((int*)(((sbyte*) other) + 8)); SetFolderPicture(self, *((sbyte**)(((sbyte*) other) + 4)), *((int*)(((sbyte*) self) + 8))); SetFolderPictureType(self, *((sbyte**)(((sbyte*) other) + 12))); }

        internal static unsafe void SetPublicationName(EPublicationContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)self), kszValue); }

        /// <summary>
        /// Same steps as SetFolderPicture: the picture pointer is at 4 and its byte count at 8.
        /// </summary>
        internal static unsafe void SetPublicationPicture(EPublicationContract* self, sbyte* kszValue, int size)
        { delete(*((void**)(((sbyte*) self) + 4))); *((int*)(((sbyte*) self) + 8)) = size; sbyte* copy = (sbyte*)@new((uint)size); *((sbyte**)(((sbyte*) self) + 4)) = copy; memcpy(*((sbyte**)(((sbyte*) self) + 4)), (void*)kszValue, (uint)size); }

        /// <summary>
        /// The publication string setters write the slots at offsets 12, 16, 20 and 100.
        /// </summary>
        internal static unsafe void SetPublicationText1(EPublicationContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 12)), kszValue); }

        internal static unsafe void SetPublicationText2(EPublicationContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 16)), kszValue); }

        internal static unsafe void SetPublicationText3(EPublicationContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 20)), kszValue); }

        internal static unsafe void SetPublicationText4(EPublicationContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 100)), kszValue); }

        /// <summary>
        /// A publication identifier is just two GUIDs, so neither constructing nor destroying it
        /// needs any work.
        /// </summary>
        internal static unsafe EPublicationIdentifierContract* ConstructPublicationIdentifier(EPublicationIdentifierContract* self)
        { return self; }

        internal static unsafe void DestroyPublicationIdentifier(EPublicationIdentifierContract* self)
        {}

        /// <summary>
        /// Zeroes the two string slots at 0 and 4 so that the first SetTokenText call deletes
        /// nothing.
        /// </summary>
        internal static unsafe ETokenContract* ConstructTokenContract(ETokenContract* self)
        { *((int*)self) = 0; *((int*)(((sbyte*) self) + 4)) = 0; return self; }

        internal static unsafe void DestroyTokenContract(ETokenContract* self)
        {}

        internal static unsafe void SetTokenText1(ETokenContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)self), kszValue); }

        internal static unsafe void SetTokenText2(ETokenContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 4)), kszValue); }

        /// <summary>
        /// The document name is the first slot of the upload request, the one ToUploadContract
        /// reads at offset 0.
        /// </summary>
        internal static unsafe void SetUploadDocumentName(EUploadFileContract* self, sbyte* kszName)
        { CopyString(((sbyte**)self), kszName); }

        /// <summary>
        /// Same flags rule as DeletePublishingServiceHolder: bit 0 decides whether the holder's
        /// memory is freed after the handle is released.
        /// </summary>
        internal static unsafe void* DeleteUploadServiceHolder(UploadServiceHolder* self, uint flags)
        { DestroyUploadServiceHolder(self); if ((flags & 1) != 0) delete(self); return self; }

        /// <summary>
        /// Stores the handle's IntPtr in the first slot, keeping the upload client alive until
        /// DestroyUploadServiceHolder runs.
        /// </summary>
        internal static unsafe UploadServiceHolder* ConstructUploadServiceHolder(UploadServiceHolder* self, WSUpload.UploadServiceClient service)
        { *((void**)self) = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(service)); return self; }

        /// <summary>
        /// Frees the handle and zeroes the slot. It must run only once for each constructed holder.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe void DestroyUploadServiceHolder(UploadServiceHolder* self)
        { GCHandle.FromIntPtr(new IntPtr(*((void**)self))).Free(); *((int*)self) = 0; }

        /// <summary>
        /// Valid only while the handle allocated by ConstructUploadServiceHolder is still live.
        /// </summary>
        [SecuritySafeCritical]
        internal static unsafe WSUpload.UploadServiceClient GetUploadService(UploadServiceHolder* self)
        { return (WSUpload.UploadServiceClient)GCHandle.FromIntPtr(new IntPtr(*((void**)self))).Target; }

        /// <summary>
        /// The layout has four owned strings at 0, 8, 12 and 16 and a one-byte IsAdmin flag at 4,
        /// 20 bytes in all, which matches the stride used by GetUserContract.
        /// </summary>
        internal static unsafe EUserContract* ConstructUserContract(EUserContract* self)
        { *((int*)self) = 0; *((sbyte*)(((sbyte*) self) + 4)) = 0; *((int*)(((sbyte*) self) + 8)) = 0; *((int*)(((sbyte*) self) + 12)) = 0; *((int*)(((sbyte*) self) + 16)) = 0; return self; }

        /// <summary>
        /// Zeroes all five fields before the setters run, then duplicates each string, so no buffer
        /// is shared with other.
        /// </summary>
        internal static unsafe EUserContract* ConstructUserContract(EUserContract* self, EUserContract* other)
        { *((int*)self) = 0; *((sbyte*)(((sbyte*) self) + 4)) = 0; *((int*)(((sbyte*) self) + 8)) = 0; *((int*)(((sbyte*) self) + 12)) = 0; *((int*)(((sbyte*) self) + 16)) = 0; SetFirstName(self, *((sbyte**)(((sbyte*) other) + 0))); SetIsAdmin(self, *((bool*)(((sbyte*) other) + 4))); SetLastName(self, *((sbyte**)(((sbyte*) other) + 8))); SetPassword(self, *((sbyte**)(((sbyte*) other) + 12))); SetUsername(self, *((sbyte**)(((sbyte*) other) + 16))); return self; }

        /// <summary>
        /// Frees the four string buffers; the flag at offset 4 owns nothing.
        /// </summary>
        internal static unsafe void DestroyUserContract(EUserContract* self)
        { delete(*((void**)(((sbyte*) self) + 0))); delete(*((void**)(((sbyte*) self) + 8))); delete(*((void**)(((sbyte*) self) + 12))); delete(*((void**)(((sbyte*) self) + 16))); }

        /// <summary>
        /// Each string field follows three cases. If other's is null, self's buffer is freed and
        /// the slot zeroed. If self's is null, the string is copied. If both are set and strcmp
        /// differs, the buffer is freed, the slot zeroed, then refilled. Equal strings, for example
        /// "abc" and "abc", keep the existing buffer with no new allocation. The slot is zeroed
        /// before the setter so that CopyString does not delete the same buffer twice.
        /// </summary>
        internal static unsafe void AssignUserContract(EUserContract* self, EUserContract* other)
        { if ((*((sbyte**)(((sbyte*) other) + 0)) == null)) { delete(*((void**)(((sbyte*) self) + 0))); *((int*)(((sbyte*) self) + 0)) = 0; } else if ((*((sbyte**)(((sbyte*) self) + 0)) == null)) { SetFirstName(self, *((sbyte**)(((sbyte*) other) + 0))); } else if ((strcmp(*((sbyte**)(((sbyte*) self) + 0)), *((sbyte**)(((sbyte*) other) + 0))) != 0)) { delete(*((void**)(((sbyte*) self) + 0))); *((int*)(((sbyte*) self) + 0)) = 0; SetFirstName(self, *((sbyte**)(((sbyte*) other) + 0))); }
        // Compares the raw bytes; SetIsAdmin then stores true for any nonzero byte.
        if ((*((sbyte*)(((sbyte*) self) + 4)) != (*((sbyte*)(((sbyte*) other) + 4)))))
            { SetIsAdmin(self, *((byte*)(((sbyte*) other) + 4)) != 0); }

        // The last name at offset 8 follows the same three-case rule as the first name.
        if ((*((sbyte**)(((sbyte*) other) + 8)) == null)) { delete(*((void**)(((sbyte*) self) + 8))); *((int*)(((sbyte*) self) + 8)) = 0; } else if ((*((sbyte**)(((sbyte*) self) + 8)) == null)) { SetLastName(self, *((sbyte**)(((sbyte*) other) + 8))); } else if ((strcmp(*((sbyte**)(((sbyte*) self) + 8)), *((sbyte**)(((sbyte*) other) + 8))) != 0)) { delete(*((void**)(((sbyte*) self) + 8))); *((int*)(((sbyte*) self) + 8)) = 0; SetLastName(self, *((sbyte**)(((sbyte*) other) + 8))); }

        // A null password in other removes self's password and leaves the slot zero, which
        // ToPublishingContract later sends as null.
        if ((*((sbyte**)(((sbyte*) other) + 12)) == null)) { delete(*((void**)(((sbyte*) self) + 12))); *((int*)(((sbyte*) self) + 12)) = 0; } else if ((*((sbyte**)(((sbyte*) self) + 12)) == null)) { SetPassword(self, *((sbyte**)(((sbyte*) other) + 12))); } else if ((strcmp(*((sbyte**)(((sbyte*) self) + 12)), *((sbyte**)(((sbyte*) other) + 12))) != 0)) { delete(*((void**)(((sbyte*) self) + 12))); *((int*)(((sbyte*) self) + 12)) = 0; SetPassword(self, *((sbyte**)(((sbyte*) other) + 12))); }

        // The username at offset 16 follows the same rule.
        if ((*((sbyte**)(((sbyte*) other) + 16)) == null)) { delete(*((void**)(((sbyte*) self) + 16))); *((int*)(((sbyte*) self) + 16)) = 0; } else if ((*((sbyte**)(((sbyte*) self) + 16)) == null)) { SetUsername(self, *((sbyte**)(((sbyte*) other) + 16))); } else if ((strcmp(*((sbyte**)(((sbyte*) self) + 16)), *((sbyte**)(((sbyte*) other) + 16))) != 0)) { delete(*((void**)(((sbyte*) self) + 16))); *((int*)(((sbyte*) self) + 16)) = 0; SetUsername(self, *((sbyte**)(((sbyte*) other) + 16))); }
        }

        internal static unsafe void SetFirstName(EUserContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)self), kszValue); }

        /// <summary>
        /// U1 marshalling keeps the bool one byte wide, matching the single byte at offset 4.
        /// </summary>
        internal static unsafe void SetIsAdmin(EUserContract* self, [MarshalAs(UnmanagedType.U1)] bool bValue)
        { *((bool*)(((sbyte*) self) + 4)) = bValue; }

        internal static unsafe void SetLastName(EUserContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 8)), kszValue); }

        /// <summary>
        /// The password is stored like every other string: a fresh copy made by CopyString.
        /// </summary>
        internal static unsafe void SetPassword(EUserContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 12)), kszValue); }

        internal static unsafe void SetUsername(EUserContract* self, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) self) + 16)), kszValue); }

    }
}
