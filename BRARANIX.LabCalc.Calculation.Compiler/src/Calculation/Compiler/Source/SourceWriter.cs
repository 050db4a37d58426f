using System;
using System.Collections.Generic;
using System.IO;


namespace BRARANIX.LabCalc.Calculation.Compiler.Source
{
  internal class SourceWriter
  {
    public  String PathToSources { get; private set; }
    private Dictionary<String, SourceOneFile> _setOfSection = new Dictionary<string, SourceOneFile>();

    internal static readonly string MainSectionName = "main";
    internal static readonly string AssemblySectionName= "Assembly";

    internal SourceWriter(String sourcePath)
    {
      PathToSources = sourcePath;
      // Creating the writer creates the folder if needed. It deletes the *.vb, *.tmp and *.dll
      // files at its top level, so a new writer always starts from an empty output.
      ClearSourceFolder();
    }



    /// <summary>
    ///		Добавить секцию и вернуть ссылку на нее
    /// </summary>
    /// <returns></returns>
    internal SourceOneFile AddSection(String section)
    {
      var sect = new SourceOneFile(section,PathToSources);
      // A second section with the same name replaces the first. After that, the first one's
      // streams are no longer reached by CloseBuffersStreams or Close.
      _setOfSection[section] = sect;
      return sect;
    }
    /// <summary>
    ///		Найти секцию
    /// </summary>
    /// <param name="section"></param>
    /// <returns></returns>
    private SourceOneFile GetSection(String section)
    {
      if (!_setOfSection.ContainsKey(section))
      {
        throw new Exception("Cannot find section with name "+section);
      }
      return _setOfSection[section];
    }

    /// <summary>
    ///		Добавить список импортированных пространст имен в секцию
    /// </summary>
    /// <param name="section"></param>
    /// <param name="namespace"></param>
    internal void AddImports(String section, String @namespace)
    {
      GetSection(section).AddImport(@namespace);
    }


    /// <summary>
    ///		Добавить строку исходного кода к  секции
    /// </summary>
    /// <param name="section"></param>
    /// <param name="line"></param>
    internal void AddSourceLineToSection(String section,string line)
    {
      GetSection(section).AddLine(line);
    }

    /// <summary>
    ///		Получить список всех секций
    /// </summary>
    /// <returns></returns>
    internal IEnumerable<SourceOneFile> AllSection()
    {
      foreach (var kv in _setOfSection)
      {
        yield return kv.Value;
      }
    }
    /// <summary>
    ///   Clears the source folder
    /// </summary>
    public void ClearSourceFolder(DirectoryInfo directory = null)
    {

      if (directory == null)
      {
        directory = new DirectoryInfo(PathToSources);
      }
      if (!Directory.Exists(directory.FullName))
      {
        Directory.CreateDirectory(directory.FullName);
      }
      foreach (var fileInfo in directory.GetFiles("*.vb"))
      {
        fileInfo.Delete();
      }
      foreach (var fileInfo in directory.GetFiles("*.tmp"))
      {
        fileInfo.Delete();
      }
      foreach (var fileInfo in directory.GetFiles("*.dll"))
      {
        fileInfo.Delete();
      }
    }
    /// <summary>
    ///		Закрыть все потоки
    /// </summary>
    internal void CloseBuffersStreams()
    {
      foreach (var kv in _setOfSection)
      {
        kv.Value.CloseBuffersStreams();
      }
    }

    /// <summary>
    /// 'Закрывает потоки секций и очищает список секций
    /// !!!После этого вызова можно только удалять
    ///    все остальные операции методы выбросят исключения
    /// </summary>
    internal void Close()
    {
      foreach (var kv in _setOfSection)
      {
        // Close throws on the first section whose stream is still open. In that case the list is
        // kept and the remaining sections are not checked.
        kv.Value.Close();
      }
      // After this, every member that uses the section list throws NullReferenceException.
      _setOfSection = null;
    }

    
  }
}
