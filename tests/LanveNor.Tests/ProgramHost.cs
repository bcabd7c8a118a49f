using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization.Formatters.Binary;

namespace LanveNor.Tests
{
    /// <summary>
    /// Runs a test's body in a program of its own, as the program runs: a new Mono process whose
    /// entry program (a small one made here) sits in a temp folder beside copies of the stand-in
    /// engines (stubs/), since 005's MainProcess finds the engine libraries beside the entry
    /// program and keeps its state, like the windows, in statics. The body reads the folder and
    /// its argument, and hands its result back, through the process's domain data
    /// ("folder", "argument", "result"). Windows Forms set up once per process under Xvfb.
    /// </summary>
    public static class ProgramHost
    {
        internal static object[] Run(CrossAppDomainDelegate body, object argument = null, string data = null)
        {
            string build = AppDomain.CurrentDomain.BaseDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "LanveNorHost_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sensor"));
            // The program's own files (settings, strings, libraries, FileConverter.exe) beside it; its assemblies stay in the build.
            foreach (string file in Directory.GetFiles(build))
            {
                if (!file.EndsWith(".dll") && !file.EndsWith(".pdb") && !Path.GetFileName(file).StartsWith("mono_crash"))
                {
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
                }
            }
            foreach (string engine in Directory.GetFiles(Path.Combine(build, "sensor"), "*.dylib"))
            {
                File.Copy(engine, Path.Combine(folder, "sensor", Path.GetFileName(engine)));
            }
            AssemblyBuilder program = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Host"), AssemblyBuilderAccess.Save, folder);
            TypeBuilder type = program.DefineDynamicModule("Host", "Host.exe").DefineType("Host", TypeAttributes.Public);
            MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(int), new[] { typeof(string[]) });
            ILGenerator il = main.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, typeof(ProgramHost).GetMethod("Main"));
            il.Emit(OpCodes.Ret);
            type.CreateType();
            program.SetEntryPoint(main);
            program.Save("Host.exe");

            try
            {
                Write(Path.Combine(folder, "argument.bin"), argument);
                ProcessStartInfo start = new ProcessStartInfo("mono", "--debug \"" + Path.Combine(folder, "Host.exe") + "\" \""
                    + body.Method.DeclaringType.AssemblyQualifiedName + "\" " + body.Method.Name + " \"" + folder + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WorkingDirectory = folder,
                };
                // The test build's assemblies are found through MONO_PATH, with their dllmaps beside them.
                start.EnvironmentVariables["MONO_PATH"] = build;
                // Its own data folder (LocalApplicationData), as the work folder's caches are named by window number only,
                // unless the test hands one over from an earlier process.
                start.EnvironmentVariables["XDG_DATA_HOME"] = data ?? Path.Combine(folder, "data");
                using (Process process = Process.Start(start))
                {
                    System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                    System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                    if (!process.WaitForExit(180000))
                    {
                        process.Kill();
                        throw new TimeoutException(body.Method.Name + " did not end\n" + output.Result + error.Result);
                    }
                    string result = Path.Combine(folder, "result.bin");
                    object value = File.Exists(result) ? Read(result) : null;
                    if (value is string)
                    {
                        throw new Exception((string)value);
                    }
                    if (value == null)
                    {
                        throw new Exception(body.Method.Name + " ended with " + process.ExitCode + "\n" + output.Result + error.Result);
                    }
                    return (object[])value;
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // ---- inside the program's process ----

        internal static string Folder { get { return (string)AppDomain.CurrentDomain.GetData("folder"); } }

        internal static void Result(params object[] values)
        {
            AppDomain.CurrentDomain.SetData("result", values);
        }

        /// <summary>A field of one of the program's objects, as its own code reads it.</summary>
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        /// <summary>A handler or method of one of the program's objects, called as its events call it.</summary>
        internal static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>The made program's start: runs the body named on its command line.</summary>
        public static int Main(string[] args)
        {
            string folder = args[2];
            AppDomain.CurrentDomain.SetData("folder", folder);
            AppDomain.CurrentDomain.SetData("argument", Read(Path.Combine(folder, "argument.bin")));
            object result;
            try
            {
                Type.GetType(args[0], true).GetMethod(args[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
                result = AppDomain.CurrentDomain.GetData("result");
            }
            catch (TargetInvocationException e)
            {
                result = e.InnerException.ToString();
            }
            Write(Path.Combine(folder, "result.bin"), result);
            // The program's own threads (caches, timers, watchers) end with the process.
            Environment.Exit(0);
            return 0;
        }

        private static void Write(string path, object value)
        {
            using (FileStream stream = File.Create(path))
            {
                new BinaryFormatter().Serialize(stream, new object[] { value });
            }
        }

        private static object Read(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return ((object[])new BinaryFormatter().Deserialize(stream))[0];
            }
        }
    }
}
