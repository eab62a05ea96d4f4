/*
 * Drives a mechanical Bode dialog and its helper routines through Module1 on raw unmanaged memory,
 * reading and writing fields at fixed byte offsets. Dialog allocates the object and runs data
 * exchange, which binds the control windows and creates the embedded chart. It then sends a mode
 * index to the combo window. ShowData pins the sample arrays, passes them in and returns the
 * chart's PlotModel, so the asserts can reuse the helpers of BodeChartTests. Pointers are cast to
 * int throughout, so the tests rely on a 32-bit process. Further tests cover frequency-index
 * arithmetic, an edit control's styles and states, checked copies, vector growth, tree iterators,
 * and the module's start and exit lists.
 */
using System;
using System.Linq;
using OSCChartUsercontrolOld;
using OxyPlot;
using OxyPlot.Annotations;
using OxyPlot.Series;
using Xunit;
using static ChartControls.Tests.BodeChartTests;

namespace ChartControls.Tests
{
    public unsafe class MechanicalBodeChartTests
    {
        /// <summary>
        /// Byte offsets into the dialog object: two control window handles, the sample frequency,
        /// and the two resonance frequencies written in resonance mode.
        /// </summary>
        private const int Combo = 2720068, Progress = 2720200, SampleFrequency = 2720160, FirstResonance = 2720288, SecondResonance = 2720292;

        // The dialog as MFC makes it: a zeroed object, then DoDataExchange as OnInitDialog runs it.
        private static CMechanicalBodeChart* Dialog(int mode = -1)
        {
            var dialog = (CMechanicalBodeChart*)Module1.@new(CMechanicalBodeChart.ObjectSize);
            // Exchange runs before the mode is sent, because the zeroed object holds no combo
            // handle until exchange has bound it.
            Exchange(dialog);
            // Tests pass 0 for the closed-loop mode, 1 for margins and 2 for resonance. The
            // default of -1 is used where the mode does not matter.
            Module1.SendMessageA(Window(dialog, Combo), 334, (uint)mode, 0);
            return dialog;
        }

        private static void Exchange(CMechanicalBodeChart* dialog)
        {
            // In MFC's exchange object the first word is the save-and-validate flag, 0 here so
            // data moves into the controls, and the second is the dialog window pointer.
            int* exchange = stackalloc int[2];
            exchange[0] = 0;
            exchange[1] = (int)dialog;
            Module1.MechanicalBodeChartDoDataExchange(dialog, (CDataExchange*)exchange);
        }

        private static ref int Field(void* self, int offset)
        {
            // There is no bounds check. The offset counts bytes from self, and the returned ref
            // lets a caller assign as well as read.
            return ref *(int*)((byte*)self + offset);
        }

        private static HWND__* Window(void* self, int offset)
        {
            return (HWND__*)Field(self, offset);
        }

        private static UserControl1 Chart(CMechanicalBodeChart* dialog)
        {
            // The chart's holder sits 156 bytes into the dialog.
            return Module1.GetChartControl((dd*)((byte*)dialog + 156));
        }

        private static PlotModel ShowData(CMechanicalBodeChart* dialog, double[] gain, double[] phase, double[] freq)
        {
            // fixed pins the arrays for the native call. freq.Length is passed as the count, so
            // gain and phase need at least that many entries.
            fixed (double* g = gain, p = phase, f = freq)
            {
                Module1.MechanicalBodeChartShowData(dialog, g, p, f, freq.Length);
            }
            return Model(Chart(dialog));
        }

        private static int Slot(int value)
        {
            // Four fresh bytes hold the value and their address is returned as an int, so
            // push_back receives a pointer to the element it copies.
            int* slot = (int*)Module1.@new(4);
            *slot = value;
            return (int)slot;
        }

        [Fact]
        public void DoDataExchangeBindsControlsAndCreatesTheChartOnce()
        {
            var dialog = Dialog();
            UserControl1 chart = Chart(dialog);
            Assert.NotNull(chart);
            // The combo and progress handles must be bound, nonzero and distinct. A second
            // exchange must reuse the chart instead of creating another.
            Assert.NotEqual(0, Field(dialog, Combo));
            Assert.NotEqual(Field(dialog, Combo), Field(dialog, Progress));

            Exchange(dialog);
            Assert.Same(chart, Chart(dialog));
        }

