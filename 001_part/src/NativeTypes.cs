using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// The native types that Module1 names, as the C++/CLI compiler emits them into this assembly:
// opaque placeholders, with a size only where a block must hold the offsets the code reads.
internal struct AFX_MAINTAIN_STATE2 { }
internal struct AFX_MODULE_STATE { }
internal struct AFX_MSGMAP { }
internal struct AnalyseDataHistoryItem { }

/// <summary>Three 8192-element double arrays and an int count at 196608.</summary>
[StructLayout(LayoutKind.Sequential, Size = 196612)]
internal struct BodeData { }

internal struct CArchive { }
internal struct CBCGPBrush { }
internal struct CBCGPCheckListBox { }
internal struct CBCGPListBox { }
internal struct CBCGPPointsArray { }
internal struct CChartControlOldApp { }
internal struct CChartWrapperOld { }
internal struct CComboBox { }
internal struct CControlCreationInfo { }
internal struct CControlCreationInfoEx { }

/// <summary>m_bSaveAndValidate at 0 and the dialog's address at 4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CDataExchange { }

internal struct CDC { }
internal struct CDialog { }
internal struct CEdit { }
internal struct CFile { }
internal struct CFileDialog { }
internal struct CFileFind { }
internal struct CGdiObject { }

/// <summary>An edit (window handle at 32): hover or focus state at 276, colour at 280, style flag at 380.</summary>
[StructLayout(LayoutKind.Sequential, Size = 384)]
internal struct CIewpEdit { }

internal struct CInterfaceModbusRtu { }

internal struct CMechanicalBodeChart
{
    /// <summary>
    /// The dialog's size, for the host that allocates it: the hosted chart at 156 and the controls
    /// up to the one bound to 4019 at 2721064. Mono refuses a value type of over 1 MB, so it is
    /// not the struct's layout size.
    /// </summary>
    internal const uint ObjectSize = 2721152;
}

internal struct COccManager { }
internal struct COleControlContainer { }
internal struct COleControlSiteOrWnd { }
internal struct CPaintDC { }
internal struct CPlex { }
internal struct CPoint { }
internal struct CProgressCtrl { }
internal struct CPtrList { }
internal struct CRuntimeClass { }
internal struct CThread { }
internal struct CToolTipCtrl { }
internal struct CWinApp { }

/// <summary>The managed control's site: the GCHandle of its CWinFormsEventsHelper at 240.</summary>
[StructLayout(LayoutKind.Sequential, Size = 244)]
internal struct CWinFormsControlSite { }

internal struct CWnd { }
internal struct FltResultItem { }
internal struct HBITMAP__ { }
internal struct HBRUSH__ { }
internal struct HDC__ { }
internal struct HFONT__ { }
internal struct HINSTANCE__ { }
internal struct HPEN__ { }
internal struct HWND__ { }
internal struct PostDllMain { }
internal struct PostRawDllMain { }
internal struct _iobuf { }
internal struct _RTL_CRITICAL_SECTION { }
internal struct _s__ThrowInfo { }
internal struct _SYSTEMTIME { }
internal struct __POSITION { }

/// <summary>CREATESTRUCTA: the style at 32 and the extended style at 44.</summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct tagCREATESTRUCTA { }

internal struct tagMSG { }
internal struct tagOFNA { }
internal struct tagPOINT { }
internal struct tagRECT { }
internal struct tagSIZE { }

/// <summary>CWinFormsControl&lt;UserControl1&gt;: window handle at 32, site address at 108.</summary>
[StructLayout(LayoutKind.Sequential, Size = 112)]
internal struct dd { }

/// <summary>A GCHandle of a CWinFormsEventsHelper.</summary>
internal struct dh { }

/// <summary>One 4-byte GCHandle slot.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ey { }

internal struct cu { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID { }

internal struct _EXCEPTION_POINTERS { }
internal struct IUnknown { }

internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}

namespace ATL
{
    /// <summary>A CString: the 32-bit address of its characters.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct u { }

    internal struct ap { }
}

namespace std
{
    internal struct _Container_base0 { }
    internal struct exception { }

    /// <summary>A tree iterator: the node's address.</summary>
    internal struct az { }
    internal struct ba { }
    internal struct bx { }
    internal struct bz { }

    /// <summary>A vector of 4-byte slots: begin at 0, last at 4, end at 8.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct bh { }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct bj { }

    internal struct bi { }
    internal struct bk { }
    internal struct bl { }
    internal struct bm { }
    internal struct bn { }
    internal struct bo { }
    internal struct bp { }
    internal struct br { }
    internal struct bs { }
    internal struct bt { }
    internal struct bv { }
    internal struct bw { }
    internal struct cg { }
    internal struct ch { }
    internal struct db { }
    internal struct dc { }

    internal struct bq
    {
        /// <summary>Left at 0, parent at 4, right at 8, key at 12, colour at 20, nil flag at 21.</summary>
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        internal struct _Node { }
    }

    internal struct bu
    {
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        internal struct _Node { }
    }
}

namespace Microsoft.VisualC.MFC
{
    /// <summary>MFC's holder of a hosted WinForms control.</summary>
    internal class CWinFormsEventsHelper
    {
        internal Control m_pControl;
    }
}

namespace b
{
    internal class Progress
    {
        internal enum State
        {
            Uninitialized,
            Started,
            Completed
        }
    }

    internal class ModuleLoadException : Exception
    {
        internal ModuleLoadException(string message) : base(message)
        {
        }

        internal ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }

        internal Exception NestedException { get; }
    }

    /// <summary>Runs the handlers added to it, newest first, when the domain unloads or the process exits.</summary>
    internal class ModuleUninitializer : Stack
    {
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private ModuleUninitializer()
        {
            AppDomain.CurrentDomain.DomainUnload += Uninitialize;
            AppDomain.CurrentDomain.ProcessExit += Uninitialize;
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (this)
            {
                Push(handler);
            }
        }

        private void Uninitialize(object source, EventArgs arguments)
        {
            lock (this)
            {
                while (Count > 0)
                {
                    ((EventHandler)Pop())(source, arguments);
                }
            }
        }
    }

    internal class ThisModule
    {
    }

    /// <summary>The module's start: one 4-byte slot for the GCHandle of the stage message, as ey.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct LanguageSupport { }
}
