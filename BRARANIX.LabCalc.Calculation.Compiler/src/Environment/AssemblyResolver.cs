/*
 * Resolves assemblies the runtime fails to find, as AppDomain.AssemblyResolve handlers.
 * OnAssemblyResolve looks under the application base directory combined with a deployment root. It
 * walks the relative folders in PathsToAssemblies in order and returns the first assembly that
 * GetResolvedAssembly accepts. OnEmbeddedAssemblyResolve first tries a "<name>.dll" resource in
 * LoadedAssembly and falls back to that file search. Both load a matching .pdb with the assembly
 * when one is present.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System;

namespace BRARANIX.LabCalc.Environment
{
  internal sealed class AssemblyResolver
  {
    private string pathToDeploymentRoot;
    private const string AssemblyFileExtension = ".dll";

    /// <summary>
    /// Sets the assembly containing an embedded assemblies
    /// </summary>
    public static Assembly LoadedAssembly  { private get; set; }
    /// <summary>
    /// Содержит список путей к сборкам
    /// </summary>
    public static readonly List<string> PathsToAssemblies = new List<string>
    {
      Path.Combine("Binary", "Shared", "CustomMath") + Path.DirectorySeparatorChar,
      Path.Combine("Binary", "Shared") + Path.DirectorySeparatorChar,
      "Binary" + Path.DirectorySeparatorChar
    };
    /// <summary>
    ///		Установка ващного режима
    /// </summary>
    public static string InstanceName
    {
      // Each set inserts "Data/<value>/" at the front, so it is searched before the Binary
      // folders; setting it again adds another entry rather than replacing the first.
      set
      {
        // Эта функция позволяет вести разработку и отладку линии, работающей от архива, производимого парнтером
        // Для этого нужно в настройках проекта добавить константу - имя инстанции
        // После этого код начинает искать дополнительные сборки парнтнера в папке Data\<имя инстанции>
        lock (PathsToAssemblies)
        {
          PathsToAssemblies.Insert(0, Path.Combine("Data", value) + Path.DirectorySeparatorChar);
        }
      }
    }

    public AssemblyResolver(string pathToDeploymentRoot)
    {
      this.pathToDeploymentRoot = pathToDeploymentRoot;
    }

    public Assembly OnAssemblyResolve(object sender, ResolveEventArgs e)
    {
      // If the deployment root is an absolute path, Path.Combine returns it unchanged.
      string temp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this.pathToDeploymentRoot);
      AssemblyName asmName;
      try
      {
        asmName = new AssemblyName(e.Name);
      }
      catch
      {
        // An unparsable name is left unresolved by returning null.
        return null;
      }

      Assembly asm = null;
      string fin = string.Empty;
      // The file searched for is the simple name plus ".dll", e.g. "MathLib" becomes
      // "MathLib.dll", unless the name already ends with it.
      if (asmName.Name.EndsWith(AssemblyFileExtension))
      {
        fin = asmName.Name;
      }
      else
      {
        fin = asmName.Name + AssemblyFileExtension;
      }


      foreach (var path in PathsToAssemblies)
      {
        var p = Path.Combine(temp, path);
        p = Path.GetFullPath(p);

        if (Directory.Exists(p))
        {
          // Each existing folder gets up to four searches, stopping at the first hit: its top
          // level, then all subfolders, first with versionStrict set and then without.
          asm = GetResolvedAssembly(p, fin, false, true, asmName);
          if (asm == null)
            asm = GetResolvedAssembly(p, fin, true, true, asmName);
          else
          {
            return asm;
          }
          if (asm == null)
            asm = GetResolvedAssembly(p, fin, false, false, asmName);
          else
          {
            return asm;
          }
          if (asm == null)
            asm = GetResolvedAssembly(p, fin, true, false, asmName);
          else
          {
            return asm;
          }
          if (asm != null)
            return asm;
        }

      }
      // Still null here when no folder produced a match.
      return asm;
    }

    public Assembly OnEmbeddedAssemblyResolve(object sender, ResolveEventArgs e)
    {
      Assembly assembly = null;
      assembly = this.GetResolvedEmbeddedAssembly(sender, e);
      if (assembly == null)
      {
        assembly = OnAssemblyResolve(sender, e);
      }
      return assembly;
    }

    private Assembly GetResolvedAssembly(string path, string searchPattern, bool allDirectories, bool versionStrict, AssemblyName asmName)
    {
      path = Path.GetFullPath(path);

      // The pattern is the exact file name, so the candidates are files of that name in this
      // folder or below it.
      var temp = Directory.GetFiles(path, searchPattern, allDirectories? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
      AssemblyName asmNameFound = null;
      // Every candidate is loaded before its name is compared, so one that does not match still
      // stays loaded in the domain.
      foreach (var tempAssm in temp)
      {
        //Пробуем сначал загрузить с отладочной информацией - если pdb нет загружаем обычным образом
        Assembly assmFound;
        // Loading from bytes together with the .pdb keeps debugging symbols; LoadFrom is used when
        // no .pdb lies beside the file.
        string pdbPath = tempAssm.Replace(AssemblyFileExtension, ".pdb");
        if (File.Exists(pdbPath))
        {
          var bufDll = File.ReadAllBytes(tempAssm);
          var bufPdb = File.ReadAllBytes(pdbPath);
          assmFound = Assembly.Load(bufDll, bufPdb);
        }
        else
        {
          assmFound = Assembly.LoadFrom(tempAssm);
        }
        
        // An exact full-name match (name, version, culture, public key token) is returned at once.
        if (asmName.FullName.Equals(assmFound.FullName))
          return assmFound;
                
        asmNameFound = new AssemblyName(assmFound.FullName);
                
       if (asmName.Name.Equals(asmNameFound.Name) && versionStrict? asmName.Version >= asmNameFound.Version : true)
        {
          return assmFound;
        }
      }

      return null;
    }

    private Assembly GetResolvedEmbeddedAssembly(object sender, ResolveEventArgs args)
    {
      // Without a LoadedAssembly set, only the file search can resolve the name.
      if (LoadedAssembly == null)
        return null;

      AssemblyName asmName = new AssemblyName(args.Name);
      string resourceName = asmName.Name + AssemblyFileExtension;

      using (Stream stream = LoadedAssembly.GetManifestResourceStream(resourceName))
      {
        // No resource of that name: returning null lets OnEmbeddedAssemblyResolve fall back to the
        // folders.
        if (stream == null)
        {
          return null;
        }

        byte[] assemblyData = new byte[stream.Length];
        stream.Read(assemblyData, 0, assemblyData.Length);

        //Пробуем найти сборку с отладочной информацией
        var pdbName = asmName.Name + ".pdb";
        using (Stream pdbStream = LoadedAssembly.GetManifestResourceStream(pdbName))
        {
          if (pdbStream != null)
          {
            //Успешно - обе сборки загружаем
            byte[] pdbData = new byte[pdbStream.Length];
            pdbStream.Read(pdbData, 0, pdbData.Length);
            return Assembly.Load(assemblyData, pdbData);
          }
        }

        //Отладчика нет - загружаем сборку без него
        return Assembly.Load(assemblyData);
      }
    }
  }
}
