/*
 * Drives the managed start-up and shutdown of the mixed-mode module. InitializeLanguageSupport
 * counts the domain and marks the module initialized. Before each stage runs, a failure message is
 * stored in a GCHandle-backed holder, so a thrown ModuleLoadException names the stage that failed.
 * Unload and process exit both route to OnDomainUnload, which decrements the shared domain count
 * and resets process state when the last domain leaves. A reference-counted lock object guards
 * _atexit_helper, which appends function pointers to encoded exit lists that grow in 4-byte
 * entries. The holder must be constructed before any stage sets its message, and destroyed after.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

namespace b
{
    internal partial class ManagedModule
    {
        // Fields
        [FixedAddressValueType]
        internal static Progress.State firstProgressState; [FixedAddressValueType]
        internal static int initialized; [FixedAddressValueType]
        internal static int uninitialized; [FixedAddressValueType]
        internal static bool domainFlag; [FixedAddressValueType]
        internal static Progress.State thirdProgressState; [FixedAddressValueType]
        internal static Progress.State secondProgressState; [FixedAddressValueType]
        internal static Progress.State fourthProgressState; [FixedAddressValueType]
        internal static uint __exit_list_size_app_domain; [FixedAddressValueType]
        internal static unsafe delegate*<void>* __onexitbegin_app_domain; [FixedAddressValueType]
        internal static unsafe delegate*<void>* __onexitend_app_domain; [FixedAddressValueType]
        internal static unsafe void* lockHandle; [FixedAddressValueType]
        internal static int lockCount;

        // Methods
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasDllMainReason()
        { return __native_dllmain_reason != uint.MaxValue; }

        /// <summary>
        /// DllMain reason 1 is treated as attach and 0 as detach; uint.MaxValue means no reason was
        /// recorded.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsDllMainAttach()
        { return __native_dllmain_reason == 1; }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsDllMainDetach()
        { return __native_dllmain_reason == 0; }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasVcclritReason()
        { return __native_vcclrit_reason != uint.MaxValue; }

        /// <summary>
        /// Managed initialization is refused only during a DllMain attach or detach that has no
        /// vcclrit reason. For example, dllmain 1 with vcclrit uint.MaxValue gives false, dllmain 1
        /// with vcclrit 0 gives true, and dllmain 2 gives true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsManagedInitAllowed()
        { if (__native_dllmain_reason == uint.MaxValue) return true; if (__native_vcclrit_reason != uint.MaxValue) return true; return __native_dllmain_reason != 1 && __native_dllmain_reason != 0; }

        /// <summary>
        /// Uses a fixed message and keeps both the load failure and the failure raised while
        /// cleaning up after it.
        /// </summary>
        internal static void ThrowNestedLoadException(Exception innerException, Exception nestedException)
        { throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException); }

        internal static void ThrowLoadException(string errorMessage)
        { throw new ModuleLoadException(errorMessage); }

        internal static void ThrowLoadException(string errorMessage, Exception innerException)
        { throw new ModuleLoadException(errorMessage, innerException); }

        internal static void RegisterUnloadHandler(EventHandler handler)
        { ModuleUninitializer._ModuleUninitializer.AddHandler(handler); }

        /// <summary>
        /// Reads the fields in the machine's byte order and in the order the Guid constructor takes
        /// them: Data1, Data2, Data3, then bytes 8 to 15.
        /// </summary>
        [SecuritySafeCritical]
        internal static unsafe Guid ToManagedGuid(_GUID* guid)
        { return new Guid(*((uint*)(((sbyte*) guid) + 0)), *((ushort*)(((sbyte*) guid) + 4)), *((ushort*)(((sbyte*) guid) + 6)), *((byte*)(((sbyte*) guid) + 8)), *((byte*)(((sbyte*) guid) + 9)), *((byte*)(((sbyte*) guid) + 10)), *((byte*)(((sbyte*) guid) + 11)), *((byte*)(((sbyte*) guid) + 12)), *((byte*)(((sbyte*) guid) + 13)), *((byte*)(((sbyte*) guid) + 14)), *((byte*)(((sbyte*) guid) + 15))); }

        [SecuritySafeCritical]
        internal static unsafe int KeepAliveCallback(void* cookie)
        { GC.KeepAlive(int.MaxValue); return 0; }

        /// <summary>
        /// In the default domain, initialize while moduleInitialized is false; in other domains,
        /// only while neither processInitialized nor the native startup state shows progress.
        /// </summary>
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool NeedsInitialization()
        { return (IsDefaultDomain() && !moduleInitialized) || (InitializesPerDomain() && !processInitialized && __native_startup_state == __enative_startup_state.__uninitialized); }

        /// <summary>
        /// Reports the flag set by InitializeDefaultDomain, not moduleInitialized.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool GetModuleFlag()
        { return defaultDomainInitialized; }

        /// <summary>
        /// Each Reset method returns one counter, flag or progress stage to its zero value without
        /// touching the others.
        /// </summary>
        internal static void ResetInitialized()
        { initialized = 0; }

        internal static void ResetUninitialized()
        { uninitialized = 0; }

        internal static void ResetDomainFlag()
        { domainFlag = false; }

        internal static void ResetThirdProgressState()
        { thirdProgressState = Progress.State.Uninitialized; }

        internal static void ResetSecondProgressState()
        { secondProgressState = Progress.State.Uninitialized; }

        internal static void ResetFourthProgressState()
        { fourthProgressState = Progress.State.Uninitialized; }

        internal static void ResetFirstProgressState()
        { firstProgressState = Progress.State.Uninitialized; }

        /// <summary>
        /// The message is stored before marking, so a failure in this stage is reported with the
        /// default-domain text.
        /// </summary>
        [SecurityCritical]
        internal static unsafe void InitializeDefaultDomain(LanguageSupport* self)
        { SetHolderMessage(((MessageHolder*)self), "The C++ module failed to load while attempting to initialize the default appdomain.\n"); MarkDefaultDomainInitialized(); }

        /// <summary>
        /// Registers OnDomainUnload on both DomainUnload and ProcessExit after setting this stage's
        /// failure message.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe void InitializeUnloadEvents(LanguageSupport* self)
        { SetHolderMessage(((MessageHolder*)self), "The C++ module failed to load during registration for the unload events.\n"); RegisterUnloadHandler(new EventHandler(OnDomainUnload)); }

        [SecurityCritical]
        internal static void CallAppExitCallback()
        { _app_exit_callback(); }

        /// <summary>
        /// Tears down process-level state in a set order: exit list capacity, then the module flag,
        /// then _cexit and the startup state only if the CRT was started, and finally
        /// processInitialized. It always returns 0.
        /// </summary>
        [SecurityCritical]
        internal static unsafe int ExitCallback(void* cookie)
        { _exit_callback(); moduleInitialized = false; if (crtStarted) { _cexit(); __native_startup_state = __enative_startup_state.__uninitialized; crtStarted = false; } processInitialized = false; return 0; }

        /// <summary>
        /// Does work only while initialized is nonzero, and the exchange on uninitialized lets only
        /// the first of the DomainUnload and ProcessExit calls proceed. The domain that takes the
        /// count from 1 to 0 resets process state; at 2, the count drops to 1 and nothing is reset.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [PrePrepareMethod]
        [SecurityCritical]
        internal static void OnDomainUnload(object source, EventArgs arguments)
        { if (((initialized != 0) && (Interlocked.Exchange(ref uninitialized, 1) == 0))) { bool lastDomain = Interlocked.Decrement(ref domainCount) == 0; CallAppExitCallback(); if (lastDomain) ResetProcessState(); } }

        /// <summary>
        /// Undoes the domain count taken by InitializeLanguageSupport. Any failure here is rethrown
        /// as ModuleLoadExceptionHandlerException carrying the original exception; the bare catch
        /// covers non-Exception throws and passes a null nested exception.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal static unsafe void CleanupAfterFailure(LanguageSupport* self, Exception innerException)
        { try { bool lastDomain = (Interlocked.Decrement(ref domainCount) == 0); CallAppExitCallback(); if (lastDomain) ResetProcessState(); }
        catch (Exception exception)
        { ThrowNestedLoadException(innerException, exception); } catch
        { ThrowNestedLoadException(innerException, null); } }

        /// <summary>
        /// LanguageSupport's only slot is the message holder, so constructing one constructs the
        /// other.
        /// </summary>
        [SecurityCritical]
        internal static unsafe LanguageSupport* ConstructLanguageSupport(LanguageSupport* self)
        { ConstructMessageHolder(((MessageHolder*)self)); return self; }

        [SecurityCritical]
        internal static unsafe void DestroyLanguageSupport(LanguageSupport* self)
        { DestroyMessageHolder(((MessageHolder*)self)); }

        [SecurityCritical]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [DebuggerStepThrough]
        internal static unsafe void InitializeLanguageSupport(LanguageSupport* self)
        {
            // Tracks whether the increment happened, so cleanup only lowers a count that was
            // raised. Either catch rethrows as ModuleLoadException with the holder's last message.
            bool domainCounted = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            { SetHolderMessage(((MessageHolder*)self), "The C++ module failed to load.\n");
                // The increment sits in the finally of an empty try inside a constrained region,
                // so it runs to completion with domainCounted set beside it, keeping count and
                // flag in step.
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                { }
                finally
                { Interlocked.Increment(ref domainCount); domainCounted = true; }
                    // Runs after the domain is counted, so a throw here is cleaned up because
                    // domainCounted is already true.
                    MarkModuleInitialized(self);
            }
            catch (Exception exception)
            { if (domainCounted) CleanupAfterFailure(self, exception); ThrowLoadException(GetHolderMessage(((MessageHolder*)self)), exception); }

            catch
            { if (domainCounted) CleanupAfterFailure(self, null); ThrowLoadException(GetHolderMessage(((MessageHolder*)self)), null); }
        }

        /// <summary>
        /// Stores a new Normal GCHandle with a null target in the first 4 bytes; SetHolderMessage
        /// and GetHolderMessage then retarget and read that handle instead of allocating new ones.
        /// </summary>
        [SecuritySafeCritical]
        [DebuggerStepThrough]
        internal static unsafe MessageHolder* ConstructMessageHolder(MessageHolder* self)
        { *((void**)self) = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(null)); return self; }

        /// <summary>
        /// Frees the handle and zeroes the slot, so the holder must not be used again until
        /// ConstructMessageHolder runs.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static unsafe void DestroyMessageHolder(MessageHolder* self)
        { GCHandle.FromIntPtr(new IntPtr(*((void**)self))).Free(); *((int*)self) = 0; }

        /// <summary>
        /// Replaces the target of the existing handle, so the string stays reachable through the
        /// handle alone.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe MessageHolder* SetHolderMessage(MessageHolder* self, string service)
        { GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*((void**)self))); handle.Target = service; return self; }

        /// <summary>
        /// Before any message is set, the target is still null and null is returned.
        /// </summary>
        [SecuritySafeCritical]
        internal static unsafe string GetHolderMessage(MessageHolder* self)
        { return (string)GCHandle.FromIntPtr(new IntPtr(*((void**)self))).Target; }

        /// <summary>
        /// Returns the lockHandle pointer as a boxed GCHandle, or null when it is unset, as
        /// SetLockObject leaves it.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static unsafe System.ValueType GetLockHandle()
        {
            if (lockHandle != null) return GCHandle.FromIntPtr(new IntPtr(lockHandle)); return null;
        }

        /// <summary>
        /// Clears lockHandle, then allocates a new lockObject handle, freeing any previous one.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static unsafe void SetLockObject(object value)
        { lockHandle = null; AllocateLockObject(value); }

        [DebuggerStepThrough]
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsLockAvailable()
        { return GetLockObject() != null; }

        /// <summary>
        /// Creates the lock object on first use and restarts the count at zero, so the first caller
        /// leaves lockCount at 1; later callers add one each.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static void AddLockReference()
        { if (!IsLockAvailable()) { SetLockObject(new object()); lockCount = 0; } lockCount = (lockCount + 1); }

        /// <summary>
        /// Each ReleaseLock pairs with one InitializeLock; the last release frees the lock object,
        /// and IsLockAvailable stays false until the next AddLockReference.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static void RemoveLockReference()
        { lockCount = (lockCount - 1); if ((lockCount == 0)) FreeLockObject(); }

        /// <summary>
        /// Monitor.Enter throws on a null object, so callers check IsLockAvailable first, as
        /// TryEnterLock does.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static void EnterLock()
        { Monitor.Enter(GetLockObject()); }

        [DebuggerStepThrough]
        [SecurityCritical]
        internal static void ExitLock()
        { Monitor.Exit(GetLockObject()); }

        /// <summary>
        /// False means no lock object existed and nothing was locked.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool TryEnterLock()
        { bool entered = false; if (IsLockAvailable()) { EnterLock(); entered = true; } return entered; }

        /// <summary>
        /// Runs from _atexit_helper's finally to balance TryEnterLock, exiting only while the lock
        /// object still exists.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool TryExitLock()
        { bool exited = false; if (IsLockAvailable()) { ExitLock(); exited = true; } return exited; }

        /// <summary>
        /// Adds a reference and reports whether a lock object now exists, which the exit-list
        /// initializers need before allocating.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool InitializeLock()
        { AddLockReference(); return IsLockAvailable(); }

        [SecurityCritical]
        [DebuggerStepThrough]
        internal static void ReleaseLock()
        { RemoveLockReference(); }

        /// <summary>
        /// Appends func under the shared lock to the exit list described by the size, begin and end
        /// pointers passed in. It returns 0 when func is stored, and -1 when func is null, no lock
        /// object exists, or memory runs out.
        /// </summary>
        [SecurityCritical]
        internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
        {
            delegate*<void> added = null;
            if (func == null) return -1;
            if (TryEnterLock())
            {
                try
                {
                    try
                    {
                        // Begin and end are kept encoded in the caller's fields, so they are
                        // decoded for use and encoded again after any change.
                        delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                        delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                        // used is in bytes; shifting right by 2 gives the entry count, since each
                        // function pointer takes 4 bytes here.
                        int used = (int)((nint)end - (nint)begin);
                        // Grows once the list is full: with capacity 32 and 32 entries used, 31 <
                        // 32, so the block grows.
                        if ((*__pexit_list_size - 1) < ((uint)used >> 2))
                        {
                            try
                            {
                                uint bytes = *__pexit_list_size * 4;
                                // Doubles the block, adding at most 2048 bytes. For example,
                                // capacity 32 gives 128 + 128 = 256 bytes and a capacity of 64;
                                // capacity 1024 gives 4096 + 2048 bytes and a capacity of 1536.
                                uint growth = bytes < 2048 ? bytes : 2048;
                                IntPtr block = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(bytes + growth)));
                                // ReAllocHGlobal may move the block, so end is rebuilt from the
                                // new base plus the old used byte count before begin is replaced.
                                end = (delegate*<void>*)(((sbyte*)block.ToPointer()) + used);
                                begin = (delegate*<void>*)block.ToPointer();
                                uint size = *__pexit_list_size;
                                *__pexit_list_size = size + (512 < size ? 512 : size);
                            }
                            catch (OutOfMemoryException)
                            {
                                // If the larger reallocation fails, a smaller one is tried; if
                                // that fails as well, the outer catch is reached and func is not
                                // added.
                                IntPtr block = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(*__pexit_list_size * 4 + 8)));
                                end = (delegate*<void>*)(((sbyte*)block.ToPointer()) + used);
                                begin = (delegate*<void>*)block.ToPointer();
                                *__pexit_list_size += 4;
                            }
                        }
                        *end = func;
                        // Moves end forward by one 4-byte entry past the stored func.
                        end = (delegate*<void>*)(((sbyte*)end) + 4);
                        added = func;
                        *__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
                        *__ponexitend_e = (delegate*<void>*)EncodePointer(end);
                    }
                    catch (OutOfMemoryException)
                    { }
                }
                finally
                { TryExitLock(); }

                // added is set only after the store, so an out-of-memory failure leaves it null
                // and the method returns -1.
                if (added != null) return 0;
            }
            return -1;
        }

        /// <summary>
        /// Sets up the empty process exit list: a 128-byte block holding 32 entries, with begin and
        /// end both at its start. It returns 1 on success and 0 when no lock object could be made.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe int _initatexit_m()
        { int num = 0; if (InitializeLock()) { IntPtr block = Marshal.AllocHGlobal(128); __onexitbegin_m = (delegate*<void>*)EncodePointer((void*)block); __onexitend_m = __onexitbegin_m; __exit_list_size = 32; num = 1; } return num; }

        /// <summary>
        /// Does the same setup for the domain's exit list, but returns 1 even when the lock is
        /// unavailable and nothing was allocated.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe int _initatexit_app_domain()
        { if (InitializeLock()) { IntPtr block = Marshal.AllocHGlobal(128); __onexitbegin_app_domain = (delegate*<void>*)EncodePointer((void*)block); __onexitend_app_domain = __onexitbegin_app_domain; __exit_list_size_app_domain = 32; } return 1; }

        /// <summary>
        /// The module that defines ThisModule is the one whose tokens ResolveMethodPointer
        /// resolves.
        /// </summary>
        [DebuggerStepThrough]
        internal static ModuleHandle GetThisModuleHandle()
        { return typeof(ThisModule).Module.ModuleHandle; }

        /// <summary>
        /// Takes the pointer value as a method metadata token in this module, resolves it, and
        /// returns that method's native entry point.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
        { RuntimeMethodHandle method; IntPtr pointer; ModuleHandle module = GetThisModuleHandle(); method = module.ResolveMethodHandle((int)(nint)methodToken); pointer = method.GetFunctionPointer(); return ((delegate*<void*>)(pointer.ToPointer())); }
    }
}
