/*
 * Starts the module's native side, keeps its exit lists and one pinned object, and gives
 * raw-memory helpers to the rest of Module1. The static constructor wraps a LanguageSupport in
 * create, initialize and destroy. afu runs the per-domain steps, and afg runs the native stage,
 * which builds theApp through @new and AppCreate, and then the per-process stage; each stage is
 * guarded by a flag and bracketed by Started and Completed states. Exit functions are added
 * through _atexit_m and run newest first by RunExitList. The remaining methods reach native blocks
 * by byte offsets and store addresses in int, so they assume 32-bit addresses.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.VisualC.MFC;
using OSCChartUsercontrolOld;

// The rest of Module1: the module's start and exit lists, the lock, the message maps, the
// hosted chart's creation, and the inline vector and tree code that the other part calls.
internal partial class Module1
{
    /// <summary>
    /// Set once afg has finished the per-process stage, so a later afg call does not run
    /// _initatexit_m and RegisterCleanup again.
    /// </summary>
    [FixedAddressValueType]
    internal static bool tc;

    /// <summary>
    /// Set once afg has passed the native stage, whether or not that call built theApp; a later afg
    /// call then skips the stage.
    /// </summary>
    [FixedAddressValueType]
    internal static bool te;

    /// <summary>
    /// Set only when afg itself built theApp, unlike te, which is also set when the startup state
    /// had already left __uninitialized.
    /// </summary>
    [FixedAddressValueType]
    internal static bool ti;

    /// <summary>
    /// Set at the end of every afg call, after both stages.
    /// </summary>
    [FixedAddressValueType]
    internal static bool td;

    [FixedAddressValueType]
    internal static int tf;

    /// <summary>
    /// Count of the module's exit list, passed by address to _atexit_helper; RunExitList does
    /// nothing while it is 0 and zeroes it once the list has run.
    /// </summary>
    [FixedAddressValueType]
    internal static uint tm;

    /// <summary>
    /// Encoded start of the module's exit list: _atexit_m passes it as the begin and RunExitList
    /// decodes it before walking.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* tn;

    /// <summary>
    /// Encoded end of the exit list, one past the newest entry, which RunExitList walks back from.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* to;

    [FixedAddressValueType]
    internal static uint __native_dllmain_reason = uint.MaxValue;

    [FixedAddressValueType]
    internal static uint __native_vcclrit_reason = uint.MaxValue;

    /// <summary>
    /// Guards theApp's construction: afg builds the app only from __uninitialized and holds
    /// __initializing while AppCreate runs.
    /// </summary>
    [FixedAddressValueType]
    internal static __enative_startup_state __native_startup_state;

    /// <summary>The global app object, class CChartControlOldApp, at a fixed address.</summary>
    [FixedAddressValueType]
    internal static unsafe CChartControlOldApp* theApp;

    /// <summary>
    /// FixedAddressValueType keeps this field at one address, so the pointer uc takes inside a
    /// fixed block stays valid after it returns.
    /// </summary>
    [FixedAddressValueType]
    internal static AFX_MSGMAP iewpEditMessageMap;

    /// <summary>
    /// Kept at a fixed address for the same reason; wr hands out its address.
    /// </summary>
    [FixedAddressValueType]
    internal static AFX_MSGMAP mechanicalBodeChartMessageMap;

    /// <summary>
    /// The C++/CLI module constructor: initializes this domain's stages, and the process's on
    /// the first load.
    /// </summary>
    [SecuritySafeCritical]
    static unsafe Module1()
    {
        b.LanguageSupport languageSupport;
        Module1.LanguageSupportCreate(&languageSupport);
        // LanguageSupportDestroy is in finally, so the stack-held LanguageSupport is destroyed
        // even when initialization throws; the exception still leaves the constructor.
        try
        {
            Module1.LanguageSupportInitialize(&languageSupport);
        }
        finally
        {
            Module1.LanguageSupportDestroy(&languageSupport);
        }
    }

    /// <summary>
    /// Per-domain start: sets up the default domain first when NeedsNativeInitialization says so,
    /// then runs this domain's atexit setup between Started and Completed, then registers the
    /// uninitializer and records the domain and process exit as set up. If _initatexit_app_domain
    /// throws, perAppDomainInitState stays Started.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void afu(b.LanguageSupport* self)
    {
        if (Module1.NeedsNativeInitialization())
        {
            Module1.InitializeDefaultDomain(self);
        }
        Module1.perAppDomainInitState = b.Progress.State.Started;
        Module1._initatexit_app_domain();
        Module1.perAppDomainInitState = b.Progress.State.Completed;
        Module1.InitializeUninitializer(self);
        Module1.processExitRegistered = 1;
        Module1.domainInitialized = true;
    }

    [SecurityCritical]
    internal static unsafe void afg()
    {
        // afd always returns true, so te alone decides whether the native stage runs.
        if (Module1.afd() && !Module1.te)
        {
            Module1.nativeInitState = b.Progress.State.Started;
            // If the startup state has already moved on, theApp is left as it is and ti stays
            // false.
            if (Module1.__native_startup_state == __enative_startup_state.__uninitialized)
            {
                Module1.__native_startup_state = __enative_startup_state.__initializing;
                // The app object is allocated raw with @new and then constructed in place by
                // AppCreate, with null as the second argument.
                Module1.theApp = (CChartControlOldApp*)Module1.@new((uint)sizeof(CChartControlOldApp));
                Module1.AppCreate((CWinApp*)Module1.theApp, null);
                Module1.__native_startup_state = __enative_startup_state.__initialized;
                Module1.ti = true;
            }
            Module1.te = true;
            Module1.nativeInitState = b.Progress.State.Completed;
        }
        // afc also always returns true; only tc keeps this stage from running twice.
        if (Module1.afc() && !Module1.tc)
        {
            Module1.perProcessInitState = b.Progress.State.Started;
            Module1._initatexit_m();
            Module1.RegisterCleanup();
            Module1.tc = true;
            Module1.perProcessInitState = b.Progress.State.Completed;
        }
        Module1.td = true;
    }

    /// <summary>This image has per-process initialization: the app object's cleanup.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool afc()
    {
        return true;
    }

    /// <summary>This image has native initialization: the app object.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool afd()
    {
        return true;
    }

    [SecurityCritical]
    internal static unsafe void afx()
    {
        Module1.NativeExitCallback(null);
    }

    /// <summary>
    /// Passes theApp to ChartAppDestroy as afg left it.
    /// </summary>
    internal static unsafe void aec()
    {
        Module1.ChartAppDestroy(Module1.theApp);
    }

    /// <summary>
    /// Allocates a normal GCHandle, which keeps value reachable, and stores the handle as a raw
    /// pointer until agm frees it.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void agk(object value)
    {
        Module1.lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    [SecuritySafeCritical]
    internal static unsafe object agl()
    {
        // With no handle stored, agl gives null rather than calling GCHandle.FromIntPtr.
        if (Module1.lockHandle == null)
        {
            return null;
        }
        return GCHandle.FromIntPtr(new IntPtr(Module1.lockHandle)).Target;
    }

    [SecurityCritical]
    internal static unsafe void agm()
    {
        // lockHandle must be set here, since GCHandle.FromIntPtr throws on IntPtr.Zero; clearing
        // it afterwards makes agl return null.
        GCHandle.FromIntPtr(new IntPtr(Module1.lockHandle)).Free();
        Module1.lockHandle = null;
    }

    [SecurityCritical]
    internal static unsafe int _atexit_m(delegate*<void> func)
    {
        // The three static fields are pinned for the call, so _atexit_helper can update the count,
        // end and begin in place through their addresses.
        fixed (uint* size = &Module1.tm)
        fixed (delegate*<void>** end = &Module1.to)
        fixed (delegate*<void>** begin = &Module1.tn)
        {
            return Module1._atexit_helper(func, size, end, begin);
        }
    }

    [SecurityCritical]
    internal static unsafe void _exit_callback()
    {
        // Runs the process list held in tm, tn and to; _app_exit_callback does the same for this
        // domain's list.
        Module1.RunExitList(ref Module1.tm, ref Module1.tn, ref Module1.to);
    }

    [SecurityCritical]
    internal static unsafe void _app_exit_callback()
    {
        Module1.RunExitList(ref Module1.__exit_list_size_app_domain, ref Module1.__onexitbegin_app_domain, ref Module1.__onexitend_app_domain);
    }

    /// <summary>
    /// Runs an exit list newest first (its begin and end are encoded), frees it, and releases the
    /// lock reference that its _initatexit took.
    /// </summary>
    [SecurityCritical]
    private static unsafe void RunExitList(ref uint size, ref delegate*<void>* encodedBegin, ref delegate*<void>* encodedEnd)
    {
        // An empty list has nothing to decode or free, and in that case the lock is not released.
        if (size == 0)
        {
            return;
        }
        delegate*<void>* begin = (delegate*<void>*)Module1.DecodePointer(encodedBegin);
        delegate*<void>* end = (delegate*<void>*)Module1.DecodePointer(encodedEnd);
        // end is one past the newest entry, so the pre-decrement reaches the newest first: with
        // three entries, end starts at begin + 3 and the loop runs entries 2, 1 and 0.
        while (--end >= begin)
        {
            // Each slot is cleared before its function runs, and cleared slots are passed over.
            delegate*<void> func = *end;
            *end = null;
            if (func != null)
            {
                func();
            }
        }
        // The decoded begin is the block's start, so that is the pointer FreeHGlobal gets.
        Marshal.FreeHGlobal(new IntPtr(begin));
        // Clearing both pointers and the count makes a second call stop at the size check.
        encodedBegin = null;
        encodedEnd = null;
        size = 0;
        Module1.ReleaseLock();
    }

    internal static unsafe AFX_MSGMAP* uc()
    {
        // Because the field is FixedAddressValueType, the address taken here stays put after the
        // fixed block ends, so returning it is sound.
        fixed (AFX_MSGMAP* map = &Module1.iewpEditMessageMap)
        {
            return map;
        }
    }

    internal static unsafe AFX_MSGMAP* wr()
    {
        fixed (AFX_MSGMAP* map = &Module1.mechanicalBodeChartMessageMap)
        {
            return map;
        }
    }

    /// <summary>Puts the edit back to its plain look: no hover or focus state, a white background.</summary>
    internal static unsafe void uk(CIewpEdit* self)
    {
        *(int*)((byte*)self + 276) = 0;
        *(int*)((byte*)self + 280) = 16777215;
    }

    /// <summary>
    /// CWinFormsControl&lt;UserControl1&gt;::CreateManagedControl: creates the chart control and
    /// its site, which keeps the GCHandle of the control's CWinFormsEventsHelper at 240.
    /// </summary>
    internal static unsafe int acg(dd* self, uint style, int id, int parentWnd)
    {
        // The control is created before the site, and the site then keeps a normal GCHandle of the
        // helper, which keeps helper and control alive after this returns; reading the control's
        // Handle forces its window to be created.
        CWinFormsEventsHelper helper = new CWinFormsEventsHelper();
        helper.m_pControl = new UserControl1();
        // @new gives raw memory for the site; no constructor runs and only offset 240 is written.
        CWinFormsControlSite* site = (CWinFormsControlSite*)Module1.@new((uint)sizeof(CWinFormsControlSite));
        *(int*)((byte*)site + 240) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(helper));
        *(int*)((byte*)self + 108) = (int)site;
        *(int*)((byte*)self + 32) = (int)helper.m_pControl.Handle;
        return 1;
    }

    internal static unsafe void zl(std.bh* self, uint _Count)
    {
        // bh and bj share the 12-byte begin, last, end layout, so both forward to ReserveSlots.
        Module1.ReserveSlots((int*)self, _Count);
    }

    internal static unsafe void aac(std.bj* self, uint _Count)
    {
        Module1.ReserveSlots((int*)self, _Count);
    }

    /// <summary>
    /// Makes room in a vector of 4-byte slots (begin, last and end at 0, 4 and 8) for count more:
    /// the capacity grows by half, or to size + count if that is more.
    /// </summary>
    private static unsafe void ReserveSlots(int* vector, uint count)
    {
        // Slot counts are byte differences divided by 4 (shifted right by 2); a vector whose three
        // pointers are all 0 has size and capacity 0.
        uint size = (uint)(vector[1] - vector[0]) >> 2;
        uint capacity = (uint)(vector[2] - vector[0]) >> 2;
        // When the spare slots already cover count, which includes a count of 0, no memory is
        // touched.
        if (capacity - size >= count)
        {
            return;
        }
        // Example: capacity 10, size 10, count 3 gives 15, which beats 13, so 15 slots; capacity 0
        // and count 1 gives 0, which is raised to 1.
        uint grown = capacity + capacity / 2;
        if (grown < size + count)
        {
            grown = size + count;
        }
        int block = (int)Module1.@new(grown * 4);
        // A vector that never held a block has begin 0, so there is nothing to copy or delete.
        if (vector[0] != 0)
        {
            Module1.memmove((void*)block, (void*)vector[0], size * 4);
            Module1.delete((void*)vector[0]);
        }
        // last keeps the old size and end marks the new capacity: in the 15-slot example with size
        // 10, last is block + 40 and end is block + 60.
        vector[0] = block;
        vector[1] = block + (int)size * 4;
        vector[2] = block + (int)grown * 4;
    }

    internal static unsafe void abh(std.bx* self)
    {
        *(int*)self = Module1.NextNode(*(int*)self);
    }

    internal static unsafe void abi(std.bz* self)
    {
        *(int*)self = Module1.NextNode(*(int*)self);
    }

    internal static unsafe void acc(std.bx* self)
    {
        *(int*)self = Module1.PreviousNode(*(int*)self);
    }

    internal static unsafe void acd(std.bz* self)
    {
        *(int*)self = Module1.PreviousNode(*(int*)self);
    }

    // Tree nodes: left at 0, parent at 4, right at 8, nil flag at 21. The nil head's parent is
    // the root and its right the rightmost node.
    private static unsafe bool IsNil(int node)
    {
        return *((byte*)node + 21) != 0;
    }

    private static unsafe int NextNode(int node)
    {
        // Incrementing the head leaves it at the head.
        if (Module1.IsNil(node))
        {
            return node;
        }
        int right = *(int*)((byte*)node + 8);
        // With a right subtree, the successor is that subtree's leftmost node.
        if (!Module1.IsNil(right))
        {
            while (!Module1.IsNil(*(int*)right))
            {
                right = *(int*)right;
            }
            return right;
        }
        int parent;
        // Otherwise climbs while node is its parent's right child; the first parent reached from a
        // left child is next, and climbing past the root ends at the nil head, which is the end.
        while (!Module1.IsNil(parent = *(int*)((byte*)node + 4)) && node == *(int*)((byte*)parent + 8))
        {
            node = parent;
        }
        return parent;
    }

    private static unsafe int PreviousNode(int node)
    {
        // Decrementing the head gives the rightmost node, so stepping back from the end reaches
        // the last element.
        if (Module1.IsNil(node))
        {
            return *(int*)((byte*)node + 8);
        }
        int left = *(int*)node;
        // With a left subtree, the predecessor is that subtree's rightmost node.
        if (!Module1.IsNil(left))
        {
            while (!Module1.IsNil(*(int*)((byte*)left + 8)))
            {
                left = *(int*)((byte*)left + 8);
            }
            return left;
        }
        int parent;
        // Otherwise climbs while node is a left child; stepping back from the first element ends
        // at the head.
        while (!Module1.IsNil(parent = *(int*)((byte*)node + 4)) && node == *(int*)parent)
        {
            node = parent;
        }
        return parent;
    }
}