        [Fact]
        public void ClosedLoopModeShowsBandsAndBandwidth()
        {
            // Same samples as the closed-loop Bode test, now with explicit frequencies, giving the
            // same three bands and the 30 Hz and 40 Hz labels.
            var model = ShowData(Dialog(0), new double[] { 2, 0, -2, -4 }, new double[] { -10, -45, -80, -100 }, new double[] { 10, 20, 30, 40 });
            Assert.Equal(3, model.Annotations.OfType<RectangleAnnotation>().Count());
            Assert.Equal(new[] { "BW:30Hz", "BW:40Hz" }, Texts(model));
        }

        [Fact]
        public void MarginModeLeavesOutLowFrequencyPointsBelowMinus180()
        {
            // The 10 Hz point (-190°) is left out of both curves, but 30 Hz at -200° stays. Among
            // the kept points, gain first goes below 0 dB at 30 Hz (-2) where phase is -200°. So
            // the phase margin is 180 - 200 = -20°, and the same point gives the -2 dB gain
            // margin.
            var model = ShowData(Dialog(1), new double[] { 20, 10, -2, -15 }, new double[] { -190, -100, -200, -120 }, new double[] { 10, 15, 30, 100 });
            Assert.Equal(new double[] { 15, 30, 100 }, ((LineSeries)model.Series[0]).Points.Select(p => p.X));
            Assert.Equal(new double[] { 10, -2, -15 }, ((LineSeries)model.Series[1]).Points.Select(p => p.Y));
            Assert.Equal(5, model.Annotations.OfType<RectangleAnnotation>().Count());
            Assert.Equal(new[] { "Crossover frequency: 30Hz", "Phase margin: -20°", "Gain margin: -2dB" }, Texts(model));
        }

        [Fact]
        public void ResonanceModeWritesCappedFrequenciesWithTheirHighlight()
        {
            var dialog = Dialog(2);
            // With frequencies of 1000 to 15000 Hz the peaks fall on index 10 (11000 Hz) and index
            // 2 (3000 Hz). The first is stored as 5000 and the second as it is. Two more fields
            // receive one shared value, the highlight that the test name refers to.
            var freq = Enumerable.Range(1, 15).Select(i => 1000.0 * i).ToArray();
            var model = ShowData(dialog, ResonantGain, new double[15], freq);
            Assert.Equal(3, Texts(model).Count);
            Assert.Equal(5000, Field(dialog, FirstResonance));
            Assert.Equal(3000, Field(dialog, SecondResonance));
            Assert.Equal(15724512, Field(dialog, 2720576));
            Assert.Equal(15724512, Field(dialog, 2720960));
        }

        [Fact]
        public void MarkerClearProgressAndEnabling()
        {
            var dialog = Dialog(0);
            var model = ShowData(dialog, new double[] { 1, 0 }, new double[] { -10, -20 }, new double[] { 10, 20 });
            // The checkbox's window handle is read 32 bytes into its CWnd. After this message,
            // OnShowMarker turns circles on.
            CWnd* checkbox = Module1.WndGetDlgItem((CWnd*)dialog, 4012);
            Module1.SendMessageA(Window(checkbox, 32), 241, 1, 0);
            Module1.MechanicalBodeChartOnShowMarker(dialog);
            Assert.Equal(MarkerType.Circle, ((LineSeries)model.Series[1]).MarkerType);
            Module1.MechanicalBodeChartOnClear(dialog);
            Assert.Empty(((LineSeries)model.Series[1]).Points);
            Assert.Empty(model.Annotations);

            Module1.MechanicalBodeChartOnProgress(dialog, 100, 3);
            Assert.Equal(1636, Module1.SendMessageA(Window(dialog, Progress), 1032, 0, 0));
            // The range is set through the wrapper 2720168 bytes into the dialog. Reading it back
            // packs the maximum in the high word and the minimum in the low word: 500 << 16 | 10 =
            // 32768010.
            Module1.ProgressSetRange((CProgressCtrl*)((byte*)dialog + 2720168), 10, 500);
            Assert.Equal(500 << 16 | 10, Module1.SendMessageA(Window(dialog, Progress), 1025, 0, 0));

            CWnd* item4006 = Module1.WndGetDlgItem((CWnd*)dialog, 4006);
            // Item 4006 is disabled by hand first, so the later assert shows that
            // EnableControls(1) enables it again instead of leaving it as it was.
            Module1.WndEnableWindow(item4006, 0);
            // With 0, the window 2720036 bytes into the dialog and item 4008 are disabled.
            Module1.MechanicalBodeChartEnableControls(dialog, 0);
            Assert.Equal(0, Module1.WndIsWindowEnabled((CWnd*)((byte*)dialog + 2720036)));
            Assert.Equal(0, Module1.WndIsWindowEnabled(Module1.WndGetDlgItem((CWnd*)dialog, 4008)));
            Assert.Equal(0, Module1.WndIsWindowEnabled(item4006));
            Module1.MechanicalBodeChartEnableControls(dialog, 1);
            Assert.Equal(1, Module1.WndIsWindowEnabled(Module1.WndGetDlgItem((CWnd*)dialog, 4009)));
            Assert.Equal(1, Module1.WndIsWindowEnabled(item4006));
        }

