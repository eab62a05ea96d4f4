/*
 * Declares the native entry points this module calls for windows, drawing, strings, files,
 * containers and runtime start-up, and implements a custom edit control, a Bode chart dialog,
 * pointer-vector and red-black-tree helpers, and the module's load and unload logic. Native
 * objects are reached only through raw byte offsets, and pointers are held in 32-bit int slots, so
 * every layout here assumes 4-byte pointers. The chart dialog reads its fields at fixed offsets,
 * feeds frequency, gain and phase arrays to a Windows Forms UserControl1 found through a control
 * site, and pushes computed values back with UpdateData. LanguageSupportInitialize increments tf
 * and hands failures to Cleanup, which undoes that count; OnDomainUnload and NativeExitCallback
 * run the exit paths. Exit callbacks live in growable arrays whose begin and end pointers are
 * stored encoded, and _atexit_helper grows them while holding the lock that AddLockRef and
 * ReleaseLockRef manage.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualC.MFC;
using OSCChartUsercontrolOld;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps this static at one address for its lifetime, so native code can
    /// hold a pointer to it. The flag goes from 0 to 1 through Interlocked.Exchange in
    /// OnDomainUnload, so only the first caller after a reset runs the exit callbacks.
    /// ResetExitCallbackEntered sets it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitCallbackEntered;

    /// <summary>
    /// Progress state that ResetPerAppDomainInitState returns to Uninitialized; the code shown only
    /// resets it and never reads it.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State perAppDomainInitState;

    /// <summary>
    /// Cleared by ResetDomainInitialized; no shown method sets it to true.
    /// </summary>
    [FixedAddressValueType]
    internal static bool domainInitialized;

    /// <summary>
    /// Returned to Uninitialized by ResetNativeInitState.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State nativeInitState;

    /// <summary>
    /// Gate for OnDomainUnload: while this is 0 the unload handler does nothing.
    /// ResetProcessExitRegistered writes the 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int processExitRegistered;

    /// <summary>
    /// Returned to Uninitialized by ResetVtablesInitState.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State vtablesInitState;

    /// <summary>
    /// Returned to Uninitialized by ResetPerProcessInitState.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State perProcessInitState;

    /// <summary>
    /// Capacity of the app-domain exit list counted in entries, not bytes. _initatexit_app_domain
    /// sets it to 32 for a 128-byte block, and _atexit_helper raises it as the block grows.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Start of the app-domain exit list, stored in EncodePointer form. It must go through
    /// DecodePointer before it is used as an address.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// One past the last registered callback, encoded like the begin pointer. An empty list has the
    /// same decoded value as the begin pointer.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw value of a GCHandle stored as a pointer. GetLockHandle turns it back into a boxed
    /// GCHandle, and a null value means no handle is held.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* lockHandle;

    /// <summary>
    /// Count of AddLockRef calls not yet matched by ReleaseLockRef. AddLockRef resets it to 0 when
    /// it creates a new lock object, and agm is called when it falls back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockRefCount;

    /// <summary>
    /// Reverses EncodePointer. _atexit_helper decodes both ends of an exit list before doing
    /// pointer arithmetic, because the stored values are not usable addresses.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* DecodePointer(void* Ptr);

    [DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static extern unsafe void* _encoded_null();

    /// <summary>
    /// _atexit_helper and the two _initatexit methods store every list pointer through this call,
    /// so any new code that writes those fields must encode them the same way.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* EncodePointer(void* Ptr);

    /// <summary>
    /// With ThisCall the first pointer argument is passed as the native object's this pointer, and
    /// the remaining parameters follow in declaration order. The same pattern holds for every
    /// ThisCall import below.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ToolTipUpdateTipText(CToolTipCtrl* p0, sbyte* p1, CWnd* p2, uint p3);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ToolTipAddTool(CToolTipCtrl* p0, CWnd* p1, sbyte* p2, tagRECT* p3, uint p4);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WndOnSetFocus(CWnd* p0, CWnd* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DcSetBkMode(CDC* p0, int p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DcDraw3dRect(CDC* p0, tagRECT* p1, uint p2, uint p3);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DcFillSolidRect(CDC* p0, tagRECT* p1, uint p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WndIsWindowEnabled(CWnd* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PaintDcDestroy(CPaintDC* p0);

    /// <summary>
    /// Builds a paint DC in caller-supplied storage for the given window. PaintDcDestroy must be
    /// called on the same storage afterwards.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CPaintDC* PaintDcCreate(CPaintDC* p0, CWnd* p1);

    /// <summary>
    /// StdCall imports take their arguments exactly as declared, with no implicit object pointer.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int UpdateWindow(HWND__* p0);

    /// <summary>
    /// The edit-control handlers call this with a null rectangle and 1 as the last argument, which
    /// marks the whole client area for repaint.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InvalidateRect(HWND__* p0, tagRECT* p1, int p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WndDefault(CWnd* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetClientRect(HWND__* p0, tagRECT* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ReleaseDC(HWND__* p0, HDC__* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CDC* DcFromHandle(HDC__* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WndScreenToClient(CWnd* p0, tagRECT* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CWnd* WndFromHandle(HWND__* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* GetParent(HWND__* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetWindowRect(HWND__* p0, tagRECT* p1);

    /// <summary>
    /// Sends synchronously and returns the receiving window's result. MechanicalBodeChartShowData
    /// uses that result as its display mode.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SendMessageA(HWND__* p0, uint p1, uint p2, int p3);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CWnd* WndGetParent(CWnd* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WndDestroy(CWnd* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void EditDestroy(CEdit* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WndPreCreateWindow(CWnd* p0, tagCREATESTRUCTA* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WndPreTranslateMessage(CWnd* p0, tagMSG* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CRuntimeClass* GetEditRuntimeClass();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HDC__* GetDC(HWND__* p0);

    /// <summary>
    /// DcBitBlt feeds this with the HDC values taken from offset 4 of each CDC, or null for a
    /// missing source.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int BitBlt(HDC__* p0, int p1, int p2, int p3, int p4, HDC__* p5, int p6, int p7, uint p8);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CGdiObject* DcSelectGdiObject(HDC__* p0, void* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HBITMAP__* CreateCompatibleBitmap(HDC__* p0, int p1, int p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DcAttach(CDC* p0, HDC__* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HDC__* CreateCompatibleDC(HDC__* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DcDestroy(CDC* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CDC* DcCreate(CDC* p0);

    /// <summary>
    /// Three StringCreate overloads build a string in caller storage: from another string, from a
    /// char pointer, or empty. StringDestroy releases any of them.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.u* StringCreate(ATL.u* p0, ATL.u* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.u* StringAssign(ATL.u* p0, sbyte* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.u* StringCreate(ATL.u* p0, sbyte* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HFONT__* CreateFontA(int p0, int p1, int p2, int p3, int p4, uint p5, uint p6, uint p7, uint p8, uint p9, uint p10, uint p11, uint p12, sbyte* p13);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetStockObject(int p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HPEN__* CreatePen(int p0, int p1, uint p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GdiObjectAttach(CGdiObject* p0, void* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HBRUSH__* CreateSolidBrush(uint p0);

    /// <summary>
    /// Cdecl import: the caller removes the arguments from the stack after the call.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FreeMemory(void* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GdiObjectDeleteObject(CGdiObject* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int AfxMessageBox(sbyte* p0, uint p1, uint p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StringGetChars(ATL.ap* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ToolTipDestroy(CToolTipCtrl* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CToolTipCtrl* ToolTipCreate(CToolTipCtrl* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StringDestroy(ATL.u* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.u* StringCreate(ATL.u* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StringLoad(ATL.u* p0, uint p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int AppInitInstance(CWinApp* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AppDestroy(CWinApp* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CWinApp* AppCreate(CWinApp* p0, sbyte* p1);

    /// <summary>
    /// No DllImport here. MethodImplOptions.Unmanaged marks the body as native code, and
    /// PreserveSig keeps the return type exactly as declared.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CBCGPPointsArray* PointsArrayCreate(CBCGPPointsArray* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PointsArrayDestroy(CBCGPPointsArray* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void BrushDestroy(CBCGPBrush* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CPlex* PlexCreate(CPlex** p0, uint p1, uint p2);

    /// <summary>
    /// ArchiveWrite and ArchiveRead move raw bytes between the archive and a caller buffer of the
    /// stated length. The buffer must stay valid for the whole call.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ArchiveWrite(CArchive* p0, void* p1, uint p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint ArchiveRead(CArchive* p0, void* p1, uint p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PlexFreeDataChain(CPlex* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint ArchiveReadCount(CArchive* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ArchiveWriteCount(CArchive* p0, uint p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DialogOnInitDialog(CDialog* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AfxEnableControlContainer(COccManager* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void MaintainStateDestroy(AFX_MAINTAIN_STATE2* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AFX_MODULE_STATE* AfxGetStaticModuleState();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AFX_MAINTAIN_STATE2* MaintainStateCreate(AFX_MAINTAIN_STATE2* p0, AFX_MODULE_STATE* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* AllocateMemory(uint p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void AfxThrowArchiveException(int p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CBCGPBrush* BrushCreate(CBCGPBrush* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ItemAssign(cu* p0, cu* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowInvalidArgException();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LocalFree(void* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _com_issue_error(int p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AFX_MODULE_STATE* AfxGetModuleState();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.u* StringAssign(ATL.u* p0, ATL.u* p1);

    /// <summary>
    /// Returns an error code rather than throwing. CopyMemoryChecked maps each code it knows to a
    /// framework exception.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowMemoryException();

    /// <summary>
    /// The tidy methods call this before freeing a vector's buffer.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ContainerOrphanAll(std._Container_base0* p0);

    /// <summary>
    /// The bool return is marshaled as a single byte through UnmanagedType.U1.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool StringIsEmpty(ATL.ap* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DialogCreate(CDialog* p0, sbyte* p1, CWnd* p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WndCreateControl(CWnd* p0, CControlCreationInfo* p1, uint p2, tagPOINT* p3, tagSIZE* p4, CWnd* p5, uint p6);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AfxmEnsureManagedInitialization();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CopyRect(tagRECT* p0, tagRECT* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CControlCreationInfo* ControlCreationInfoCreate(CControlCreationInfo* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SiteOrWndDestroy(COleControlSiteOrWnd* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PtrListRemoveAt(CPtrList* p0, __POSITION* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe COleControlContainer* WndGetControlContainer(CWnd* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe __POSITION* PtrListFind(CPtrList* p0, void* p1, __POSITION* p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe COleControlSiteOrWnd* _AfxFindSiteOrWnd(CWnd* p0, CWnd* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetWindowPos(HWND__* p0, HWND__* p1, int p2, int p3, int p4, int p5, uint p6);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ExceptionCreate(std.exception* p0, std.exception* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowNotSupportedException();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe IUnknown* WndGetControlUnknown(CWnd* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseLengthError(sbyte* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseOutOfRange(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ListBoxGetItemState(CBCGPListBox* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ListBoxSetItemState(CBCGPListBox* p0, int p1, int p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ListBoxSetItemColor(CBCGPListBox* p0, int p1, uint p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetLocalTime(_SYSTEMTIME* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WndOnDestroy(CWnd* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FileFindFindFile(CFileFind* p0, sbyte* p1, uint p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FileFindDestroy(CFileFind* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CFileFind* FileFindCreate(CFileFind* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe tagOFNA* FileDialogGetOfn(CFileDialog* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fclose(_iobuf* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* fopen(sbyte* p0, sbyte* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.u* FileDialogGetPathName(CFileDialog* p0, ATL.u* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FileDialogDoModal(CFileDialog* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FileDialogDestroy(CFileDialog* p0);

    /// <summary>
    /// Nine arguments build a file dialog in caller storage. FileDialogDoModal shows it, and
    /// FileDialogDestroy must be called on the same storage afterwards.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CFileDialog* FileDialogCreate(CFileDialog* p0, int p1, sbyte* p2, sbyte* p3, uint p4, sbyte* p5, CWnd* p6, uint p7, int p8);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FileDestroy(CFile* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FileWrite(CFile* p0, void* p1, uint p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FileClose(CFile* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PostMessageA(HWND__* p0, uint p1, uint p2, int p3);

    /// <summary>
    /// Raw double pointers are passed straight to native code, so the arrays behind them must stay
    /// pinned or unmanaged for the whole call.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CalculateMargins(double* p0, double* p1, double* p2, int p3, double p4, double* p5, double* p6);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ReportError(int p0);

    /// <summary>
    /// Takes an input array with its length, a double parameter, three output arrays and an int
    /// output through p6. All of them must be writable and large enough for what the native side
    /// stores.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FindResonances(double* p0, int p1, double p2, double* p3, double* p4, double* p5, int* p6);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SetAnalysisParameter(double p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WndIsDlgButtonChecked(CWnd* p0, int p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WndModifyStyle(CWnd* p0, uint p1, uint p2, uint p3);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WndGetStyle(CWnd* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WndUpdateData(CWnd* p0, int p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WndMoveWindow(CWnd* p0, int p1, int p2, int p3, int p4, int p5);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WndSetDlgItemText(CWnd* p0, int p1, sbyte* p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CWnd* WndGetDlgItem(CWnd* p0, int p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DialogDoModal(CDialog* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DDX_Text(CDataExchange* p0, int p1, int* p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DDX_Control(CDataExchange* p0, int p1, CWnd* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CheckListBoxDestroy(CBCGPCheckListBox* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CBCGPCheckListBox* CheckListBoxCreate(CBCGPCheckListBox* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ProgressDestroy(CProgressCtrl* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ComboBoxDestroy(CComboBox* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CDialog* DialogConstruct(CDialog* p0, uint p1, CWnd* p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CRuntimeClass* GetDialogRuntimeClass();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WndMessageBox(CWnd* p0, sbyte* p1, sbyte* p2, uint p3);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WndEnableWindow(CWnd* p0, int p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WndDestroyWindow(CWnd* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DialogDestroy(CDialog* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WndShowWindow(CWnd* p0, int p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StringCompare(ATL.u* p0, sbyte* p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CGdiObject* GdiObjectFromHandle(void* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WndGetExStyle(CWnd* p0);

    /// <summary>
    /// Copies between overlapping ranges correctly. FltResultMove and HistoryMove depend on this
    /// when they shift elements inside one vector.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ExceptionDestroy(std.exception* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ExceptionCreate(std.exception* p0, sbyte** p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowOleException(int p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int TerminateThread(void* p0, uint p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetExitCodeThread(void* p0, uint* p1);

    /// <summary>
    /// Returns a wait status code and does not throw.
    /// </summary>
    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CloseHandle(void* p0);

    /// <summary>
    /// InternalDllMain has no DllImport. PostDllMainCreate and PostDllMainDestroy call it with
    /// reasons 1 and 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int AfxIsModuleDll();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* AfxGetInstanceHandleHelper();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("mfc100.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    internal static unsafe CRuntimeClass* GetIewpEditBaseClass()
    {
        return Module1.GetEditRuntimeClass();
    }

    /// <summary>
    /// Ignores self and returns uc().
    /// </summary>
    internal static unsafe AFX_MSGMAP* IewpEditGetMessageMap(CIewpEdit* self)
    {
        return Module1.uc();
    }

    /// <summary>
    /// The style field sits at offset 32 of CREATESTRUCTA and the extended style at offset 44. The
    /// style first has bit 0x00800000 cleared, so that bit is off before one of two style sets is
    /// ORed in.
    /// </summary>
    internal static unsafe int IewpEditPreCreateWindow(CIewpEdit* self, tagCREATESTRUCTA* cs)
    {
        *(int*)((byte*)cs + 32) = *(int*)((byte*)cs + 32) & -8388609;
        int style = *(int*)((byte*)cs + 32);
        // The int at offset 380 of the control chooses between the two style sets: nonzero selects
        // the first, 0 selects the second.
        if (*(int*)((byte*)self + 380) != 0)
        {
            *(int*)((byte*)cs + 32) = (style | 1344278596);
        }
        else
        {
            *(int*)((byte*)cs + 32) = (style | 1342181568);
        }
        *(int*)((byte*)cs + 44) = (*(int*)((byte*)cs + 44) | 516);
        // The base PreCreateWindow sees the adjusted structure, so it creates the window with
        // these styles.
        return Module1.WndPreCreateWindow((CWnd*)self, cs);
    }

    /// <summary>
    /// Runs default processing first and keeps its result. The window handle at offset 32 is then
    /// invalidated with erase set and repainted at once by UpdateWindow, so the new text is drawn
    /// before the handler returns.
    /// </summary>
    internal static unsafe int IewpEditOnMessage(CIewpEdit* self, uint wParam, int lParam)
    {
        int result = Module1.WndDefault((CWnd*)self);
        Module1.InvalidateRect((HWND__*)(*(int*)((byte*)self + 32)), null, 1);
        Module1.UpdateWindow((HWND__*)(*(int*)((byte*)self + 32)));
        return result;
    }

    /// <summary>
    /// Same default, invalidate and update sequence as IewpEditOnMessage, but the default result is
    /// dropped.
    /// </summary>
    internal static unsafe void IewpEditRefresh(CIewpEdit* self)
    {
        Module1.WndDefault((CWnd*)self);
        Module1.InvalidateRect((HWND__*)(*(int*)((byte*)self + 32)), null, 1);
        Module1.UpdateWindow((HWND__*)(*(int*)((byte*)self + 32)));
    }

    /// <summary>
    /// Same sequence as IewpEditRefresh.
    /// </summary>
    internal static unsafe void IewpEditRedraw(CIewpEdit* self)
    {
        Module1.WndDefault((CWnd*)self);
        Module1.InvalidateRect((HWND__*)(*(int*)((byte*)self + 32)), null, 1);
        Module1.UpdateWindow((HWND__*)(*(int*)((byte*)self + 32)));
    }

    /// <summary>
    /// Calls uk on the control, then lets default processing run.
    /// </summary>
    internal static unsafe void IewpEditReset(CIewpEdit* self)
    {
        Module1.uk(self);
        Module1.WndDefault((CWnd*)self);
    }

    /// <summary>
    /// Base focus handling runs first. The state int at offset 276 then becomes 1, and the repaint
    /// request makes the control draw using that state.
    /// </summary>
    internal static unsafe void IewpEditOnSetFocus(CIewpEdit* self, CWnd* pOldWnd)
    {
        Module1.WndOnSetFocus((CWnd*)self, pOldWnd);
        *(int*)((byte*)self + 276) = 1;
        Module1.InvalidateRect((HWND__*)(*(int*)((byte*)self + 32)), null, 1);
        Module1.WndDefault((CWnd*)self);
    }

    /// <summary>
    /// Sets the state at offset 276 to 0 between two default calls, then invalidates so the control
    /// is repainted in that state.
    /// </summary>
    internal static unsafe void IewpEditOnKillFocus(CIewpEdit* self, CWnd* pNewWnd)
    {
        Module1.WndDefault((CWnd*)self);
        *(int*)((byte*)self + 276) = 0;
        Module1.InvalidateRect((HWND__*)(*(int*)((byte*)self + 32)), null, 1);
        Module1.WndDefault((CWnd*)self);
    }

    /// <summary>
    /// Sets the state at offset 276 to 2 on every mouse move, so a later focus change overwrites it
    /// with 1 or 0.
    /// </summary>
    internal static unsafe void IewpEditOnMouseMove(CIewpEdit* self, uint nFlags, CPoint point)
    {
        Module1.WndDefault((CWnd*)self);
        *(int*)((byte*)self + 276) = 2;
        Module1.InvalidateRect((HWND__*)(*(int*)((byte*)self + 32)), null, 1);
        Module1.WndDefault((CWnd*)self);
    }

    /// <summary>
    /// Reads each device context's HDC from offset 4 of its CDC.
    /// </summary>
    internal static unsafe int DcBitBlt(CDC* self, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, uint dwRop)
    {
        HDC__* hdc;
        // A null source DC is passed on as a null HDC, which BitBlt accepts for operations that do
        // not read a source.
        if (pSrcDC == null)
        {
            hdc = null;
        }
        else
        {
            hdc = (HDC__*)(*(int*)((byte*)pSrcDC + 4));
        }
        return Module1.BitBlt((HDC__*)(*(int*)((byte*)self + 4)), x, y, nWidth, nHeight, hdc, xSrc, ySrc, dwRop);
    }

    internal static unsafe void ChartAppDestroy(CChartControlOldApp* self)
    {
        Module1.AppDestroy((CWinApp*)self);
    }

    /// <summary>
    /// Returns 1 whatever the base InitInstance reports, so start-up continues even if the base
    /// call fails.
    /// </summary>
    internal static unsafe int ChartAppInitInstance(CChartControlOldApp* self)
    {
        Module1.AppInitInstance((CWinApp*)self);
        return 1;
    }

    /// <summary>
    /// Zeroes the first int of the wrapper in place and returns the same pointer, as a constructor
    /// would.
    /// </summary>
    internal static unsafe CChartWrapperOld* ChartWrapperCreate(CChartWrapperOld* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Empty placement delete. The catch blocks below call it before rethrowing, so the failure
    /// path releases no memory.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// Worked trace: codes 0 and 80 return quietly; code 12 raises AfxThrowMemoryException; every
    /// other code, including 22 and 34, ends in AfxThrowInvalidArgException.
    /// </summary>
    internal static unsafe void CopyMemoryChecked(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        int error = Module1.memcpy_s(_S1, _S1max, _S2, _N);
        if (error == 0 || error == 80)
        {
            return;
        }
        if (error == 12)
        {
            Module1.AfxThrowMemoryException();
        }
        if (error == 12 || error == 22 || error == 34)
        {
            Module1.AfxThrowInvalidArgException();
        }
        Module1.AfxThrowInvalidArgException();
    }

    /// <summary>
    /// Releases memory through the imported delete.
    /// </summary>
    internal static unsafe void FreeObject(void* p)
    {
        Module1.delete(p);
    }

    /// <summary>
    /// BodeData holds three arrays of 8192 doubles, each 65536 bytes, at offsets 0, 65536 and
    /// 131072. A count int follows at 196608, which is 3 × 65536. All three arrays are zeroed and
    /// the count is set to 0.
    /// </summary>
    internal static unsafe void BodeDataInitialize(BodeData* self)
    {
        double* first = (double*)self;
        if (first != null)
        {
            int i = 0;
            do
            {
                first[i] = 0.0;
                i++;
            }
            while (i < 8192);
        }
        double* second = (double*)((byte*)self + 65536);
        if (second != null)
        {
            int i = 0;
            do
            {
                second[i] = 0.0;
                i++;
            }
            while (i < 8192);
        }
        double* third = (double*)((byte*)self + 131072);
        if (third != null)
        {
            int i = 0;
            do
            {
                third[i] = 0.0;
                i++;
            }
            while (i < 8192);
        }
        *(int*)((byte*)self + 196608) = 0;
    }

    internal static unsafe CRuntimeClass* GetMechanicalBodeChartBaseClass()
    {
        return Module1.GetDialogRuntimeClass();
    }

    /// <summary>
    /// Runs the window destructor directly on the chart object, without freeing its storage.
    /// </summary>
    internal static unsafe void ChartControlDestroy(dd* self)
    {
        Module1.WndDestroy((CWnd*)self);
    }

    /// <summary>
    /// Pairs dialog IDs with fields at fixed offsets: controls at 2720036 (4007), 2720168 (4011),
    /// 2720296 (4016), 2720680 (4017) and 2721064 (4019); ints at 2720152 (4009), 2720156 (4010),
    /// 2720288 (4016) and 2720292 (4017). IDs 4016 and 4017 are bound both as text and as control.
    /// </summary>
    internal static unsafe void MechanicalBodeChartDoDataExchange(CMechanicalBodeChart* self, CDataExchange* pDX)
    {
        Module1.DDX_Control(pDX, 4007, (CWnd*)((byte*)self + 2720036));
        Module1.DDX_Text(pDX, 4009, (int*)((byte*)self + 2720152));
        Module1.DDX_Text(pDX, 4010, (int*)((byte*)self + 2720156));
        Module1.DDX_Control(pDX, 4011, (CWnd*)((byte*)self + 2720168));
        Module1.DDX_Text(pDX, 4016, (int*)((byte*)self + 2720288));
        Module1.DDX_Text(pDX, 4017, (int*)((byte*)self + 2720292));
        Module1.DDX_Control(pDX, 4016, (CWnd*)((byte*)self + 2720296));
        Module1.DDX_Control(pDX, 4017, (CWnd*)((byte*)self + 2720680));
        Module1.DDX_Control(pDX, 4019, (CWnd*)((byte*)self + 2721064));
        // The chart object starts at offset 156 of the dialog, and its window handle is at 156 +
        // 32.
        dd* chart = (dd*)((byte*)self + 156);
        // acg is called with 4000 and the value at offset 4 of pDX only when the chart has no
        // window handle and no control IUnknown. A zero result from acg raises a not-supported
        // exception. With a handle or an IUnknown present, acg is skipped entirely.
        if (*(int*)((byte*)chart + 32) == 0 && Module1.WndGetControlUnknown((CWnd*)chart) == null && Module1.acg(chart, 0u, 4000, *(int*)((byte*)pDX + 4)) == 0)
        {
            Module1.AfxThrowNotSupportedException();
        }
    }

    internal static unsafe AFX_MSGMAP* MechanicalBodeChartGetMessageMap(CMechanicalBodeChart* self)
    {
        return Module1.wr();
    }

    /// <summary>
    /// Stores the interface pointer as a 32-bit int at offset 272. The dialog takes no ownership,
    /// so the caller keeps the interface alive.
    /// </summary>
    internal static unsafe void MechanicalBodeChartSetInterface(CMechanicalBodeChart* self, CInterfaceModbusRtu* pInterface)
    {
        *(int*)((byte*)self + 272) = (int)pInterface;
    }

    /// <summary>
    /// Scales the smaller of half the sample rate and a cap (8000 when the flag at offset 2720164
    /// is 0, otherwise 4000) onto a 4096-step axis. Example: a rate of 20000 gives min(10000, 8000)
    /// = 8000, and 8000 × 4096 / 20000 + 0.5 = 1638.9, which truncates to 1638.
    /// </summary>
    internal static unsafe uint MechanicalBodeChartGetMaxFrequencyIndex(CMechanicalBodeChart* self)
    {
        int limit;
        if (*(int*)((byte*)self + 2720164) == 0)
        {
            limit = 8000;
        }
        else
        {
            limit = 4000;
        }
        // The sample rate at offset 2720160 must be positive for the scaled index to be
        // meaningful.
        double sampleFrequency = (double)(*(int*)((byte*)self + 2720160));
        double half = sampleFrequency * 0.5;
        double val = (double)limit;
        double maximum;
        if (half < val)
        {
            maximum = half;
        }
        else
        {
            maximum = val;
        }
        // Adding 0.5 before the uint cast rounds to the nearest index instead of truncating.
        return (uint)(maximum * 4096.0 / sampleFrequency + 0.5);
    }

    /// <summary>
    /// Maps the band join ± offset onto the same 4096-step axis. Example: join 1000, offset 100 and
    /// rate 20000 give 900 × 4096 / 20000 = 184.32, so 184 for the low bound, and 225 for the high
    /// bound. The product is formed in int before the double conversion, so a frequency above
    /// 524287 overflows it.
    /// </summary>
    internal static unsafe void MechanicalBodeChartGetFrequencyRange(CMechanicalBodeChart* self, int iJoinFrqce, int iOffset, uint* uiLow, uint* uiHigh)
    {
        *uiLow = (uint)((double)((iJoinFrqce - iOffset) * 4096) / (double)(*(int*)((byte*)self + 2720160)) + 0.5);
        *uiHigh = (uint)((double)((iJoinFrqce + iOffset) * 4096) / (double)(*(int*)((byte*)self + 2720160)) + 0.5);
    }

    /// <summary>
    /// Does nothing for a null array or a length of 0 or less; otherwise zeroes exactly len
    /// doubles.
    /// </summary>
    internal static unsafe void MechanicalBodeChartClearArray(CMechanicalBodeChart* self, double* array, int len)
    {
        if (array != null)
        {
            int i = 0;
            if (0 < len)
            {
                do
                {
                    array[i] = 0.0;
                    i++;
                }
                while (i < len);
            }
        }
    }

    /// <summary>
    /// Redraws the Bode plot from scratch: clears the chart, adds every phase point and then every
    /// gain point, turns on mode-specific overlays, and invalidates the plot. All three arrays must
    /// hold at least iLength values.
    /// </summary>
    internal static unsafe void MechanicalBodeChartShowData(CMechanicalBodeChart* self, double* gainFlt, double* phaseFlt, double* freq, int iLength)
    {
        dd* chart = (dd*)((byte*)self + 156);
        Module1.GetChartControl(chart).Clear();
        // The window handle at 2720068 is the control object at 2720036 (bound to 4007) plus 32,
        // so the mode is the value that control returns for this message.
        int mode = Module1.SendMessageA((HWND__*)(*(int*)((byte*)self + 2720068)), 327u, 0u, 0);
        for (int i = 0; i < iLength; i++)
        {
            // Only in mode 1 are points dropped, and only when the phase is below -180 and the
            // frequency below 20. Example: 10 Hz at -200° is skipped, while 30 Hz at -200° is
            // kept. The gain loop uses the same test, so both series keep the same points.
            if (mode != 1 || !(phaseFlt[i] < -180.0) || !(freq[i] < 20.0))
            {
                Module1.GetChartControl(chart).AddPhaseData((float)freq[i], (float)phaseFlt[i]);
            }
        }
        for (int i = 0; i < iLength; i++)
        {
            if (mode != 1 || !(phaseFlt[i] < -180.0) || !(freq[i] < 20.0))
            {
                Module1.GetChartControl(chart).AddGainData((float)freq[i], (float)gainFlt[i]);
            }
        }
        // Modes 0, 1 and 2 each add their own overlays. Any other value adds nothing beyond the
        // plotted points.
        switch (mode)
        {
            case 0:
                Module1.GetChartControl(chart).ShowCloseLoopArea(true);
                Module1.GetChartControl(chart).ShowBandwidth();
                break;
            case 1:
                Module1.GetChartControl(chart).Show6DbLine(true);
                Module1.GetChartControl(chart).ShowAngle30Line(true);
                Module1.GetChartControl(chart).ShowMargin();
                break;
            case 2:
                {
                    Module1.GetChartControl(chart).ShowGainMaxLimitLabel();
                    // A result of 0 means nothing is written. Otherwise the value is capped at
                    // 5000 and stored in the int that DoDataExchange binds to ID 4016.
                    int firstResonateFrequnce = Module1.GetChartControl(chart).GetFirstResonateFrequnce();
                    if (firstResonateFrequnce != 0)
                    {
                        // Example: 7200 is stored as 5000, while 3100 stays 3100.
                        if (firstResonateFrequnce > 5000)
                        {
                            firstResonateFrequnce = 5000;
                        }
                        *(int*)((byte*)self + 2720288) = firstResonateFrequnce;
                        *(int*)((byte*)self + 2720576) = 15724512;
                        // Offset 2720328 is the handle of the control at 2720296 (ID 4016). The
                        // value written just before, at offset 280 inside that control, takes
                        // effect when the control repaints.
                        Module1.InvalidateRect((HWND__*)(*(int*)((byte*)self + 2720328)), null, 0);
                    }
                    // Same handling for the second value, which goes to the int and control bound
                    // to ID 4017.
                    int secondResonateFrequnce = Module1.GetChartControl(chart).GetSecondResonateFrequnce();
                    if (secondResonateFrequnce != 0)
                    {
                        if (secondResonateFrequnce > 5000)
                        {
                            secondResonateFrequnce = 5000;
                        }
                        *(int*)((byte*)self + 2720292) = secondResonateFrequnce;
                        *(int*)((byte*)self + 2720960) = 15724512;
                        Module1.InvalidateRect((HWND__*)(*(int*)((byte*)self + 2720712)), null, 0);
                    }
                    // UpdateData with 0 copies the stored ints into the dialog controls, which
                    // shows the capped frequencies in the edit boxes.
                    Module1.WndUpdateData((CWnd*)self, 0);
                    break;
                }
        }
        // Runs for every mode, so the chart always repaints after new data.
        Module1.GetChartControl(chart).InvalidatePlot();
    }

    /// <summary>
    /// Shows markers when the checkbox with ID 4012 is checked, and hides them otherwise.
    /// </summary>
    internal static unsafe void MechanicalBodeChartOnShowMarker(CMechanicalBodeChart* self)
    {
        byte showMarker;
        if (Module1.WndIsDlgButtonChecked((CWnd*)self, 4012) == 0U)
        {
            showMarker = 0;
        }
        else
        {
            showMarker = 1;
        }
        dd* chart = (dd*)((byte*)self + 156);
        Module1.GetChartControl(chart).ShowMarker(showMarker != 0);
        Module1.GetChartControl(chart).InvalidatePlot();
    }

    /// <summary>
    /// Clears all plotted data and repaints the empty chart.
    /// </summary>
    internal static unsafe void MechanicalBodeChartOnClear(CMechanicalBodeChart* self)
    {
        dd* chart = (dd*)((byte*)self + 156);
        Module1.GetChartControl(chart).Clear();
        Module1.GetChartControl(chart).InvalidatePlot();
    }

    /// <summary>
    /// Packs both message arguments into one value, lParam × 512 + wParam, and sends it to the
    /// handle at 2720200. That handle belongs to the control at 2720168 bound to ID 4011. Example:
    /// lParam 2 and wParam 100 send 1124. Always returns 0.
    /// </summary>
    internal static unsafe int MechanicalBodeChartOnProgress(CMechanicalBodeChart* self, uint wParam, int lParam)
    {
        Module1.SendMessageA((HWND__*)(*(int*)((byte*)self + 2720200)), 1026u, (uint)(lParam * 512) + wParam, 0);
        return 0;
    }

    /// <summary>
    /// Enables or disables control 4007 and dialog items 4009, 4010 and 4008 together.
    /// </summary>
    internal static unsafe void MechanicalBodeChartEnableControls(CMechanicalBodeChart* self, int bEnable)
    {
        Module1.WndEnableWindow((CWnd*)((byte*)self + 2720036), bEnable);
        Module1.WndEnableWindow(Module1.WndGetDlgItem((CWnd*)self, 4009), bEnable);
        Module1.WndEnableWindow(Module1.WndGetDlgItem((CWnd*)self, 4010), bEnable);
        Module1.WndEnableWindow(Module1.WndGetDlgItem((CWnd*)self, 4008), bEnable);
        // Items 4006 and 4013 are only ever switched on here. Passing 0 leaves them in whatever
        // state they already have.
        if (bEnable != 0)
        {
            Module1.WndEnableWindow(Module1.WndGetDlgItem((CWnd*)self, 4006), 1);
            Module1.WndEnableWindow(Module1.WndGetDlgItem((CWnd*)self, 4013), 1);
        }
    }

    /// <summary>
    /// The vector keeps first, last and end-of-storage pointers at offsets 0, 4 and 8. Iterators
    /// are orphaned before the buffer is freed, and all three pointers are zeroed, which leaves an
    /// empty vector that can be reused.
    /// </summary>
    internal static unsafe void FltResultVectorTidy(std.bh* self)
    {
        if (*(int*)self != 0)
        {
            Module1.ContainerOrphanAll((std._Container_base0*)self);
            Module1.delete((void*)(*(int*)self));
        }
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
    }

    /// <summary>
    /// Appends one pointer-sized element and advances the last pointer by 4 bytes.
    /// </summary>
    internal static unsafe void FltResultVectorPushBack(std.bh* self, FltResultItem** _Val)
    {
        uint last = (uint)(*(int*)((byte*)self + 4));
        // This branch handles a value that lies inside the vector's own live range [first, last).
        if ((uint)_Val < last && (uint)(*(int*)self) <= (uint)_Val)
        {
            // The element index is kept instead of the address, and the source is found again from
            // whatever buffer first points to after zl has been called.
            int index = ((int)_Val - *(int*)self) >> 2;
            if ((int)last == *(int*)((byte*)self + 8))
            {
                // zl is called with 1 only when last equals end-of-storage, that is, when every
                // slot is in use.
                Module1.zl(self, 1u);
            }
            FltResultItem** source = (FltResultItem**)(index * 4 + *(int*)self);
            FltResultItem** target = (FltResultItem**)(*(int*)((byte*)self + 4));
            try
            {
                // A null slot pointer skips the copy, but the last pointer still advances.
                if (target != null)
                {
                    *(int*)target = *(int*)source;
                }
            }
            catch
            {
                // The placement delete frees nothing, and the exception is rethrown with last
                // unchanged.
                Module1.delete((void*)target, (void*)target);
                throw;
            }
            *(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 4;
        }
        else
        {
            // A value outside the vector is read directly through _Val after the capacity check.
            if ((int)last == *(int*)((byte*)self + 8))
            {
                Module1.zl(self, 1u);
            }
            void* target = (void*)(*(int*)((byte*)self + 4));
            try
            {
                if (target != null)
                {
                    *(int*)target = *(int*)_Val;
                }
            }
            catch
            {
                Module1.delete(target, target);
                throw;
            }
            *(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 4;
        }
    }

    /// <summary>
    /// Writes the pointer at offset 4 of the tree, its head node, into the result iterator, and
    /// returns the same result.
    /// </summary>
    internal static unsafe std.bo* FltResultSetEnd(std.bi* self, std.bo* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    /// <summary>
    /// Same reset as FltResultVectorTidy, for the history vector.
    /// </summary>
    internal static unsafe void HistoryVectorTidy(std.bj* self)
    {
        if (*(int*)self != 0)
        {
            Module1.ContainerOrphanAll((std._Container_base0*)self);
            Module1.delete((void*)(*(int*)self));
        }
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
    }

    /// <summary>
    /// Same algorithm as FltResultVectorPushBack, with aac in place of zl.
    /// </summary>
    internal static unsafe void HistoryVectorPushBack(std.bj* self, AnalyseDataHistoryItem** _Val)
    {
        uint last = (uint)(*(int*)((byte*)self + 4));
        if ((uint)_Val < last && (uint)(*(int*)self) <= (uint)_Val)
        {
            int index = ((int)_Val - *(int*)self) >> 2;
            if ((int)last == *(int*)((byte*)self + 8))
            {
                Module1.aac(self, 1u);
            }
            AnalyseDataHistoryItem** source = (AnalyseDataHistoryItem**)(index * 4 + *(int*)self);
            AnalyseDataHistoryItem** target = (AnalyseDataHistoryItem**)(*(int*)((byte*)self + 4));
            try
            {
                if (target != null)
                {
                    *(int*)target = *(int*)source;
                }
            }
            catch
            {
                Module1.delete((void*)target, (void*)target);
                throw;
            }
            *(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 4;
        }
        else
        {
            if ((int)last == *(int*)((byte*)self + 8))
            {
                Module1.aac(self, 1u);
            }
            void* target = (void*)(*(int*)((byte*)self + 4));
            try
            {
                if (target != null)
                {
                    *(int*)target = *(int*)_Val;
                }
            }
            catch
            {
                Module1.delete(target, target);
                throw;
            }
            *(int*)((byte*)self + 4) = *(int*)((byte*)self + 4) + 4;
        }
    }

    /// <summary>
    /// Like FltResultSetEnd: the head node at offset 4 serves as the end iterator.
    /// </summary>
    internal static unsafe std.bs* StringSetEnd(std.bk* self, std.bs* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    /// <summary>
    /// Releases the string at the start of the pair.
    /// </summary>
    internal static unsafe void StringPairDestroy(std.bw* self)
    {
        Module1.StringDestroy((ATL.u*)self);
    }

    /// <summary>
    /// Frees a subtree by recursing on right children and looping down left children, so the
    /// recursion depth follows the right spine. Nodes whose byte at offset 21 is nonzero are nil
    /// sentinels and stop the walk. Keys are pointers, so nothing but the node memory is freed.
    /// </summary>
    internal static unsafe void FltResultTreeErase(std.bi* self, std.bq._Node* _Rootnode)
    {
        std.bq._Node* node = _Rootnode;
        if (*(sbyte*)((byte*)_Rootnode + 21) == 0)
        {
            do
            {
                // The right subtree is erased first, and the left link is read before the node is
                // deleted, because the node is gone afterwards.
                Module1.FltResultTreeErase(self, (std.bq._Node*)(*(int*)((byte*)node + 8)));
                node = (std.bq._Node*)(*(int*)node);
                Module1.delete((void*)_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((byte*)node + 21) == 0);
        }
    }

    /// <summary>
    /// The head node at offset 4 of the tree keeps the rightmost node at head + 8 and the root at
    /// head + 4.
    /// </summary>
    internal static unsafe std.bq._Node** FltResultTreeRightmost(std.bi* self)
    {
        return (std.bq._Node**)(*(int*)((byte*)self + 4) + 8);
    }

    internal static unsafe std.bq._Node** FltResultTreeRoot(std.bi* self)
    {
        return (std.bq._Node**)(*(int*)((byte*)self + 4) + 4);
    }

    /// <summary>
    /// Frees only the head node; the other nodes must already be erased.
    /// </summary>
    internal static unsafe void FltResultTreeFreeHead(std.bl* self)
    {
        Module1.delete((void*)(*(int*)((byte*)self + 4)));
    }

    /// <summary>
    /// Node layout: left at 0, parent at 4, right at 8, key at 12, color byte at 20, nil flag byte
    /// at 21.
    /// </summary>
    internal static unsafe sbyte* FltNodeColor(std.bq._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 20);
    }

    internal static unsafe sbyte* FltNodeIsNil(std.bq._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 21);
    }

    internal static unsafe FltResultItem** FltNodeKey(std.bq._Node* _Pnode)
    {
        return (FltResultItem**)((byte*)_Pnode + 12);
    }

    internal static unsafe std.bq._Node** FltNodeLeft(std.bq._Node* _Pnode)
    {
        return (std.bq._Node**)_Pnode;
    }

    internal static unsafe std.bq._Node** FltNodeParent(std.bq._Node* _Pnode)
    {
        return (std.bq._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe std.bq._Node** FltNodeRight(std.bq._Node* _Pnode)
    {
        return (std.bq._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Orders keys by pointer value compared as unsigned, so iteration follows address order rather
    /// than any field of the item.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FltResultLess(std.db* self, FltResultItem** _Left, FltResultItem** _Right)
    {
        return (uint)(*(int*)_Left) < (uint)(*(int*)_Right);
    }

    /// <summary>
    /// The element count is ignored, and the whole block goes back through delete.
    /// </summary>
    internal static unsafe void FltNodeDeallocate(std.bp* self, std.bq._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
    }

    /// <summary>
    /// Same walk as FltResultTreeErase, except each node's string value at offset 12 is destroyed
    /// before its memory is freed.
    /// </summary>
    internal static unsafe void StringTreeErase(std.bk* self, std.bu._Node* _Rootnode)
    {
        std.bu._Node* node = _Rootnode;
        if (*(sbyte*)((byte*)_Rootnode + 21) == 0)
        {
            do
            {
                Module1.StringTreeErase(self, (std.bu._Node*)(*(int*)((byte*)node + 8)));
                node = (std.bu._Node*)(*(int*)node);
                std.bw* value = (std.bw*)((byte*)_Rootnode + 12);
                Module1.StringDestroy((ATL.u*)value);
                Module1.delete((void*)_Rootnode);
                _Rootnode = node;
            }
            while (*(sbyte*)((byte*)node + 21) == 0);
        }
    }

    /// <summary>
    /// Root is stored at head + 4, as in the other tree.
    /// </summary>
    internal static unsafe std.bu._Node** StringTreeRoot(std.bk* self)
    {
        return (std.bu._Node**)(*(int*)((byte*)self + 4) + 4);
    }

    internal static unsafe void StringTreeFreeHead(std.bm* self)
    {
        Module1.delete((void*)(*(int*)((byte*)self + 4)));
    }

    internal static unsafe sbyte* StringNodeColor(std.bu._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 20);
    }

    internal static unsafe sbyte* StringNodeIsNil(std.bu._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 21);
    }

    internal static unsafe ATL.u* StringNodeKey(std.bu._Node* _Pnode)
    {
        return (ATL.u*)((byte*)_Pnode + 12);
    }

    internal static unsafe std.bu._Node** StringNodeLeft(std.bu._Node* _Pnode)
    {
        return (std.bu._Node**)_Pnode;
    }

    internal static unsafe std.bu._Node** StringNodeParent(std.bu._Node* _Pnode)
    {
        return (std.bu._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe std.bu._Node** StringNodeRight(std.bu._Node* _Pnode)
    {
        return (std.bu._Node**)((byte*)_Pnode + 8);
    }

    internal static unsafe std.bw* StringNodeValue(std.bu._Node* _Pnode)
    {
        return (std.bw*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// True when the left string compares below the right string's characters, which gives the key
    /// order for the string tree.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringLess(std.dc* self, ATL.u* _Left, ATL.u* _Right)
    {
        return Module1.StringCompare(_Left, Module1.StringGetChars((ATL.ap*)_Right)) < 0;
    }

    internal static unsafe void StringNodeDeallocate(std.bt* self, std.bu._Node* _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
    }

    /// <summary>
    /// Advances through abh and returns the same iterator so calls can be chained.
    /// </summary>
    internal static unsafe std.az* FltIteratorIncrement(std.az* self)
    {
        Module1.abh((std.bx*)self);
        return self;
    }

    /// <summary>
    /// Two iterators are equal only when they hold the same node pointer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FltIteratorEquals(std.az* self, std.az* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static unsafe std.bq._Node* FltIteratorNode(std.bx* self)
    {
        return (std.bq._Node*)(*(int*)self);
    }

    /// <summary>
    /// Advances through abi and returns the same iterator.
    /// </summary>
    internal static unsafe std.ba* StringIteratorIncrement(std.ba* self)
    {
        Module1.abi((std.bz*)self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringIteratorEquals(std.ba* self, std.ba* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static unsafe std.bu._Node* StringIteratorNode(std.bz* self)
    {
        return (std.bu._Node*)(*(int*)self);
    }

    /// <summary>
    /// Both deallocators ignore the count and free the block with delete.
    /// </summary>
    internal static unsafe void FltResultDeallocate(std.bn* self, FltResultItem** _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
    }

    internal static unsafe void HistoryDeallocate(std.br* self, AnalyseDataHistoryItem** _Ptr, uint __unnamed001)
    {
        Module1.delete((void*)_Ptr);
    }

    /// <summary>
    /// Exchanges two single bytes in place.
    /// </summary>
    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        sbyte value = *_Left;
        *_Left = *_Right;
        *_Right = value;
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    internal static unsafe std.bw* ForwardStringPair(std.bw* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Destroys the string held in the pair; the storage itself is not freed.
    /// </summary>
    internal static unsafe void DestroyStringPair(std.ch* _Alval, std.bw* _Pdest)
    {
        Module1.StringDestroy((ATL.u*)_Pdest);
    }

    internal static unsafe FltResultItem** FltPairKey(std.bv* _Val)
    {
        return (FltResultItem**)_Val;
    }

    internal static unsafe ATL.u* StringPairKey(std.bw* _Val)
    {
        return (ATL.u*)_Val;
    }

    /// <summary>
    /// Copies (_Last - _First) / 4 pointers to _Ptr and returns one past the last copied slot.
    /// Example: three entries move 12 bytes, and the result is _Ptr + 3. memmove makes an
    /// overlapping destination safe.
    /// </summary>
    internal static unsafe FltResultItem** FltResultMove(std.bh* self, FltResultItem** _First, FltResultItem** _Last, FltResultItem** _Ptr)
    {
        uint size = (uint)((((byte*)_Last - (byte*)_First) >> 2) * 4);
        return (FltResultItem**)((byte*)Module1.memmove((void*)_Ptr, (void*)_First, size) + size);
    }

    /// <summary>
    /// Same move for history pointers.
    /// </summary>
    internal static unsafe AnalyseDataHistoryItem** HistoryMove(std.bj* self, AnalyseDataHistoryItem** _First, AnalyseDataHistoryItem** _Last, AnalyseDataHistoryItem** _Ptr)
    {
        uint size = (uint)((((byte*)_Last - (byte*)_First) >> 2) * 4);
        return (AnalyseDataHistoryItem**)((byte*)Module1.memmove((void*)_Ptr, (void*)_First, size) + size);
    }

    /// <summary>
    /// Steps back through acc and returns the same iterator.
    /// </summary>
    internal static unsafe std.az* FltIteratorDecrement(std.az* self)
    {
        Module1.acc((std.bx*)self);
        return self;
    }

    /// <summary>
    /// Steps back through acd and returns the same iterator.
    /// </summary>
    internal static unsafe std.ba* StringIteratorDecrement(std.ba* self)
    {
        Module1.acd((std.bz*)self);
        return self;
    }

    /// <summary>
    /// Finds the managed chart control behind a native site. A null site pointer at offset 108
    /// gives null. Otherwise the site's events helper must hold a control, and that control must be
    /// a UserControl1 or the cast throws.
    /// </summary>
    internal static unsafe UserControl1 GetChartControl(dd* self)
    {
        CWinFormsControlSite* site = (CWinFormsControlSite*)(*(int*)((byte*)self + 108));
        UserControl1 result = null;
        if (site != null)
        {
            // The int at offset 240 of the site holds a GCHandle to the events helper.
            dh* handle = (dh*)((byte*)site + 240);
            Control control = Module1.EventsHelperDeref(handle).m_pControl;
            // A missing helper or control raises AfxThrowInvalidArgException instead of returning
            // null.
            if (Module1.EventsHelperValue(handle) == null || control == null)
            {
                Module1.AfxThrowInvalidArgException();
            }
            result = (UserControl1)control;
        }
        return result;
    }

    /// <summary>
    /// Copies an 8-byte key and value pair into caller storage. A null destination is skipped, and
    /// the empty placement delete runs before a rethrow.
    /// </summary>
    internal static unsafe void FltPairConstruct(std.cg* _Alval, std.bv* _Pdest, std.bv* _Src)
    {
        std.bv* target = _Pdest;
        try
        {
            if (_Pdest != null)
            {
                *(int*)_Pdest = *(int*)_Src;
                *(int*)((byte*)_Pdest + 4) = *(int*)((byte*)_Src + 4);
            }
        }
        catch
        {
            Module1.delete((void*)target, (void*)_Pdest);
            throw;
        }
    }

    /// <summary>
    /// Frees the GCHandle stored at offset 4 and zeroes the slot, so the object no longer points at
    /// a released handle.
    /// </summary>
    internal static unsafe void ControlCreationInfoExFreeHandle(CControlCreationInfoEx* self)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)((byte*)self + 4));
        handle.Free();
        *(int*)((byte*)self + 4) = 0;
    }

    /// <summary>
    /// Turns the int at offset 0 into a GCHandle and returns its target. A zero value makes the
    /// GCHandle conversion throw, and a target of another type makes the cast throw.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper EventsHelperDeref(dh* self)
    {
        IntPtr value = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)value;
        return (CWinFormsEventsHelper)handle.Target;
    }

    /// <summary>
    /// Reads the helper the same way as EventsHelperDeref.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper EventsHelperValue(dh* self)
    {
        IntPtr value = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)value;
        return (CWinFormsEventsHelper)handle.Target;
    }

    /// <summary>
    /// Packs nUpper into the high 16 bits and nLower into the low 16 bits of the last argument. The
    /// ushort casts stop negative values from spreading sign bits across the whole int. Example: 0
    /// and 100 give 0x00640000.
    /// </summary>
    internal static unsafe void ProgressSetRange(CProgressCtrl* self, short nLower, short nUpper)
    {
        Module1.SendMessageA((HWND__*)(*(int*)((byte*)self + 32)), 1025u, 0u, (ushort)nUpper << 16 | (ushort)nLower);
    }

    /// <summary>
    /// Queues aec through _atexit_m, so it runs with the module's other exit callbacks.
    /// </summary>
    internal static unsafe void RegisterCleanup()
    {
        Module1._atexit_m((delegate*<void>)(&aec));
    }

    /// <summary>
    /// Stores the timeout at offset 12 of the thread object; the quit flag is at 20 and the data
    /// pointer at 24.
    /// </summary>
    internal static unsafe void ThreadSetTimeout(CThread* self, uint dwTimeOut)
    {
        *(int*)((byte*)self + 12) = (int)dwTimeOut;
    }

    internal static unsafe int ThreadGetQuit(CThread* self)
    {
        return *(int*)((byte*)self + 20);
    }

    internal static unsafe void ThreadSetQuit(CThread* self, int bQuit)
    {
        *(int*)((byte*)self + 20) = bQuit;
    }

    /// <summary>
    /// The pointer is truncated to a 32-bit int, which matches the 4-byte pointers assumed
    /// throughout.
    /// </summary>
    internal static unsafe void ThreadSetData(CThread* self, void* lpData)
    {
        *(int*)((byte*)self + 24) = (int)lpData;
    }

    internal static unsafe void* ThreadGetData(CThread* self)
    {
        return (void*)(*(int*)((byte*)self + 24));
    }

    /// <summary>
    /// Records whether the module is a DLL at offset 0 and the instance handle at offset 4.
    /// InternalDllMain is called with reason 1 only when the first value is nonzero.
    /// </summary>
    internal static unsafe PostDllMain* PostDllMainCreate(PostDllMain* self)
    {
        *(int*)self = 0;
        *(int*)self = Module1.AfxIsModuleDll();
        HINSTANCE__* instance = Module1.AfxGetInstanceHandleHelper();
        *(int*)((byte*)self + 4) = (int)instance;
        if (*(int*)self != 0)
        {
            Module1.InternalDllMain(instance, 1u, null);
        }
        return self;
    }

    /// <summary>
    /// Calls InternalDllMain with reason 0 under the same condition as the constructor, so attach
    /// and detach stay paired.
    /// </summary>
    internal static unsafe void PostDllMainDestroy(PostDllMain* self)
    {
        if (*(int*)self != 0)
        {
            Module1.InternalDllMain((HINSTANCE__*)(*(int*)((byte*)self + 4)), 0u, null);
        }
    }

    /// <summary>
    /// Calls RawDllMain with a null instance and reason 1; the object itself is left untouched.
    /// </summary>
    internal static unsafe PostRawDllMain* PostRawDllMainCreate(PostRawDllMain* self)
    {
        Module1.RawDllMain(null, 1u, null);
        return self;
    }

    /// <summary>
    /// Attaches with reason 1 and queues RawDllMainDetach through _atexit_m, so reason 0 follows at
    /// exit.
    /// </summary>
    internal static unsafe void RawDllMainAttach()
    {
        Module1.RawDllMain(null, 1u, null);
        Module1._atexit_m((delegate*<void>)(&RawDllMainDetach));
    }

    internal static unsafe void RawDllMainDetach()
    {
        Module1.RawDllMain(null, 0u, null);
    }

    /// <summary>
    /// Trace: a dllmain reason of uint.MaxValue gives true; otherwise any vcclrit reason other than
    /// uint.MaxValue gives true; otherwise the result is true only when the dllmain reason is
    /// neither 1 nor 0, the two values that PostDllMainCreate and PostDllMainDestroy pass.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CanInitialize()
    {
        if (Module1.__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (Module1.__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return Module1.__native_dllmain_reason != 1U && Module1.__native_dllmain_reason != 0U;
    }

    /// <summary>
    /// Never returns. The primary exception and the later one both travel inside the thrown
    /// exception.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Both overloads always throw ModuleLoadException with the given message.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to the module's shared uninitializer list; InitializeUninitializer passes
    /// OnDomainUnload here.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Follows the 16-byte GUID layout: a uint, two ushorts, then eight single bytes at offsets 8
    /// to 15.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Guid ToGuid(_GUID* guid)
    {
        return new Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *((byte*)guid + 8), *((byte*)guid + 9), *((byte*)guid + 10), *((byte*)guid + 11), *((byte*)guid + 12), *((byte*)guid + 13), *((byte*)guid + 14), *((byte*)guid + 15));
    }

    /// <summary>
    /// Returns 0 whatever cookie is passed; its only work is a GC.KeepAlive call on a constant.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when afc() holds and tc is false, or when afd() holds, te is false and native start-up
    /// is still uninitialized. NativeExitCallback clears tc and te, so after it runs the same check
    /// can report true again.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsNativeInitialization()
    {
        return (Module1.afc() && !Module1.tc) || (Module1.afd() && !Module1.te && Module1.__native_startup_state == __enative_startup_state.__uninitialized);
    }

    /// <summary>
    /// Returns td as it stands.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDefaultDomainInitialized()
    {
        return Module1.td;
    }

    internal static void ResetProcessExitRegistered()
    {
        Module1.processExitRegistered = 0;
    }

    internal static void ResetExitCallbackEntered()
    {
        Module1.exitCallbackEntered = 0;
    }

    internal static void ResetDomainInitialized()
    {
        Module1.domainInitialized = false;
    }

    internal static void ResetVtablesInitState()
    {
        Module1.vtablesInitState = b.Progress.State.Uninitialized;
    }

    internal static void ResetNativeInitState()
    {
        Module1.nativeInitState = b.Progress.State.Uninitialized;
    }

    internal static void ResetPerProcessInitState()
    {
        Module1.perProcessInitState = b.Progress.State.Uninitialized;
    }

    internal static void ResetPerAppDomainInitState()
    {
        Module1.perAppDomainInitState = b.Progress.State.Uninitialized;
    }

    /// <summary>
    /// The message is set before afg runs, so a failure inside afg is reported with this text.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void InitializeDefaultDomain(b.LanguageSupport* self)
    {
        Module1.HandleSetMessage((ey*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.afg();
    }

    /// <summary>
    /// Sets the failure text first, then registers OnDomainUnload as the unload handler.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(b.LanguageSupport* self)
    {
        Module1.HandleSetMessage((ey*)self, "The C++ module failed to load during registration for the unload events.\n");
        Module1.RegisterModuleUninitializer(new EventHandler(Module1.OnDomainUnload));
    }

    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        Module1._app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback, clears tc, and runs _cexit only when ti is set; in that case it also
    /// resets the start-up state and ti. te is cleared in every case, and the result is always 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int NativeExitCallback(void* cookie)
    {
        Module1._exit_callback();
        Module1.tc = false;
        if (Module1.ti)
        {
            Module1._cexit();
            Module1.__native_startup_state = __enative_startup_state.__uninitialized;
            Module1.ti = false;
        }
        Module1.te = false;
        return 0;
    }

    /// <summary>
    /// Runs the exit path once, after registration has been recorded. The constrained-execution
    /// attributes make the runtime prepare the method ahead of time, so it can run during unload.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    [SecurityCritical]
    internal static void OnDomainUnload(object source, EventArgs arguments)
    {
        // Interlocked.Exchange returns the old value, so among concurrent callers only the one
        // that finds 0 goes on.
        if (Module1.processExitRegistered != 0 && Interlocked.Exchange(ref Module1.exitCallbackEntered, 1) == 0)
        {
            // Decrements tf atomically; afx is called only by the caller that brings it to 0,
            // after the app exit callbacks.
            bool lastDomain = Interlocked.Decrement(ref Module1.tf) == 0;
            Module1.RunAppExitCallback();
            if (lastDomain)
            {
                Module1.afx();
            }
        }
    }

    /// <summary>
    /// Undoes the increment made by LanguageSupportInitialize and runs the exit callbacks. An
    /// exception raised here is wrapped together with the original load failure, so both are
    /// reported.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void Cleanup(b.LanguageSupport* self, Exception innerException)
    {
        try
        {
            bool lastDomain = Interlocked.Decrement(ref Module1.tf) == 0;
            Module1.RunAppExitCallback();
            if (lastDomain)
            {
                Module1.afx();
            }
        }
        catch (Exception ex)
        {
            Module1.ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            Module1.ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Creates the GCHandle that holds the current failure message.
    /// </summary>
    [SecurityCritical]
    internal static unsafe b.LanguageSupport* LanguageSupportCreate(b.LanguageSupport* self)
    {
        Module1.HandleCreate((ey*)self);
        return self;
    }

    [SecurityCritical]
    internal static unsafe void LanguageSupportDestroy(b.LanguageSupport* self)
    {
        Module1.HandleDestroy((ey*)self);
    }

    /// <summary>
    /// Loads the module and reports a failure with the message of the stage that failed. Each stage
    /// sets its own text through HandleSetMessage before it runs, so the catch blocks report that
    /// text.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void LanguageSupportInitialize(b.LanguageSupport* self)
    {
        bool flag = false;
        // Code in a finally block of a constrained region is not interrupted by a thread abort.
        // This keeps the increment and the flag from getting out of step.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            Module1.HandleSetMessage((ey*)self, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref Module1.tf);
                flag = true;
            }
            // afu runs only after tf has been incremented, so any failure from it must be undone.
            Module1.afu(self);
        }
        catch (Exception ex)
        {
            // The flag is set only after the increment, so Cleanup runs only when there is an
            // increment to undo. A failure while setting the first message skips it.
            if (flag)
            {
                Module1.Cleanup(self, ex);
            }
            // Always throws, whether or not Cleanup ran.
            Module1.ThrowModuleLoadException(Module1.HandleGetMessage((ey*)self), ex);
        }
        catch
        {
            if (flag)
            {
                Module1.Cleanup(self, null);
            }
            Module1.ThrowModuleLoadException(Module1.HandleGetMessage((ey*)self), (Exception)null);
        }
    }

    /// <summary>
    /// GCHandle.Alloc(null) makes a normal handle with no target. Its raw value is stored as an int
    /// at offset 0.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ey* HandleCreate(ey* self)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. The object must not be used for messages afterwards.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void HandleDestroy(ey* self)
    {
        IntPtr value = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)value;
        handle.Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Replaces the handle's target with the message and returns the same object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ey* HandleSetMessage(ey* self, string message)
    {
        IntPtr value = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)value;
        handle.Target = message;
        return self;
    }

    /// <summary>
    /// Returns the last message stored through HandleSetMessage, or null if none was set.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string HandleGetMessage(ey* self)
    {
        IntPtr value = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)value;
        return (string)handle.Target;
    }

    /// <summary>
    /// Rebuilds the GCHandle from lockHandle and returns it boxed, or null when no handle is
    /// stored.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetLockHandle()
    {
        if (Module1.lockHandle != null)
        {
            IntPtr value = new IntPtr(Module1.lockHandle);
            return (ValueType)GCHandle.FromIntPtr(value);
        }
        return null;
    }

    /// <summary>
    /// Clears lockHandle before agk is given the new object.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void SetLockObject(object value)
    {
        Module1.lockHandle = null;
        Module1.agk(value);
    }

    /// <summary>
    /// Whether a lock exists depends only on agl() returning non-null.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockCreated()
    {
        return Module1.agl() != null;
    }

    /// <summary>
    /// The first call creates a lock object and starts counting from 0, so it ends at 1; each later
    /// call adds 1. Example: two calls leave the count at 2.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void AddLockRef()
    {
        if (!Module1.IsLockCreated())
        {
            Module1.SetLockObject(new object());
            Module1.lockRefCount = 0;
        }
        Module1.lockRefCount++;
    }

    /// <summary>
    /// Each call should match an earlier AddLockRef. When the count returns to 0, agm is called.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseLockRef()
    {
        Module1.lockRefCount--;
        if (Module1.lockRefCount == 0)
        {
            Module1.agm();
        }
    }

    /// <summary>
    /// Blocks until the monitor on agl()'s object is acquired. A lock must exist first, which
    /// TryEnterLock checks.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        Monitor.Enter(Module1.agl());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitLock()
    {
        Monitor.Exit(Module1.agl());
    }

    /// <summary>
    /// Returns false and takes no lock when no lock object exists, so TryExitLock should follow
    /// only a true result.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool result = false;
        if (Module1.IsLockCreated())
        {
            Module1.EnterLock();
            result = true;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (Module1.IsLockCreated())
        {
            Module1.ExitLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Adds a reference, creating the lock if needed, then reports whether a lock now exists.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AddRefAndCheckLock()
    {
        Module1.AddLockRef();
        return Module1.IsLockCreated();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseLock()
    {
        Module1.ReleaseLockRef();
    }

    /// <summary>
    /// Appends func to the exit list whose encoded begin and end pointers and entry capacity are
    /// passed in. Returns 0 on success and -1 for a null func, a missing lock or a failed
    /// allocation.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        bool flag = true;
        delegate*<void> registered = null;
        // A null callback is refused before any lock is taken.
        if (func == null)
        {
            return -1;
        }
        // flag is true, so the whole registration runs only when a lock exists and has been
        // entered.
        if (Module1.TryEnterLock() == flag)
        {
            try
            {
                try
                {
                    // Both ends are stored encoded, so they are decoded before the used byte count
                    // is computed.
                    delegate*<void>* begin = (delegate*<void>*)Module1.DecodePointer(*__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)Module1.DecodePointer(*__ponexitend_e);
                    int used = (int)((byte*)end - (byte*)begin);
                    // The list grows when the used entries reach capacity. Example: with capacity
                    // 32, 32 used entries give 31 < 32, so it grows; 31 used entries give 31 < 31,
                    // false, so one slot is still free.
                    if (*__pexit_list_size - 1u < (uint)used >> 2)
                    {
                        try
                        {
                            // The byte size at most doubles, with growth capped at 2048 bytes.
                            // Example: capacity 32 goes from 128 to 256 bytes, and capacity 1024
                            // goes from 4096 to 6144 bytes.
                            uint bytes = *__pexit_list_size * 4;
                            uint growth;
                            if (bytes < 2048U)
                            {
                                growth = bytes;
                            }
                            else
                            {
                                growth = 2048U;
                            }
                            // ReAllocHGlobal can move the block, so end is rebuilt from the saved
                            // byte offset instead of the old address.
                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)(bytes + growth)));
                            end = (delegate*<void>*)((byte*)block.ToPointer() + used);
                            begin = (delegate*<void>*)block.ToPointer();
                            // Entry capacity grows by the same step, min(count, 512). Example: 32
                            // becomes 64, and 1024 becomes 1536.
                            uint count = *__pexit_list_size;
                            uint increment;
                            if (512U < count)
                            {
                                increment = 512U;
                            }
                            else
                            {
                                increment = count;
                            }
                            *__pexit_list_size = count + increment;
                        }
                        catch (OutOfMemoryException)
                        {
                            // If the larger block cannot be had, a second attempt asks for only
                            // two more entries. Example: capacity 1024 asks for 4104 bytes and
                            // becomes 1026.
                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)(*__pexit_list_size * 4 + 8)));
                            end = (delegate*<void>*)((byte*)block.ToPointer() + ((byte*)end - (byte*)begin));
                            begin = (delegate*<void>*)block.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 2;
                        }
                    }
                    *end = func;
                    // The new entry is written at the old end, and end moves past it before both
                    // pointers are encoded and stored again.
                    end++;
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void>*)Module1.EncodePointer((void*)begin);
                    *__ponexitend_e = (delegate*<void>*)Module1.EncodePointer((void*)end);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                // The lock is released on every path after it was entered, including when an
                // OutOfMemoryException is swallowed.
                Module1.TryExitLock();
            }
            // registered is set only after the entry has been written, so a swallowed allocation
            // failure falls through to -1.
            if (registered != null)
            {
                return 0;
            }
        }
        return -1;
    }

    /// <summary>
    /// Allocates room for 32 pointer entries (128 bytes), stores the encoded block in tn and to,
    /// and sets tm to 32. Returns 1 only when the lock check succeeds; _initatexit_app_domain
    /// returns 1 in both cases.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        bool flag = true;
        int result = 0;
        if (Module1.AddRefAndCheckLock() == flag)
        {
            // AllocHGlobal throws OutOfMemoryException rather than returning null, so the encoded
            // pointer is never null on success.
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            Module1.tn = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
            Module1.to = Module1.tn;
            Module1.tm = 32U;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Starts the app-domain list with 32 entries and begin equal to end, which is the empty state
    /// that _atexit_helper expects.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain()
    {
        bool flag = true;
        if (Module1.AddRefAndCheckLock() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1.EncodePointer(intPtr.ToPointer());
            Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
            Module1.__exit_list_size_app_domain = 32U;
        }
        return 1;
    }

    /// <summary>
    /// Uses the module that holds b.ThisModule, so method tokens resolve against this module.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer value as a metadata token, resolves it to a method in this module, and
    /// returns that method's native entry point.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe delegate*<void*> ResolveMethod(delegate*<void*> methodToken)
    {
        return (delegate*<void*>)Module1.GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
    }
}
