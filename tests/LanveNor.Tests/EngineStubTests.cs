using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Threading;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.VersionCheckManager;
using Xunit;

namespace LanveNor.Tests
{
    /// <summary>
    /// The developing engine as 005 drives it: ClassVersionCheckManager finds and initialises the
    /// engine libraries of the sensor folder, ClassImageProcessingManager develops through them.
    /// Both look for their libraries next to the entry assembly, which the test host does not have:
    /// each test runs in its own application domain whose entry assembly is a small program in a
    /// temporary folder, holding copies of the libraries that the build put next to the tests.
    /// </summary>
    public class EngineStubTests
    {
        private const int Width = 64;
        private const int Height = 48;

        /// <summary>Makes a folder with the program, the surface manager and the given sensor folder content, and a domain running it.</summary>
        private static AppDomain StartProgram(string folder, bool sensorFolder, bool sensorEngines, string sensorJunk = null)
        {
            string build = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(build, "SurfaceManager.dylib"), Path.Combine(folder, "SurfaceManager.dylib"));
            if (sensorFolder)
            {
                Directory.CreateDirectory(Path.Combine(folder, "sensor"));
                if (sensorEngines)
                {
                    foreach (string engine in Directory.GetFiles(Path.Combine(build, "sensor"), "*.dylib"))
                    {
                        File.Copy(engine, Path.Combine(folder, "sensor", Path.GetFileName(engine)));
                    }
                }
                if (sensorJunk != null)
                {
                    File.WriteAllText(Path.Combine(folder, "sensor", sensorJunk), "not a library");
                }
            }