        [Fact]
        public void FrequencyIndicesAndClearing()
        {
            var dialog = Dialog();
            // At 16000 Hz, setting the flag at 2720164 halves the result from 2048 to 1024. At
            // 4000 Hz with the flag still set, the result is 2048.
            Field(dialog, SampleFrequency) = 16000;
            Assert.Equal(2048u, Module1.MechanicalBodeChartGetMaxFrequencyIndex(dialog));
            Field(dialog, 2720164) = 1;
            Assert.Equal(1024u, Module1.MechanicalBodeChartGetMaxFrequencyIndex(dialog));
            Field(dialog, SampleFrequency) = 4000;
            Assert.Equal(2048u, Module1.MechanicalBodeChartGetMaxFrequencyIndex(dialog));
            uint low, high;
            // The pair equals 800 and 1200 Hz (1000 minus and plus 200) times 1.024, rounded to
            // the nearest index: 819.2 gives 819 and 1228.8 gives 1229.
            Module1.MechanicalBodeChartGetFrequencyRange(dialog, 1000, 200, &low, &high);
            Assert.Equal(new[] { 819u, 1229u }, new[] { low, high });

            var values = new double[] { 1, 2, 3 };
            fixed (double* array = values)
            {
                // The count is 2, so only the first two elements are zeroed.
                Module1.MechanicalBodeChartClearArray(dialog, array, 2);
            }
            Assert.Equal(new double[] { 0, 0, 3 }, values);

            var data = (BodeData*)Module1.@new((uint)sizeof(BodeData));
            ((double*)data)[8191] = 1;
            ((double*)data)[3 * 8192 - 1] = 1;
            Field(data, 196608) = 7;
            Module1.BodeDataInitialize(data);
            Assert.Equal(0, ((double*)data)[8191] + ((double*)data)[3 * 8192 - 1] + Field(data, 196608));
        }

        [Fact]
        public void IewpEditStylesStatesAndReset()
        {
            var edit = (CIewpEdit*)Module1.@new((uint)sizeof(CIewpEdit));
            var create = (tagCREATESTRUCTA*)Module1.@new((uint)sizeof(tagCREATESTRUCTA));
            // Offsets 32 and 44 are the style and extended-style words of a 32-bit CREATESTRUCTA.
            // The call rewrites the style, sets the extended style and returns 1. Setting the int
            // at 380 in the edit object yields a different style from a zero start.
            Field(create, 32) = 0x00800001;
            Assert.Equal(1, Module1.IewpEditPreCreateWindow(edit, create));
            Assert.Equal(1342181569, Field(create, 32));
            Assert.Equal(516, Field(create, 44));
            Field(edit, 380) = 1;
            Field(create, 32) = 0;
            Module1.IewpEditPreCreateWindow(edit, create);
            Assert.Equal(1344278596, Field(create, 32));

            // The int at 276 tracks state: focus sets it to 1, a mouse move raises it to 2, and
            // losing focus returns it to 0. Reset clears it and sets the int at 280 to 0xFFFFFF.
            Module1.IewpEditOnSetFocus(edit, null);
            Assert.Equal(1, Field(edit, 276));
            Module1.IewpEditOnMouseMove(edit, 0, default);
            Assert.Equal(2, Field(edit, 276));
            Module1.IewpEditOnKillFocus(edit, null);
            Assert.Equal(0, Field(edit, 276));
            Field(edit, 276) = 2;
            Field(edit, 280) = 15724512;
            Module1.IewpEditReset(edit);
            Assert.Equal(new[] { 0, 0xFFFFFF }, new[] { Field(edit, 276), Field(edit, 280) });
        }

