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
    internal partial class Module1 
    {
        [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
        [SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SecurityCritical]
        public static unsafe extern void* DecodePointer(void* Ptr);

        [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = false)]
        [SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SecurityCritical]
        public static unsafe extern void* _encoded_null();

        [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling = true)]
        [SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SecurityCritical]
        public static unsafe extern void* EncodePointer(void* Ptr);

        [DllImport("MSVCR100.dll", EntryPoint="strcpy_s", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

        [DllImport("MSVCR100.dll", EntryPoint="strlen", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern uint strlen(sbyte* p0);

        [DllImport("MSVCR100.dll", EntryPoint="??3@YAXPAX@Z", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void delete(void* p0);
        
        [DllImport("MSVCR100.dll", EntryPoint="??2@YAPAXI@Z", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void* @new(uint p0);

        [DllImport("MSVCR100.dll", EntryPoint="_CxxThrowException", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);


        [DllImport("MSVCR100.dll", EntryPoint="memset", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void* memset(void* p0, int p1, uint p2);

        [DllImport("MSVCR100.dll", EntryPoint="memcpy", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern void* memcpy(void* p0, void* p1, uint p2);

        [DllImport("MSVCR100.dll", EntryPoint="strcmp", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        internal static unsafe extern int strcmp(sbyte* p0, sbyte* p1);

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
        
        internal static unsafe SyveNorDateTime* ConstructDateTime(SyveNorDateTime* d)
        { *(sbyte*) d = 1; return d; }

        internal static unsafe SyveNorDateTime* ConstructDateTime(SyveNorDateTime* d, SyveNorDateTime* other)
        { CopyDateTime(d, other); return d; }

        internal static unsafe SyveNorDateTime* ConstructDateTime(SyveNorDateTime* g, ushort y, byte m, byte d)
        { *(sbyte*) g = (sbyte)(((y == 0) && ((m == 0) && (d == 0))) ? 1 : 0); *(ushort*) (((sbyte*) g) + 2) = y; *(byte*) (((sbyte*) g) + 4) = m; *(byte*) (((sbyte*) g) + 5) = d; return g; }

        internal static unsafe void DestroyDateTime(SyveNorDateTime* d)
        {}
        internal static unsafe void CopyDateTime(SyveNorDateTime* d, SyveNorDateTime* other)
        { *(byte*) d = *(byte*) other; *(ushort*) (((sbyte*) d) + 2) = *(ushort*) (((sbyte*) other) + 2); *(byte*) (((sbyte*) d) + 4) = *(byte*) (((sbyte*) other) + 4); *(byte*) (((sbyte*) d) + 5) = *(byte*) (((sbyte*) other) + 5); *(int*) (((sbyte*) d) + 8) = *(int*) (((sbyte*) other) + 8); *(int*) (((sbyte*) d) + 12) = *(int*) (((sbyte*) other) + 12); *(int*) (((sbyte*) d) + 16) = *(int*) (((sbyte*) other) + 16); }

        internal static unsafe EUserContractCollection* ConstructUserContractCollection(EUserContractCollection* d)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; return d; }

        internal static unsafe EUserContractCollection* ConstructUserContractCollection(EUserContractCollection* d, EUserContractCollection* other)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; CopyUserContracts(d, other); return d; }

        internal static unsafe void DestroyUserContractCollection(EUserContractCollection* d)
        { EUserContract* g = *((EUserContract**)(((sbyte*) d) + 4)); if (g != null) DeleteUserContracts(g, 3); }

        internal static unsafe EUserContract* GetUserContract(EUserContractCollection* d, uint pos)
        { return ((EUserContract*)(((sbyte*)(*((EUserContract**)(((sbyte*) d) + 4)))) + (int)(pos * 20))); }

        internal static unsafe EFileContractCollection* ConstructFileContractCollection(EFileContractCollection* d)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; return d; }

        internal static unsafe EFileContractCollection* ConstructFileContractCollection(EFileContractCollection* d, EFileContractCollection* other)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; CopyFileContracts(d, other); return d; }

        internal static unsafe void DestroyFileContractCollection(EFileContractCollection* d)
        { EFileContract* g = *((EFileContract**)(((sbyte*) d) + 4)); if (g != null) DeleteFileContracts(g, 3); }

        internal static unsafe EFileContract* GetFileContract(EFileContractCollection* d, uint pos)
        { return ((EFileContract*)(((sbyte*)(*((EFileContract**)(((sbyte*) d) + 4)))) + (int)(pos * 8))); }

        internal static unsafe EDocumentContractCollection* ConstructDocumentContractCollection(EDocumentContractCollection* d)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; return d; }

        internal static unsafe EDocumentContractCollection* ConstructDocumentContractCollection(EDocumentContractCollection* d, EDocumentContractCollection* other)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; CopyDocumentContracts(d, other); return d; }

        internal static unsafe void DestroyDocumentContractCollection(EDocumentContractCollection* d)
        { EDocumentContract* g = *((EDocumentContract**)(((sbyte*) d) + 4)); if (g != null) DeleteDocumentContracts(g, 3); }

        internal static unsafe EDocumentContract* GetDocumentContract(EDocumentContractCollection* d, uint pos)
        { return ((EDocumentContract*)(((sbyte*)(*((EDocumentContract**)(((sbyte*) d) + 4)))) + (int)(pos * 44))); }

        internal static unsafe EStringCollection* ConstructStringCollection(EStringCollection* d)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; return d; }

        internal static unsafe EStringCollection* ConstructStringCollection(EStringCollection* d, EStringCollection* other)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; CopyStrings(d, other); return d; }

        internal static unsafe EApplicationInfo* ConstructApplicationInfo(EApplicationInfo* d)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; *((int*)(((sbyte*) d) + 8)) = 0; *((int*)(((sbyte*) d) + 12)) = 0; *((int*)(((sbyte*) d) + 16)) = 0; *((int*)(((sbyte*) d) + 20)) = 0; *((int*)(((sbyte*) d) + 24)) = 0; *((int*)(((sbyte*) d) + 28)) = 0; return d; }

        internal static unsafe void DestroyApplicationInfo(EApplicationInfo* d)
        { delete(*((void**)(((sbyte*) d) + 0))); delete(*((void**)(((sbyte*) d) + 8))); delete(*((void**)(((sbyte*) d) + 12))); delete(*((void**)(((sbyte*) d) + 16))); delete(*((void**)(((sbyte*) d) + 20))); delete(*((void**)(((sbyte*) d) + 24))); delete(*((void**)(((sbyte*) d) + 28))); }

        internal static unsafe EApplicationInfo* ConstructApplicationInfo(EApplicationInfo* d, EApplicationInfo* g)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; *((int*)(((sbyte*) d) + 8)) = 0; *((int*)(((sbyte*) d) + 12)) = 0; *((int*)(((sbyte*) d) + 16)) = 0; *((int*)(((sbyte*) d) + 20)) = 0; *((int*)(((sbyte*) d) + 24)) = 0; *((int*)(((sbyte*) d) + 28)) = 0; SetShortName(d, *((sbyte**)(((sbyte*) g) + 0))); SetWebKey(d, *((sbyte**)(((sbyte*) g) + 8))); SetVersion(d, *((sbyte**)(((sbyte*) g) + 12))); SetCountryId(d, *((sbyte**)(((sbyte*) g) + 16))); SetMachineKey(d, *((sbyte**)(((sbyte*) g) + 24))); SetActivationCode(d, *((sbyte**)(((sbyte*) g) + 28))); SetLicense(d, *((int*)(((sbyte*) g) + 4))); SetLanguageId(d, *((sbyte**)(((sbyte*) g) + 20))); return d; }

        internal static unsafe void SetShortName(EApplicationInfo* d, sbyte* kszShortName)
        { CopyString(((sbyte**)(((sbyte*) d) + 0)), kszShortName); }

        internal static unsafe void SetWebKey(EApplicationInfo* d, sbyte* kszWebKey)
        { CopyString(((sbyte**)(((sbyte*) d) + 8)), kszWebKey); }

        internal static unsafe void SetVersion(EApplicationInfo* d, sbyte* kszVersion)
        { CopyString(((sbyte**)(((sbyte*) d) + 12)), kszVersion); }

        internal static unsafe void SetCountryId(EApplicationInfo* d, sbyte* kszCountryId)
        { CopyString(((sbyte**)(((sbyte*) d) + 16)), kszCountryId); }

        internal static unsafe void SetMachineKey(EApplicationInfo* d, sbyte* kszMachineKey)
        { CopyString(((sbyte**)(((sbyte*) d) + 24)), kszMachineKey); }

        internal static unsafe void SetActivationCode(EApplicationInfo* d, sbyte* kszActivationCode)
        { CopyString(((sbyte**)(((sbyte*) d) + 28)), kszActivationCode); }

        internal static unsafe void SetLicense(EApplicationInfo* d, int kszLicense)
        { *((int*)(((sbyte*) d) + 4)) = kszLicense; }

        internal static unsafe void SetLanguageId(EApplicationInfo* d, sbyte* kszLanguageId)
        { CopyString(((sbyte**)(((sbyte*) d) + 20)), kszLanguageId); }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static unsafe bool GetServiceFlag(EAuthenticatedPublishingService* d)
        { return (*((byte*)(((sbyte*) d) + 36)) != 0); }

        internal static unsafe sbyte* GetServiceText(EAuthenticatedPublishingService* d)
        { return *((sbyte**)(((sbyte*) d) + 40)); }

        internal static unsafe EAuthenticationContract* GetServiceAuthentication(EAuthenticatedPublishingService* d)
        { return *((EAuthenticationContract**)(((sbyte*) d) + 32)); }

        internal static unsafe void SetExceptionMessage(SyveNorException* d, sbyte* kszMessage)
        { delete(*((void**)(((sbyte*) d) + 4))); if ((kszMessage != null)) { int g = (((int)(strlen(kszMessage))) + 1); sbyte* m = ((sbyte*)(@new((uint)g))); *((sbyte**)(((sbyte*) d) + 4)) = m; strcpy_s(*((sbyte**)(((sbyte*) d) + 4)), (uint)g, kszMessage); } else *((int*)(((sbyte*) d) + 4)) = 0; }

        internal static unsafe void* DeletePublishingServiceHolder(PublishingServiceHolder* d, uint g)
        { DestroyPublishingServiceHolder(d); if ((g & 1) != 0) delete(d); return d; }

        internal static unsafe void* DeleteAuthenticationContract(EAuthenticationContract* d, uint g)
        { DestroyAuthenticationContract(d); if ((g & 1) != 0) delete(d); return d; }

        internal static unsafe PublishingServiceHolder* ConstructPublishingServiceHolder(PublishingServiceHolder* d, WSPublishing.IPublishingService t)
        { *((void**)d) = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(t)); return d; }

        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe void DestroyPublishingServiceHolder(PublishingServiceHolder* d)
        { GCHandle.FromIntPtr(new IntPtr(*((void**)d))).Free(); *((int*)d) = 0; }

        [SecuritySafeCritical]
        internal static unsafe WSPublishing.IPublishingService GetPublishingService(PublishingServiceHolder* d)
        { return (WSPublishing.IPublishingService)GCHandle.FromIntPtr(new IntPtr(*((void**)d))).Target; }

        internal static unsafe EAuthenticationContract* ConstructAuthenticationContract(EAuthenticationContract* d)
        { *((int*)d) = 0; return d; }

        internal static unsafe void DestroyAuthenticationContract(EAuthenticationContract* d)
        { delete(*((void**)d)); }

        internal static unsafe EAuthenticationContract* ConstructAuthenticationContract(EAuthenticationContract* d, EAuthenticationContract* g)
        { *((int*)d) = 0; SetToken(d, *((sbyte**)g)); return d; }

        internal static unsafe void SetToken(EAuthenticationContract* d, sbyte* kszToken)
        { CopyString(((sbyte**)d), kszToken); }

        internal static unsafe EAuthorizationContract* ConstructAuthorizationContract(EAuthorizationContract* d)
        { *((sbyte*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; *((int*)(((sbyte*) d) + 8)) = 0; *((int*)(((sbyte*) d) + 12)) = 0; *((int*)(((sbyte*) d) + 16)) = 0; *((int*)(((sbyte*) d) + 20)) = 0; *((int*)(((sbyte*) d) + 24)) = 0; *((int*)(((sbyte*) d) + 28)) = 0; *((int*)(((sbyte*) d) + 32)) = 0; *((int*)(((sbyte*) d) + 36)) = 0; *((int*)(((sbyte*) d) + 40)) = 0; *((int*)(((sbyte*) d) + 44)) = 0; *((long*)(((sbyte*) d) + 48)) = 0; *((int*)(((sbyte*) d) + 56)) = 0; return d; }

        internal static unsafe void DestroyAuthorizationContract(EAuthorizationContract* d)
        { delete(*((void**)(((sbyte*) d) + 32))); }

        internal static unsafe void SetAuthorizationMessage(EAuthorizationContract* d, sbyte* kszMessage)
        { CopyString(((sbyte**)(((sbyte*) d) + 32)), kszMessage); }

        internal static unsafe SyveNorDataDefaultProxy* ConstructDefaultProxy(SyveNorDataDefaultProxy* d)
        { *((sbyte*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; *((int*)(((sbyte*) d) + 8)) = 0; *((sbyte*)(((sbyte*) d) + 12)) = 0; *((int*)(((sbyte*) d) + 16)) = 0; *((int*)(((sbyte*) d) + 20)) = 0; *((sbyte*)(((sbyte*) d) + 24)) = 0; return d; }

        internal static unsafe void DestroyDefaultProxy(SyveNorDataDefaultProxy* d)
        { delete(*((void**)(((sbyte*) d) + 4))); delete(*((void**)(((sbyte*) d) + 16))); delete(*((void**)(((sbyte*) d) + 20))); }
        internal static unsafe SyveNorDataDefaultProxy* ConstructDefaultProxy(SyveNorDataDefaultProxy* d, SyveNorDataDefaultProxy* g)
        { *((sbyte*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; *((int*)(((sbyte*) d) + 8)) = 0; *((sbyte*)(((sbyte*) d) + 12)) = 0; *((int*)(((sbyte*) d) + 16)) = 0; *((int*)(((sbyte*) d) + 20)) = 0; *((sbyte*)(((sbyte*) d) + 24)) = 0; SetProxyAddress(d, *((sbyte**)(((sbyte*) g) + 4))); *((int*)(((sbyte*) d) + 8)) = *((int*)(((sbyte*) g) + 8)); *((bool*)(((sbyte*) d) + 12)) = *((bool*)(((sbyte*) g) + 12)); SetProxyText1(d, *((sbyte**)(((sbyte*) g) + 16))); SetProxyText2(d, *((sbyte**)(((sbyte*) g) + 20))); *((bool*)(((sbyte*) d) + 24)) = *((bool*)(((sbyte*) g) + 24)); *((bool*)(((sbyte*) d))) = *((bool*)(((sbyte*) g) + 0)); return d; }

        internal static unsafe void SetProxyAddress(SyveNorDataDefaultProxy* d, sbyte* kszMessage)
        { CopyString(((sbyte**)(((sbyte*) d) + 4)), kszMessage); }

        internal static unsafe void SetProxyText1(SyveNorDataDefaultProxy* d, sbyte* kszMessage)
        { CopyString(((sbyte**)(((sbyte*) d) + 16)), kszMessage); }

        internal static unsafe void SetProxyText2(SyveNorDataDefaultProxy* d, sbyte* kszMessage)
        { CopyString(((sbyte**)(((sbyte*) d) + 20)), kszMessage); }

        internal static unsafe WSPublishing.ApplicationInfo ToPublishingContract(EApplicationInfo* application)
        { WSPublishing.ApplicationInfo d = new WSPublishing.ApplicationInfo(); d.ShortName = new string(*((sbyte**)(((sbyte*) application) + 0))); d.License = *((int*)(((sbyte*) application) + 4)); d.WebKey = new string(*((sbyte**)(((sbyte*) application) + 8))); d.Version = new string(*((sbyte**)(((sbyte*) application) + 12))); d.CountryId = new string(*((sbyte**)(((sbyte*) application) + 16))); d.MachineKey = new string(*((sbyte**)(((sbyte*) application) + 24))); d.ActivationCode = new string(*((sbyte**)(((sbyte*) application) + 28))); return d; }

        internal static unsafe WSPublishing.AuthenticationContract ToPublishingContract(EAuthenticationContract* authentication)
        { WSPublishing.AuthenticationContract d = new WSPublishing.AuthenticationContract(); d.Token = new string(*((sbyte**)(((sbyte*) authentication) + 0))); return d; }

        internal static unsafe WSPublishing.UserContract ToPublishingContract(EUserContract* userContract)
        { WSPublishing.UserContract d = new WSPublishing.UserContract(); d.FirstName = new string(*((sbyte**)(((sbyte*) userContract) + 0))); d.IsAdmin = *((bool*)(((sbyte*) userContract) + 4)); d.LastName = new string(*((sbyte**)(((sbyte*) userContract) + 8))); if ((*((sbyte**)(((sbyte*) userContract) + 12)) == null)) d.Password = null; else d.Password = new string(*((sbyte**)(((sbyte*) userContract) + 12))); d.Username = new string(*((sbyte**)(((sbyte*) userContract) + 16))); return d; }

        internal static unsafe WSPublishing.FileContract ToPublishingContract(EFileContract* fileContract)
        { WSPublishing.FileContract d = new WSPublishing.FileContract(); d.FileName = new string(*((sbyte**)(((sbyte*) fileContract) + 0))); d.FileSize = *((int*)(((sbyte*) fileContract) + 4)); return d; }

        internal static unsafe WSPublishing.FolderContract ToPublishingContract(EFolderContract* folderContract)
        { WSPublishing.FolderContract d = new WSPublishing.FolderContract(); if ((*((sbyte**)(((sbyte*) folderContract) + 0)) != null)) d.Name = new string(*((sbyte**)(((sbyte*) folderContract) + 0))); WSPublishing.FolderContract g = default(WSPublishing.FolderContract); if ((((*((sbyte**)(((sbyte*) folderContract) + 4)) != null) && (*((int*)(((sbyte*) folderContract) + 8)) != 0)))) { d.Picture = new byte[*((int*)(((sbyte*) folderContract) + 8))]; IntPtr m = new IntPtr(*((sbyte**)(((sbyte*) folderContract) + 4))); Marshal.Copy(m, d.Picture, 0, *((int*)(((sbyte*) folderContract) + 8))); } else d.Picture = null; if (((*((int*)(((sbyte*) folderContract) + 12)) != 0))) d.PictureType = new string(*((sbyte**)(((sbyte*) folderContract) + 12))); g = d; return g; }

        internal static unsafe Guid ToGuid(_GUID* d)
        { return new Guid(*((uint*)(((sbyte*) d) + 0)), *((ushort*)(((sbyte*) d) + 4)), *((ushort*)(((sbyte*) d) + 6)), *((byte*)(((sbyte*) d) + 8)), *((byte*)(((sbyte*) d) + 9)), *((byte*)(((sbyte*) d) + 10)), *((byte*)(((sbyte*) d) + 11)), *((byte*)(((sbyte*) d) + 12)), *((byte*)(((sbyte*) d) + 13)), *((byte*)(((sbyte*) d) + 14)), *((byte*)(((sbyte*) d) + 15))); }

        internal static unsafe WSPublishing.PublicationIdentifierContract ToPublishingContract(EPublicationIdentifierContract* publication)
        { WSPublishing.PublicationIdentifierContract d = new WSPublishing.PublicationIdentifierContract(); d.DatabaseId = ToGuid(((_GUID*)publication)); d.PublicationId = ToGuid(((_GUID*)(((sbyte*) publication) + 16))); return d; }

        internal static unsafe DateTime ToDateTime(SyveNorDateTime* date)
        {
            return new DateTime(*((ushort*)(((sbyte*) date) + 2)), *((byte*)(((sbyte*) date) + 4)), *((byte*)(((sbyte*) date) + 5)), *((int*)(((sbyte*) date) + 8)), *((int*)(((sbyte*) date) + 12)), *((int*)(((sbyte*) date) + 16)), DateTimeKind.Utc);
        }

        internal static unsafe byte[] ToByteArray(byte* data, uint len)
        { if (data != null && len != 0) { byte[] d = new byte[(int)len]; Marshal.Copy(new IntPtr(data), d, 0, (int)len); return d; } return null; }

        internal static unsafe WSUpload.ApplicationInfo ToUploadContract(EApplicationInfo* application)
        { WSUpload.ApplicationInfo d = new WSUpload.ApplicationInfo(); d.ShortName = new string(*((sbyte**)(((sbyte*) application) + 0))); d.License = *((int*)(((sbyte*) application) + 4)); d.WebKey = new string(*((sbyte**)(((sbyte*) application) + 8))); d.Version = new string(*((sbyte**)(((sbyte*) application) + 12))); d.CountryId = new string(*((sbyte**)(((sbyte*) application) + 16))); d.MachineKey = new string(*((sbyte**)(((sbyte*) application) + 24))); d.ActivationCode = new string(*((sbyte**)(((sbyte*) application) + 28))); return d; }

        internal static unsafe WSUpload.AuthenticationContract ToUploadContract(EAuthenticationContract* authentication)
        { WSUpload.AuthenticationContract d = new WSUpload.AuthenticationContract(); d.Token = new string(*((sbyte**)(((sbyte*) authentication) + 0))); return d; }

        internal static unsafe WSUpload.UploadFileContract ToUploadContract(EUploadFileContract* request)
        { WSUpload.UploadFileContract d = new WSUpload.UploadFileContract(); d.DocumentName = new string(*((sbyte**)(((sbyte*) request) + 0))); d.File = ToUploadContract(((EFileContract*)(((sbyte*) request) + 4))); d.Publication = ToUploadContract(((EPublicationIdentifierContract*)(((sbyte*) request) + 12))); d.UploadId = ToGuid(((_GUID*)(((sbyte*) request) + 44))); return d; }

        internal static unsafe WSUpload.FileContract ToUploadContract(EFileContract* fileContract)
        { WSUpload.FileContract d = new WSUpload.FileContract(); d.FileName = new string(*((sbyte**)(((sbyte*) fileContract) + 0))); d.FileSize = *((int*)(((sbyte*) fileContract) + 4)); return d; }

        internal static unsafe WSUpload.PublicationIdentifierContract ToUploadContract(EPublicationIdentifierContract* publication)
        { WSUpload.PublicationIdentifierContract d = new WSUpload.PublicationIdentifierContract(); d.DatabaseId = ToGuid(((_GUID*)publication)); d.PublicationId = ToGuid(((_GUID*)(((sbyte*) publication) + 16))); return d; }

        internal static unsafe Binding CreateBinding(Uri uri, SyveNorDataDefaultProxy* proxyDefault)
        {
            BasicHttpBinding d;
            if (string.Equals(uri.Scheme, "HTTP", StringComparison.InvariantCultureIgnoreCase))
            {
                d = new BasicHttpBinding(BasicHttpSecurityMode.None);
            }
            else if (string.Equals(uri.Scheme, "HTTPS", StringComparison.InvariantCultureIgnoreCase))
            {
                d = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            }
            else
            {
                throw new ArgumentException("Uri scheme not supported", "uri");
            }

            if (*((bool*)(((sbyte*) proxyDefault) + 0)))
            {
                d.ProxyAddress = new Uri(new string(*((sbyte**)(((sbyte*) proxyDefault) + 4))));
                d.BypassProxyOnLocal = *((bool*)(((sbyte*) proxyDefault) + 24));

                bool https = string.Equals(uri.Scheme, "HTTPS", StringComparison.InvariantCultureIgnoreCase);
                if (*((bool*)(((sbyte*) proxyDefault) + 12)))
                {
                    d.Security.Mode = https ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.TransportCredentialOnly;
                    d.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                    d.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
                    d.Security.Transport.ClientCredentialType = HttpClientCredentialType.Windows;
                    d.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.Windows;
                }
                else
                {
                  d.Security.Mode = https ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None;
                  d.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
                  d.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
                  d.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                  d.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
                  d.Security.Transport.Realm = "";
                }
                d.UseDefaultWebProxy = false;
                }
            else
            {
                WebRequest.DefaultWebProxy = new WebProxy();
                d.UseDefaultWebProxy = true;
                }

            d.MaxBufferSize = 65536;
            d.MaxBufferPoolSize = 524288;
            d.MaxReceivedMessageSize = 65536;
            d.MessageEncoding = WSMessageEncoding.Text;
            d.TextEncoding = System.Text.Encoding.UTF8;
            d.TransferMode = TransferMode.Buffered;
            d.ReaderQuotas.MaxDepth = 32;
            d.ReaderQuotas.MaxStringContentLength = 8192;
            d.ReaderQuotas.MaxArrayLength = 16384;
            d.ReaderQuotas.MaxBytesPerRead = 4096;
            d.ReaderQuotas.MaxNameTableCharCount = 16384;

            return d;
        }
        
        internal static unsafe void CopyString(sbyte** szDest, sbyte* kszValue)
        { delete(*((void**)(((sbyte*) szDest) + 0))); if ((kszValue != null)) { int d = (((int)(strlen(kszValue))) + 1); sbyte* g = ((sbyte*)(@new((uint)d))); *((sbyte**)(((sbyte*) szDest) + 0)) = g; strcpy_s(*((sbyte**)(((sbyte*) szDest) + 0)), (uint)d, kszValue); } else *((int*)(((sbyte*) szDest) + 0)) = 0; }

        internal static unsafe void SetDocumentText1(EDocumentContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)d), kszValue); }

        internal static unsafe void SetDocumentText2(EDocumentContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 4)), kszValue); }

        internal static unsafe void SetDocumentText3(EDocumentContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 8)), kszValue); }

        internal static unsafe void SetDocumentText4(EDocumentContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 36)), kszValue); }

        internal static unsafe EFileContract* ConstructFileContract(EFileContract* d)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; return d; }

        internal static unsafe EFileContract* ConstructFileContract(EFileContract* d, EFileContract* g)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; CopyFileContract(d, g); return d; }

        internal static unsafe void DestroyFileContract(EFileContract* d)
        { delete(*((void**)d)); }

        internal static unsafe void CopyFileContract(EFileContract* d, EFileContract* g)
        { SetFileName(d, *((sbyte**)(((sbyte*) g) + 0))); *((int*)(((sbyte*) d) + 4)) = *((int*)(((sbyte*) g) + 4)); }

        internal static unsafe void SetFileName(EFileContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)d), kszValue); }

        internal static unsafe EFolderContract* ConstructFolderContract(EFolderContract* d)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; *((int*)(((sbyte*) d) + 12)) = 0; return d; }

        internal static unsafe void DestroyFolderContract(EFolderContract* d)
        { delete(*((void**)(((sbyte*) d) + 0))); delete(*((void**)(((sbyte*) d) + 4))); delete(*((void**)(((sbyte*) d) + 12))); }

        internal static unsafe EFolderContract* ConstructFolderContract(EFolderContract* d, EFolderContract* other)
        { ConstructFolderContract(d); CopyFolderContract(d, other); return d; }

        internal static unsafe void SetFolderName(EFolderContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)d), kszValue); }

        internal static unsafe void SetFolderPicture(EFolderContract* d, sbyte* kszValue, int size)
        { delete(*((void**)(((sbyte*) d) + 4))); *((int*)(((sbyte*) d) + 8)) = size; sbyte* g = ((sbyte*)(@new((uint)size))); *((sbyte**)(((sbyte*) d) + 4)) = g; memcpy(*((sbyte**)(((sbyte*) d) + 4)), (void*)kszValue, (uint)size); }

        internal static unsafe void SetFolderPictureType(EFolderContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 12)), kszValue); }

        internal static unsafe void CopyFolderContract(EFolderContract* d, EFolderContract* g)
        { SetFolderName(d, *((sbyte**)(((sbyte*) g) + 0))); *((int*)(((sbyte*) d) + 8)) = *((int*)(((sbyte*) g) + 8)); SetFolderPicture(d, *((sbyte**)(((sbyte*) g) + 4)), *((int*)(((sbyte*) d) + 8))); SetFolderPictureType(d, *((sbyte**)(((sbyte*) g) + 12))); }

        internal static unsafe void SetPublicationName(EPublicationContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)d), kszValue); }

        internal static unsafe void SetPublicationPicture(EPublicationContract* d, sbyte* kszValue, int size)
        { delete(*((void**)(((sbyte*) d) + 4))); *((int*)(((sbyte*) d) + 8)) = size; sbyte* g = ((sbyte*)(@new((uint)size))); *((sbyte**)(((sbyte*) d) + 4)) = g; memcpy(*((sbyte**)(((sbyte*) d) + 4)), (void*)kszValue, (uint)size); }

        internal static unsafe void SetPublicationText1(EPublicationContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 12)), kszValue); }

        internal static unsafe void SetPublicationText2(EPublicationContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 16)), kszValue); }

        internal static unsafe void SetPublicationText3(EPublicationContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 20)), kszValue); }

        internal static unsafe void SetPublicationText4(EPublicationContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 100)), kszValue); }

        internal static unsafe EPublicationIdentifierContract* ConstructPublicationIdentifier(EPublicationIdentifierContract* d)
        { return d; }

        internal static unsafe void DestroyPublicationIdentifier(EPublicationIdentifierContract* d)
        {}

        internal static unsafe ETokenContract* ConstructTokenContract(ETokenContract* d)
        { *((int*)d) = 0; *((int*)(((sbyte*) d) + 4)) = 0; return d; }

        internal static unsafe void DestroyTokenContract(ETokenContract* d)
        {}

        internal static unsafe void SetTokenText1(ETokenContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)d), kszValue); }

        internal static unsafe void SetTokenText2(ETokenContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 4)), kszValue); }

        internal static unsafe void SetUploadDocumentName(EUploadFileContract* d, sbyte* kszMessage)
        { CopyString(((sbyte**)d), kszMessage); }

        internal static unsafe void* DeleteUploadServiceHolder(UploadServiceHolder* d, uint g)
        { DestroyUploadServiceHolder(d); if ((g & 1) != 0) delete(d); return d; }

        internal static unsafe UploadServiceHolder* ConstructUploadServiceHolder(UploadServiceHolder* d, WSUpload.UploadServiceClient t)
        { *((void**)d) = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(t)); return d; }

        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe void DestroyUploadServiceHolder(UploadServiceHolder* d)
        { GCHandle.FromIntPtr(new IntPtr(*((void**)d))).Free(); *((int*)d) = 0; }

        [SecuritySafeCritical]
        internal static unsafe WSUpload.UploadServiceClient GetUploadService(UploadServiceHolder* d)
        { return (WSUpload.UploadServiceClient)GCHandle.FromIntPtr(new IntPtr(*((void**)d))).Target; }

        internal static unsafe EUserContract* ConstructUserContract(EUserContract* d)
        { *((int*)d) = 0; *((sbyte*)(((sbyte*) d) + 4)) = 0; *((int*)(((sbyte*) d) + 8)) = 0; *((int*)(((sbyte*) d) + 12)) = 0; *((int*)(((sbyte*) d) + 16)) = 0; return d; }

        internal static unsafe EUserContract* ConstructUserContract(EUserContract* d, EUserContract* g)
        { *((int*)d) = 0; *((sbyte*)(((sbyte*) d) + 4)) = 0; *((int*)(((sbyte*) d) + 8)) = 0; *((int*)(((sbyte*) d) + 12)) = 0; *((int*)(((sbyte*) d) + 16)) = 0; SetFirstName(d, *((sbyte**)(((sbyte*) g) + 0))); SetIsAdmin(d, *((bool*)(((sbyte*) g) + 4))); SetLastName(d, *((sbyte**)(((sbyte*) g) + 8))); SetPassword(d, *((sbyte**)(((sbyte*) g) + 12))); SetUsername(d, *((sbyte**)(((sbyte*) g) + 16))); return d; }

        internal static unsafe void DestroyUserContract(EUserContract* d)
        { delete(*((void**)(((sbyte*) d) + 0))); delete(*((void**)(((sbyte*) d) + 8))); delete(*((void**)(((sbyte*) d) + 12))); delete(*((void**)(((sbyte*) d) + 16))); }

        internal static unsafe void AssignUserContract(EUserContract* d, EUserContract* g)
        { if ((*((sbyte**)(((sbyte*) g) + 0)) == null)) { delete(*((void**)(((sbyte*) d) + 0))); *((int*)(((sbyte*) d) + 0)) = 0; } else if ((*((sbyte**)(((sbyte*) d) + 0)) == null)) { SetFirstName(d, *((sbyte**)(((sbyte*) g) + 0))); } else if ((strcmp(*((sbyte**)(((sbyte*) d) + 0)), *((sbyte**)(((sbyte*) g) + 0))) != 0)) { delete(*((void**)(((sbyte*) d) + 0))); *((int*)(((sbyte*) d) + 0)) = 0; SetFirstName(d, *((sbyte**)(((sbyte*) g) + 0))); }
        if ((*((sbyte*)(((sbyte*) d) + 4)) != (*((sbyte*)(((sbyte*) g) + 4)))))
            { SetIsAdmin(d, *((byte*)(((sbyte*) g) + 4)) != 0); }

        if ((*((sbyte**)(((sbyte*) g) + 8)) == null)) { delete(*((void**)(((sbyte*) d) + 8))); *((int*)(((sbyte*) d) + 8)) = 0; } else if ((*((sbyte**)(((sbyte*) d) + 8)) == null)) { SetLastName(d, *((sbyte**)(((sbyte*) g) + 8))); } else if ((strcmp(*((sbyte**)(((sbyte*) d) + 8)), *((sbyte**)(((sbyte*) g) + 8))) != 0)) { delete(*((void**)(((sbyte*) d) + 8))); *((int*)(((sbyte*) d) + 8)) = 0; SetLastName(d, *((sbyte**)(((sbyte*) g) + 8))); }

        if ((*((sbyte**)(((sbyte*) g) + 12)) == null)) { delete(*((void**)(((sbyte*) d) + 12))); *((int*)(((sbyte*) d) + 12)) = 0; } else if ((*((sbyte**)(((sbyte*) d) + 12)) == null)) { SetPassword(d, *((sbyte**)(((sbyte*) g) + 12))); } else if ((strcmp(*((sbyte**)(((sbyte*) d) + 12)), *((sbyte**)(((sbyte*) g) + 12))) != 0)) { delete(*((void**)(((sbyte*) d) + 12))); *((int*)(((sbyte*) d) + 12)) = 0; SetPassword(d, *((sbyte**)(((sbyte*) g) + 12))); }

        if ((*((sbyte**)(((sbyte*) g) + 16)) == null)) { delete(*((void**)(((sbyte*) d) + 16))); *((int*)(((sbyte*) d) + 16)) = 0; } else if ((*((sbyte**)(((sbyte*) d) + 16)) == null)) { SetUsername(d, *((sbyte**)(((sbyte*) g) + 16))); } else if ((strcmp(*((sbyte**)(((sbyte*) d) + 16)), *((sbyte**)(((sbyte*) g) + 16))) != 0)) { delete(*((void**)(((sbyte*) d) + 16))); *((int*)(((sbyte*) d) + 16)) = 0; SetUsername(d, *((sbyte**)(((sbyte*) g) + 16))); }
        }

        internal static unsafe void SetFirstName(EUserContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)d), kszValue); }

        internal static unsafe void SetIsAdmin(EUserContract* d, [MarshalAs(UnmanagedType.U1)] bool bValue)
        { *((bool*)(((sbyte*) d) + 4)) = bValue; }

        internal static unsafe void SetLastName(EUserContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 8)), kszValue); }

        internal static unsafe void SetPassword(EUserContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 12)), kszValue); }

        internal static unsafe void SetUsername(EUserContract* d, sbyte* kszValue)
        { CopyString(((sbyte**)(((sbyte*) d) + 16)), kszValue); }

    }
}