            // A program whose Main does nothing: running it makes it the domain's entry assembly.
            AssemblyBuilder program = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("EngineHost"), AssemblyBuilderAccess.Save, folder);
            TypeBuilder type = program.DefineDynamicModule("EngineHost", "EngineHost.exe").DefineType("EngineHost", TypeAttributes.Public);
            MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(int), new[] { typeof(string[]) });
            ILGenerator il = main.GetILGenerator();
            il.Emit(OpCodes.Ldc_I4_0);
            il.Emit(OpCodes.Ret);
            type.CreateType();
            program.SetEntryPoint(main);
            program.Save("EngineHost.exe");

            AppDomain domain = AppDomain.CreateDomain("EngineHost", null, new AppDomainSetup { ApplicationBase = build });
            domain.ExecuteAssembly(Path.Combine(folder, "EngineHost.exe"));
            return domain;
        }

        private static T Run<T>(CrossAppDomainDelegate body, bool sensorFolder = true, bool sensorEngines = true, string sensorJunk = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), "LanveNorEngine_" + Guid.NewGuid().ToString("N"));
            AppDomain domain = StartProgram(folder, sensorFolder, sensorEngines, sensorJunk);
            try
            {
                domain.DoCallBack(body);
                return (T)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        // ---- bodies, run inside the program's domain ----

        // The program holds its managers for its whole life (fields of 005's MainProcess singleton):
        // the finalizer of any one of them ends and unloads the engines that all of them share, so
        // the domain holds them the same way, until it is unloaded.
        private static ClassVersionCheckManager s_versionCheckManager;
        private static ClassImageProcessingManager s_imageProcessingManager;

        private static void FindLibraries()
        {
            List<ClassDllCapabilityData> list = new List<ClassDllCapabilityData>();
            s_versionCheckManager = new ClassVersionCheckManager();
            int first = s_versionCheckManager.makeDllCapabilityDataList(list);
            int again = s_versionCheckManager.makeDllCapabilityDataList(new List<ClassDllCapabilityData>());
            List<string> found = new List<string>();
            foreach (ClassDllCapabilityData data in list)
            {
                found.Add(data.ulProcessVersion.ToString("X16") + (data.hdlDortanexDll != null && data.srExposureColorStep.slNum != 0 ? " ready" : " not ready"));
            }
            found.Sort();
            AppDomain.CurrentDomain.SetData("result", new object[] { first, again, found.ToArray() });
        }

        private static void ListResult()
        {
            s_versionCheckManager = new ClassVersionCheckManager();
            AppDomain.CurrentDomain.SetData("result", s_versionCheckManager.makeDllCapabilityDataList(new List<ClassDllCapabilityData>()));
        }

        /// <summary>
        /// A manager that loaded the engines and was then dropped and finalized, as at the end of its
        /// last user; a new manager afterwards loads them again. The result is its code and engine count.
        /// </summary>
        private static void ListAfterFinalize()
        {
            Thread user = new Thread(() => new ClassVersionCheckManager().makeDllCapabilityDataList(new List<ClassDllCapabilityData>()));
            user.Start();
            user.Join();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            List<ClassDllCapabilityData> list = new List<ClassDllCapabilityData>();
            s_versionCheckManager = new ClassVersionCheckManager();
            int code = s_versionCheckManager.makeDllCapabilityDataList(list);
            AppDomain.CurrentDomain.SetData("result", new[] { code, list.Count });
        }

        private static int s_lastPercentage = -1;

        private static int Progress(int iPercentage, IntPtr objData)
        {
            s_lastPercentage = iPercentage;
            return 0;
        }

        /// <summary>The input: a 24-bit bitmap of a gradient, as 005 hands JPEG and TIFF images to the engine.</summary>
        private static byte[] Gradient()
        {
            int stride = (Width * 3 + 3) & ~3;
            byte[] input = new byte[54 + stride * Height];
            input[0] = (byte)'B';
            input[1] = (byte)'M';
            BitConverter.GetBytes(input.Length).CopyTo(input, 2);
            BitConverter.GetBytes(54).CopyTo(input, 10);
            BitConverter.GetBytes(40).CopyTo(input, 14);
            BitConverter.GetBytes(Width).CopyTo(input, 18);
            BitConverter.GetBytes(Height).CopyTo(input, 22);
            BitConverter.GetBytes((short)1).CopyTo(input, 26);
            BitConverter.GetBytes((short)24).CopyTo(input, 28);
            for (int y = 0; y < Height; y++)
            {
                for (int x = 0; x < Width; x++)
                {
                    int at = 54 + y * stride + x * 3;
                    input[at] = 90;                      // blue
                    input[at + 1] = (byte)(40 + y * 2);  // green
                    input[at + 2] = (byte)(40 + x * 2);  // red
                }
            }
            return input;
        }

        /// <summary>The engine of JPEG and 8-bit TIFF files as 007 finds it, and the manager that drives it (both kept for the engine's callbacks).</summary>
        private static ClassDllCapabilityData Engine(out ClassImageProcessingManager manager)
        {
            List<ClassDllCapabilityData> list = new List<ClassDllCapabilityData>();
            s_versionCheckManager = new ClassVersionCheckManager();
            s_versionCheckManager.makeDllCapabilityDataList(list);
            manager = s_imageProcessingManager = new ClassImageProcessingManager();
            return list.Find(d => d.ulProcessVersion == ClassImageProcessingConst.ulProcessVersionJPEGTIFF8);
        }

        /// <summary>Develops a gradient as 005 does, once per exposure; per exposure the result holds the output's width, height and mean red, green and blue.</summary>
        private static void Develop()
        {
            ClassImageProcessingManager manager;
            ClassDllCapabilityData engine = Engine(out manager);
            int[] status = new int[] { manager.initSurface(), 0, 0, 0 };
            int stride = (Width * 3 + 3) & ~3;
            GCHandle pinned = GCHandle.Alloc(Gradient(), GCHandleType.Pinned);
            List<double> figures = new List<double>();
            try
            {
                stRECT whole = new stRECT(0, 0, Width, Height);
                foreach (int exposure in new[] { 0, 10 })
                {
                    StructAdjustmentParameters parameters = new StructAdjustmentParameters();
                    parameters.srExposureColor.slNum = exposure;
                    parameters.srExposureColor.slDen = 10;

                    int size = 0;
                    status[1] = manager.getOutputImageSize(parameters, engine, 0, "", ClassImageProcessingConst.ulProcessVersionJPEGTIFF8, whole, 3, 0, "", ref size);
                    IntPtr output = Marshal.AllocHGlobal(size);
                    bool useSurfaceManager = false;
                    s_lastPercentage = -1;
                    status[2] = manager.editImage(parameters, engine, whole, 3, new stRECT(-1, -1, -1, -1), 0, pinned.AddrOfPinnedObject(),
                                                  new funcPtrPercentage(Progress), ref output, ref useSurfaceManager, "", 0);
                    status[3] = s_lastPercentage;

                    byte[] bitmap = new byte[size];
                    Marshal.Copy(output, bitmap, 0, size);
                    Marshal.FreeHGlobal(output);
                    figures.Add(BitConverter.ToInt32(bitmap, 18));
                    figures.Add(BitConverter.ToInt32(bitmap, 22));
                    double[] sum = new double[3];
                    for (int y = 0; y < Height; y++)
                    {
                        for (int x = 0; x < Width; x++)
                        {
                            for (int c = 0; c < 3; c++)
                            {
                                sum[c] += bitmap[54 + y * stride + x * 3 + 2 - c];
                            }
                        }
                    }
                    foreach (double channel in sum)
                    {
                        figures.Add(channel / (Width * Height));
                    }
                }
            }
            finally
            {
                pinned.Free();
            }
            AppDomain.CurrentDomain.SetData("result", new object[] { status, figures.ToArray() });
        }

        /// <summary>
        /// A quick develop (designation 9, as 005 does after a colour mode pick) at the size the review
        /// window asks: a 2352 x 1568 picture fitted into 1530 x 1020. The result is the output's width and height.
        /// </summary>
        private static void DevelopQuick()
        {
            ClassImageProcessingManager manager;
            ClassDllCapabilityData engine = Engine(out manager);
            manager.initSurface();
            StructAdjustmentParameters parameters = new StructAdjustmentParameters { usWidth = 1530, usHeight = 1020 };
            stRECT whole = new stRECT(0, 0, Width, Height);
            int size = 0;
            manager.getOutputImageSizeQuick(parameters, engine, 0, "", ClassImageProcessingConst.ulProcessVersionJPEGTIFF8, whole, 3, 9, "", ref size);
            IntPtr output = Marshal.AllocHGlobal(size);
            GCHandle pinned = GCHandle.Alloc(Gradient(), GCHandleType.Pinned);
            bool useSurfaceManager = false;
            manager.editImage_quick(parameters, engine, whole, 3, new stRECT(-1, -1, -1, -1), 9, pinned.AddrOfPinnedObject(),
                                    new funcPtrPercentage(Progress), ref output, ref useSurfaceManager, "", 0);
            pinned.Free();
            AppDomain.CurrentDomain.SetData("result", new[] { Marshal.ReadInt32(output, 18), Marshal.ReadInt32(output, 22) });
            Marshal.FreeHGlobal(output);
        }

        // ---- tests ----

        [Fact]
        public void LibraryListIsFoundAndInitialised()
        {
            object[] result = Run<object[]>(FindLibraries);

            Assert.Equal(0, (int)result[0]);
            Assert.Equal(new[] { "0002000000000000 ready", "0002000100000000 ready", "0003000000000000 ready", "FFFE000000000000 ready", "FFFF000000000000 ready" }, (string[])result[2]);
            // a second call loads nothing again
            Assert.Equal(5, (int)result[1]);
        }

        [Fact]
        public void LibrariesOfAFinalizedManagerAreLoadedAgainByTheNext()
        {
            Assert.Equal(new[] { 0, 5 }, Run<int[]>(ListAfterFinalize));
        }

        [Fact]
        public void ProcessRequestTurnsInputIntoOutputThatChangesWithExposure()
        {
            object[] result = Run<object[]>(Develop);
            int[] status = (int[])result[0];
            double[] dark = new double[5], bright = new double[5];
            Array.Copy((double[])result[1], 0, dark, 0, 5);
            Array.Copy((double[])result[1], 5, bright, 0, 5);

            Assert.Equal(new[] { 0, 0, 0, 100 }, status);
            Assert.Equal(new double[] { Width, Height }, new[] { dark[0], dark[1] });
            // the output follows the input: red rises along x, green along y, blue stays
            Assert.InRange(dark[2], 80, 110);
            Assert.InRange(dark[4], 85, 95);
            // one step of +1 EV makes every channel brighter
            for (int c = 2; c < 5; c++)
            {
                Assert.True(bright[c] > dark[c] + 20, "channel " + (c - 2) + ": " + dark[c] + " -> " + bright[c]);
            }
        }

        [Fact]
        public void QuickDevelopKeepsThePicturesAspect()
        {
            int[] size = Run<int[]>(DevelopQuick);
            Assert.InRange((double)size[0] / size[1], 1.49, 1.51);
        }

        [Theory]
        [InlineData(false, false, null, 2)]          // no sensor folder
        [InlineData(true, false, null, 3)]           // sensor folder without libraries
        [InlineData(true, false, "broken.dylib", 3)] // a file that does not load
        public void MissingLibraryIsReportedWithTheCodesReturnValue(bool sensorFolder, bool sensorEngines, string sensorJunk, int expected)
        {
            Assert.Equal(expected, Run<int>(ListResult, sensorFolder, sensorEngines, sensorJunk));
        }
    }
}