        [Fact]
        public void CopiesBlitsAndAppInitialization()
        {
            byte* source = stackalloc byte[8];
            byte* target = stackalloc byte[4];
            source[0] = 5;
            // A copy that fits moves the bytes. When the source count of 8 exceeds the 4-byte
            // target, the target ends up zeroed instead of holding source[0].
            Module1.CopyMemoryChecked(target, 4, source, 4);
            Assert.Equal(5, target[0]);
            Module1.CopyMemoryChecked(target, 4, source, 8);
            Assert.Equal(0, target[0]);

            int* dc = stackalloc int[2];
            // The second word acts as the device context handle. When nonzero, the call returns 1
            // with no source. When zero, it returns 0 even with a source given.
            dc[1] = 9;
            Assert.Equal(1, Module1.DcBitBlt((CDC*)dc, 0, 0, 10, 10, null, 0, 0, 0xCC0020));
            dc[1] = 0;
            Assert.Equal(0, Module1.DcBitBlt((CDC*)dc, 0, 0, 10, 10, (CDC*)dc, 0, 0, 0xCC0020));

            Assert.Equal(1, Module1.ChartAppInitInstance(Module1.theApp));
        }

        [Fact]
        public void VectorPushBackGrowsAndKeepsAValueFromItsOwnStorage()
        {
            // The vector's first three words are begin, last and end. Four 4-byte pushes fill it
            // exactly: 16 bytes used and 16 allocated.
            var vector = (std.bh*)Module1.@new((uint)sizeof(std.bh));
            int* slots = (int*)vector;
            for (int i = 1; i <= 4; i++)
            {
                Module1.FltResultVectorPushBack(vector, (FltResultItem**)Slot(10 * i));
            }
            Assert.Equal(16, slots[1] - slots[0]);
            Assert.Equal(16, slots[2] - slots[0]);

            // Full: the pushed value lies in the storage that the growth frees.
            Module1.FltResultVectorPushBack(vector, (FltResultItem**)slots[0]);
            // The value still reads 10 after growth. Capacity goes from four elements to six, 24
            // bytes.
            int* items = (int*)slots[0];
            Assert.Equal(new[] { 10, 20, 30, 40, 10 }, new[] { items[0], items[1], items[2], items[3], items[4] });
            Assert.Equal(24, slots[2] - slots[0]);

            var history = (std.bj*)Module1.@new((uint)sizeof(std.bj));
            // The history vector's first word points at its storage, whose first element is 7.
            // Tidy sets that word back to 0.
            Module1.HistoryVectorPushBack(history, (AnalyseDataHistoryItem**)Slot(7));
            Assert.Equal(7, *(int*)*(int*)history);
            Module1.HistoryVectorTidy(history);
            Assert.Equal(0, *(int*)history);
        }

        // A tree of three nodes under a nil head: left 0, parent 4, right 8, nil flag 21.
        private static int[] Tree()
        {
            int head = (int)Module1.@new(24), a = (int)Module1.@new(24), b = (int)Module1.@new(24), c = (int)Module1.@new(24);
            void Node(int node, int left, int parent, int right)
            {
                Field((void*)node, 0) = left;
                Field((void*)node, 4) = parent;
                Field((void*)node, 8) = right;
            }
            // The head keeps the leftmost node a in its left word, the root b in its parent word
            // and the rightmost node c in its right word. The leaves point back to the head, and
            // byte 21 of the head marks it as nil.
            Node(head, a, b, c);
            *((byte*)head + 21) = 1;
            Node(b, a, head, c);
            Node(a, head, b, head);
            Node(c, head, b, head);
            return new[] { head, a, b, c };
        }

