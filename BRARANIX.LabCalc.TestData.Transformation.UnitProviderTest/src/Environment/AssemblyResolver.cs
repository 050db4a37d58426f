/*
 * Resolves assemblies the runtime cannot find, by searching files under a deployment root or the
 * resources of a set assembly. OnAssemblyResolve walks PathsToAssemblies in order and, for each
 * folder that exists, calls GetResolvedAssembly in up to four passes. OnEmbeddedAssemblyResolve
 * first tries manifest resources of LoadedAssembly and falls back to that file search.
 * PathsToAssemblies and LoadedAssembly are static, so every instance shares them, and setting
 * InstanceName puts a Data folder ahead of the rest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;

namespace BRARANIX.LabCalc.Environment
{
	internal sealed class AssemblyResolver
	{
		private const string AssemblyFileExtension = ".dll";

		/// <summary>
		/// These paths are relative to the deployment root and searched in list order, so
		/// Binary/Shared/CustomMath is tried before Binary/Shared and Binary.
		/// </summary>
		public static readonly List<string> PathsToAssemblies = new List<string>()
		{
			{ Path.Combine("Binary", "Shared", "CustomMath") },
			{ Path.Combine("Binary", "Shared") },
			{ "Binary" }
		};

		/// <summary>
		/// While this is null, the embedded lookup returns null and only the file search runs.
		/// </summary>
		public static Assembly LoadedAssembly { private get; set; }

		public static string InstanceName
		{
			set
			{
				lock (PathsToAssemblies)
				{
					// Each set inserts another entry at index 0, so the last name set is searched
					// first and earlier names stay in the list.
					PathsToAssemblies.Insert(0, Path.Combine("Data", value));
				}
			}
		}

		private string pathToDeploymentRoot;

		public AssemblyResolver(string pathToDeploymentRoot)
		{
			this.pathToDeploymentRoot = pathToDeploymentRoot;
		}

		private Assembly GetResolvedAssembly(string path, string searchPattern, bool allDirectories, bool versionStrict, AssemblyName asmName)
		{
			path = Path.GetFullPath(path);
			string[] missingAssemblies = Directory.GetFiles(path, searchPattern, allDirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
			AssemblyName availableAsmName = null;
			foreach (var assemblyCandidate in missingAssemblies)
			{
				// candidate
				Assembly asm;
				// search for debug symbols
				var pdbName = assemblyCandidate.Replace(AssemblyResolver.AssemblyFileExtension, ".pdb");
				// When a .pdb sits beside the file, both are read as bytes and loaded together so
				// symbols are kept; otherwise LoadFrom loads by path.
				if (File.Exists(pdbName))
				{
					var assemblyBytes = File.ReadAllBytes(assemblyCandidate);
					var pdbBytes = File.ReadAllBytes(pdbName);
					asm = Assembly.Load(assemblyBytes, pdbBytes);
				}
				else
				{
					// Each candidate is loaded before its name is compared, so candidates that do
					// not match stay loaded.
					asm = Assembly.LoadFrom(assemblyCandidate);
				}

				// first strict check
				if (asmName.FullName.Equals(asm.FullName))
				{
					return asm;
				}
				// The candidate's full name is parsed so that its simple name and version can be
				// compared separately.
				availableAsmName = new AssemblyName(asm.FullName);
				// second strict if ref of the assembly  has not the some verison then reference specify
				if (asmName.Name.Equals(availableAsmName.Name) && versionStrict ? asmName.Version >= availableAsmName.Version : true)
				{
					return asm;
				}
			}
			// A null result tells the caller to try the next pass or folder.
			return null;

		}

		public Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
		{
			var appDir = System.AppDomain.CurrentDomain.BaseDirectory;
			var path = Path.Combine(appDir, pathToDeploymentRoot);
			AssemblyName asmName;
			try
			{
				// A requested name that cannot be parsed ends resolution with null instead of
				// throwing out of the handler.
				asmName = new AssemblyName(e.Name);
			}
			catch
			{
				return null;
			}
			Assembly asm = null;

			string searchPattern = string.Empty;
			// Example: a request for Foo searches for Foo.dll, while a name already ending in .dll
			// is used as it is.
			if (asmName.Name.EndsWith(AssemblyResolver.AssemblyFileExtension))
			{
				searchPattern = asmName.Name;
			}
			else
			{
				searchPattern = asmName.Name + AssemblyResolver.AssemblyFileExtension;
			}

			foreach (var relativePath in PathsToAssemblies)
			{
				var pathToCandidate = Path.Combine(path, relativePath);
				pathToCandidate = Path.GetFullPath(pathToCandidate);
				if (Directory.Exists(pathToCandidate))
				{
					// Each folder gets up to four passes and stops at the first hit: the folder
					// itself with the version check, then its subfolders with it, then both again
					// without it.
					asm = GetResolvedAssembly(pathToCandidate, searchPattern, false, true, asmName);
					if (asm == null)
					{
						asm = GetResolvedAssembly(pathToCandidate, searchPattern, true, true, asmName);
					}
					else
					{
						return asm;
					}
					if (asm == null)
					{
						asm = GetResolvedAssembly(pathToCandidate, searchPattern, false, false, asmName);
					}
					else
					{
						return asm;
					}
					if (asm == null)
					{
						asm = GetResolvedAssembly(pathToCandidate, searchPattern, true, false, asmName);
					}
					else
					{
						return asm;
					}
					if (asm != null)
					{
						return asm;
					}
				}
			}
			// This is null when no folder yields a match.
			return asm;
		}
		public Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs e)
		{
			Assembly asm = null;
			// Embedded resources take precedence over files on disk.
			asm = GetResolvedEmbeddedAssembly(sender, e);
			if (asm == null)
				asm = OnAssemblyResolve(sender, e);

			return asm;
		}

		private Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args)
		{
			if (LoadedAssembly == null)
				return null;
			var asmName = new AssemblyName(args.Name).Name;
			// Resources are looked up by simple name plus .dll with no namespace prefix; for
			// example, Foo is read from resource Foo.dll with optional symbols from Foo.pdb.
			var resourceName = asmName + AssemblyResolver.AssemblyFileExtension;
			using (var stream = LoadedAssembly.GetManifestResourceStream(resourceName))
			{
				if (stream == null)
					return null;
				byte[] assemblyData = new byte[stream.Length];
				stream.Read(assemblyData, 0, assemblyData.Length);
				var pdbName = asmName + ".pdb";
				using (var pdbStream = LoadedAssembly.GetManifestResourceStream(pdbName))
				{
					if (pdbStream != null)
					{
						byte[] pdbData = new byte[pdbStream.Length];
						pdbStream.Read(pdbData, 0, pdbData.Length);
						return Assembly.Load(assemblyData, pdbData);
					}
				}
				// Without a symbols resource, the assembly is loaded from its bytes alone.
				return Assembly.Load(assemblyData);
			}
		}
	}
}
