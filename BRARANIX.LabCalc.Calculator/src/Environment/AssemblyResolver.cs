/*
 * Finds assemblies the runtime fails to resolve, looking first among resources embedded in a
 * chosen assembly and then on disk under a deployment root relative to the application base.
 * Program.Main hooks OnEmbeddedAssemblyResolve to AppDomain.AssemblyResolve with a root two
 * folders up. OnEmbeddedAssemblyResolve falls back to OnAssemblyResolve, which walks the shared
 * static PathsToAssemblies list and calls GetResolvedAssembly with looser options each time.
 * LoadedAssembly and InstanceName are static and shared by every instance, and they only affect
 * lookups made after they are set.
 */
namespace BRARANIX.LabCalc.Environment
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Collections.Generic;

    internal sealed class AssemblyResolver
    {
        private const string AssemblyFileExtension = ".dll";
        private string pathToDeploymentRoot;

        // List of paths where following assemblies must be found.
        public static readonly List<string> PathsToAssemblies = new List<string>
        {
            Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar,
            Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar,
            "Binary" + Path.DirectorySeparatorChar,
        };

        public AssemblyResolver(string pathToDeploymentRoot)
        {
            this.pathToDeploymentRoot = pathToDeploymentRoot;
        }

        /// <summary>
        /// Assembly whose manifest resources are searched for embedded DLLs. While it is null, the
        /// embedded lookup returns null at once and only the disk search runs. The getter is
        /// private, so outside code can only set it.
        /// </summary>
        public static Assembly LoadedAssembly { private get; set; }

        public static string InstanceName
        {
            set
            {
                lock (PathsToAssemblies)
                {
                    // Each set inserts Data/<value>/ at index 0, so the instance folder is
                    // searched before the fixed folders. Setting it twice leaves both entries,
                    // newest first.
                    PathsToAssemblies.Insert(0, Path.Combine("Data", value) + Path.DirectorySeparatorChar);
                }
            }
        }

        // External deployment
        public Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
        {
            // The root is relative to the application base, so with ".." twice the search starts
            // two folders above the executable.
            string baseDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.pathToDeploymentRoot);

            // Try to produce an AssemblyName from 'e.Name'
            AssemblyName assemblyName;

            // AssemblyName's constructor throws on a malformed display name. Returning null then
            // tells the runtime this handler could not resolve it.
            try
            {
                assemblyName = new AssemblyName(e.Name);
            }
            catch
            {
                return null;
            }

            Assembly resolvedAssembly = null;
            string searchPattern = string.Empty;

            // Builds the pattern for Directory.GetFiles: a request named "Foo" yields "Foo.dll",
            // while one already named "Foo.dll" is used unchanged.
            if (assemblyName.Name.EndsWith(AssemblyFileExtension))
            {
                searchPattern = assemblyName.Name;
            }
            else
            {
                searchPattern = assemblyName.Name + AssemblyFileExtension;
            }

            // Search for the assembly in all directories on our PathsToAssemblies;
            foreach (string path in AssemblyResolver.PathsToAssemblies)
            {
                string workingPath = Path.Combine(baseDirectory, path);
                // With a base of C:\Lab\Calc\bin\ and a root of ..\.., the entry Binary\Shared\
                // becomes C:\Lab\Calc\bin\..\..\Binary\Shared\, which GetFullPath collapses to
                // C:\Lab\Binary\Shared\.
                workingPath = Path.GetFullPath(workingPath);

                if (Directory.Exists(workingPath))
                {
                    // Tries up to four times per existing folder and returns at the first hit: the
                    // top folder with the version check, all subfolders with the version check,
                    // then the top folder and all subfolders with versionStrict false.
                    resolvedAssembly = this.GetResolvedAssembly(
                        workingPath, searchPattern, false, true, assemblyName);

                    if (resolvedAssembly == null)
                    {
                        resolvedAssembly = this.GetResolvedAssembly(
                            workingPath, searchPattern, true, true, assemblyName);
                    }
                    else
                    {
                        return resolvedAssembly;
                    }

                    if (resolvedAssembly == null)
                    {
                        resolvedAssembly = this.GetResolvedAssembly(
                            workingPath, searchPattern, false, false, assemblyName);
                    }
                    else
                    {
                        return resolvedAssembly;
                    }

                    if (resolvedAssembly == null)
                    {
                        resolvedAssembly = this.GetResolvedAssembly(
                            workingPath, searchPattern, true, false, assemblyName);
                    }
                    else
                    {
                        return resolvedAssembly;
                    }
                }
            }

            return resolvedAssembly;
        }

        public Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs e)
        {
            Assembly resolvedAssembly = null;

            // Embedded resources take priority. The disk search runs only when LoadedAssembly is
            // unset or holds no resource named after the requested assembly.
            resolvedAssembly = this.GetResolvedEmbeddedAssembly(sender, e);

            if (resolvedAssembly == null)
            {
                resolvedAssembly = this.OnAssemblyResolve(sender, e);
            }

            return resolvedAssembly;
        }

        /// <summary>
        /// Loads each file matching searchPattern in turn. It returns the first one whose full name
        /// equals asmName or that passes the name and version test, and returns null when none
        /// does. Each candidate it examines is loaded into the domain even if it is then rejected.
        /// </summary>
        private Assembly GetResolvedAssembly(string path, string searchPattern, bool allDirectories, bool versionStrict, AssemblyName asmName)
        {

            path = Path.GetFullPath(path);
            string[] files = Directory.GetFiles(path, searchPattern, allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            AssemblyName asm = null;

            foreach (string f in files)
            {
                Assembly asmf;
                string fileName = f.Replace(AssemblyFileExtension, ".pdb");

                // When a .pdb sits beside the .dll, both are read as bytes and loaded together so
                // symbols are available. Otherwise the file is loaded by path with LoadFrom.
                if (File.Exists(fileName))
                {
                    byte[] bb = File.ReadAllBytes(f);
                    byte[] bq = File.ReadAllBytes(fileName);
                    asmf = Assembly.Load(bb, bq);
                }
                else
                {
                    asmf = Assembly.LoadFrom(f);
                }

                // Exit immediately if we know we found an exact match.
                if (asmName.FullName.Equals(asmf.FullName))
                {
                    return asmf;
                }

                asm = new AssemblyName(asmf.FullName);

                /* The asmName must have the same name, also it's version must be at least the same or higher...,
                 * and it's public key too, otherwise it's value is null */
                if (asmName.Name.Equals(asm.Name) & versionStrict ?
                    asmName.Version >= asm.Version :
                    true)
                {
                    return asmf;
                }
            }

            return null;
        }

        // Internal deployment
        private Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args)
        {
            // we must make sure that there is Assembly.
            if (LoadedAssembly == null)
            {
                return null;
            }

            string asmName = new AssemblyName(args.Name).Name;
            string dllName = asmName + AssemblyFileExtension;

            using (Stream stream = LoadedAssembly.GetManifestResourceStream(dllName))
            {
                if (stream == null)
                {
                    return null;
                }

                byte[] buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);

                // Symbols are optional: a matching "Foo.pdb" resource is loaded with the image,
                // otherwise the image is loaded alone.
                string pdbName = asmName + ".pdb";

                // attempt to load the pdb if it exists
                using (Stream stm = LoadedAssembly.GetManifestResourceStream(pdbName))
                {
                    if (stm != null)
                    {
                        byte[] rawPdb = new byte[stm.Length];
                        stm.Read(rawPdb, 0, rawPdb.Length);

                        return Assembly.Load(buffer, rawPdb);
                    }
                }

                return Assembly.Load(buffer);
            }
        }
    }
}