        [Fact]
        public void TreeIteratorsWalkInOrderAndEraseStopsAtNil()
        {
            int[] tree = Tree();
            int iterator = tree[1];
            var visited = new[] { iterator, 0, 0 }.ToList();
            // Flt and String iterators step through the same node layout in turn: a to b to c, and
            // one more step from c lands on the head. Decrementing from the head gives the
            // rightmost node, and decrementing from the leftmost node gives the head.
            Module1.FltIteratorIncrement((std.az*)&iterator);
            visited[1] = iterator;
            Module1.StringIteratorIncrement((std.ba*)&iterator);
            visited[2] = iterator;
            Assert.Equal(new[] { tree[1], tree[2], tree[3] }, visited);
            Module1.FltIteratorIncrement((std.az*)&iterator);
            Assert.Equal(tree[0], iterator);
            Module1.FltIteratorDecrement((std.az*)&iterator);
            Assert.Equal(tree[3], iterator);
            Module1.StringIteratorDecrement((std.ba*)&iterator);
            Assert.Equal(tree[2], iterator);
            iterator = tree[1];
            Module1.FltIteratorDecrement((std.az*)&iterator);
            Assert.Equal(tree[0], iterator);

            // Erasing from b follows the leaves' links to the head and stops there, so the head's
            // parent word still points at b.
            Module1.FltResultTreeErase(null, (std.bq._Node*)tree[2]);
            Assert.Equal(tree[2], Field((void*)tree[0], 4));
        }

        [Fact]
        public void ModuleStartLockAndExitListGrowth()
        {
            // Loading the module has run native, per-process and per-domain start-up to completion
            // and created the lock.
            Assert.Equal(b.Progress.State.Completed, Module1.nativeInitState);
            Assert.Equal(b.Progress.State.Completed, Module1.perProcessInitState);
            Assert.Equal(b.Progress.State.Completed, Module1.perAppDomainInitState);
            Assert.True(Module1.tc && Module1.te && Module1.td && Module1.domainInitialized);
            Assert.True(Module1.IsLockCreated());

            // The first block is 128 bytes, and the size counts its 4-byte units: one entry
            // past a full block makes the list grow, to twice the size.
            uint size = 32;
            // Begin and end are stored encoded, as _atexit_helper expects, and are decoded before
            // the checks below.
            var begin = (delegate*<void>*)Module1.EncodePointer(System.Runtime.InteropServices.Marshal.AllocHGlobal(128).ToPointer());
            var end = begin;
            // With 4-byte function pointers this is 32 entries, which matches size.
            int perBlock = 128 / sizeof(delegate*<void>);
            for (int i = 0; i < perBlock; i++)
            {
                Assert.Equal(0, Module1._atexit_helper(&Nothing, &size, &end, &begin));
            }
            Assert.Equal(32u, size);
            Assert.Equal(0, Module1._atexit_helper(&Nothing, &size, &end, &begin));
            Assert.Equal(64u, size);
            var entries = (delegate*<void>*)Module1.DecodePointer(begin);
            Assert.Equal(perBlock + 1, (delegate*<void>*)Module1.DecodePointer(end) - entries);
            Assert.True(entries[0] == (delegate*<void>)&Nothing && entries[perBlock] == (delegate*<void>)&Nothing);
            // A null function is refused with -1.
            Assert.Equal(-1, Module1._atexit_helper(null, &size, &end, &begin));
        }

        private static void Nothing()
        {
        }

        private static void MarkExit()
        {
            // Environment variables belong to the whole process, so a value set while the other
            // domain unloads is visible to this one.
            Environment.SetEnvironmentVariable("CHARTCONTROLOLD_EXIT_RAN", "yes");
        }

        private static void RegisterExitInNewDomain()
        {
            Module1._atexit_m(&MarkExit);
        }

        [Fact]
        public void ExitListRunsAtDomainUnload()
        {
            // The new domain copies this domain's setup, so it loads the same assemblies. The
            // callback registers MarkExit in that domain's exit list, which runs only when the
            // domain unloads.
            AppDomain domain = AppDomain.CreateDomain("module", null, AppDomain.CurrentDomain.SetupInformation);
            domain.DoCallBack(RegisterExitInNewDomain);
            // The variable is never cleared, so this check holds only on the first run in a
            // process.
            Assert.Null(Environment.GetEnvironmentVariable("CHARTCONTROLOLD_EXIT_RAN"));
            AppDomain.Unload(domain);
            Assert.Equal("yes", Environment.GetEnvironmentVariable("CHARTCONTROLOLD_EXIT_RAN"));
        }
    }
}
