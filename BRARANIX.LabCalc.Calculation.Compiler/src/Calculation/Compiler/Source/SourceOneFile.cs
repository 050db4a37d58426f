using BRARANIX.LabCalc.Environment.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BRARANIX.LabCalc.Calculation.Compiler.Source
{
  /// <summary>
  /// Expected call order: CreateBuffer, AddLine, CloseBuffersStreams, BeginWrite, WriteImports or
  /// WriteLine, WriteBuffer, EndWrite. The section body is buffered so that header lines can be
  /// written ahead of it later.
  /// </summary>
  internal class SourceOneFile
  {



    internal String _sectioName { get; private set; }
    /// <summary>
    ///		Полное имя файла исходного текста
    /// </summary>
    internal String SourceFileName { get; private set; }

    /// <summary>
    ///		Информация о файле исходного текста
    /// </summary>
    internal System.IO.FileInfo SourceFileInfo { get; private set; }

    /// <summary>
    ///		Путь к исходному тексты
    /// </summary>
    private String _pathToSources;
    /// <summary>
    ///		Поток для записи исходного текста
    /// </summary>
    private StreamWriter _sourceStream = null;

    /// <summary>
    ///		Имя временного файла
    /// </summary>
    private String _bufferFileName;

    /// <summary>
    ///		Поток для записи во временный файл
    /// </summary>
    private StreamWriter _bufferStream = null;

    /// <summary>
    ///		Размер буфера для чтения - записи
    /// </summary>
    private int MAX_BUFFER_SIZE = 16 * 1024;

    
    private List<string> _imports = new List<string>();
		/// <param name="sectionName"></param>
		/// <param name="sourcePath"></param>
		internal SourceOneFile(String sectionName,String sourcePath)
    {
      _sectioName = sectionName;
      _pathToSources = sourcePath;
    }

    /// <summary>
    ///		Инициализировать файл временный для текущей секции
    /// </summary>
    internal void CreateBuffer()
    {
      // Section names are turned into VB-safe names. Two sections that map to the same name share
      // one buffer file.
      String name = "buffer_" + XmlContentCorrector.GetCorrectVBName(_sectioName)+".tmp";
			_bufferFileName = Path.Combine(_pathToSources, name);
      // AppendText appends to an existing file, so an old buffer is deleted first. Otherwise its
      // content would be carried into this section.
      if (File.Exists(_bufferFileName)) File.Delete(_bufferFileName);
      var fi = new System.IO.FileInfo(_bufferFileName);
      _bufferStream = fi.AppendText();

    }

    /// <summary>
    ///		Добавить пространство имен для импорта в сборке
    /// </summary>
    /// <param name="assemblyNamespace"></param>
    internal void AddImport(String assemblyNamespace)
    {
      if (!_imports.Contains(assemblyNamespace))
      {
        _imports.Add(assemblyNamespace);
      }
    }

    /// <summary>
    ///		Добавить строку
    /// </summary>
    /// <param name="line"></param>
    internal void AddLine(String line)
    {
      // This throws NullReferenceException if CreateBuffer has not been called or the buffer is
      // already closed.
      _bufferStream.WriteLine(line);

    }
    /// <summary>
    ///		Закрыть потоки для чтения и для записи (буфера)
    /// </summary>
    internal void CloseBuffersStreams()
    {
      if (_bufferStream != null)
      {
        _bufferStream.Close();
        _bufferStream = null;

      }


    }
    /// <summary>
    ///		Открыть поток исходного кода и вписать в него
    ///		имена пространств имен
    /// </summary>
    /// <param name="fileName">Имя файла в котрый будет производиться запись исходного кода</param>
    internal void BeginWrite(String fileName)
    {
      SourceFileName = Path.Combine(_pathToSources, fileName); ; 
      SourceFileInfo = new System.IO.FileInfo(SourceFileName); ;
    }

    /// <summary>
    ///		Записать пространства имен - не используется 
    ///		в сборках для CalcSet(поскольку все секции попрто имеют одно пространство имен) - но 
    ///		для редактора уравнений исополльзуется
    /// </summary>
    internal void WriteImports()
    {
      if (_sourceStream == null)
      {
        // OpenWrite does not truncate the file. This relies on the target being absent, which
        // ClearSourceFolder ensures. UTF8 here writes a byte order mark.
        _sourceStream = new StreamWriter(SourceFileInfo.OpenWrite(), Encoding.UTF8);
      }

      foreach (var imp in _imports)
      {
        _sourceStream.WriteLine("Imports " + imp);
      }
    }


    /// <summary>
    ///		В исходный код записывается весь код из временного буфера. 
    /// </summary>
    internal void WriteBuffer()
    {
      if (_sourceStream == null)
      {
        throw new NullReferenceException(BRARANIX.LabCalc.Environment.Localizaton.Strings.Compiler_Sequence_of_method_calls_is_violated_there_is_no_previous_call_WriteHeader_or_WriteImports);
      }
      //'Закрывается потоки исходного кода
      _sourceStream.Close();
      _sourceStream = null;
      //'Закорытый поток  - дописывается к буферному Append
      AppendFile(_bufferFileName, SourceFileName);
      System.IO.File.Delete(_bufferFileName);
    }

      
    /// <summary>
    ///     Append one file to another
    /// </summary>
    /// <param name="file1"></param>
    /// <param name="file2"></param>
    /// <returns></returns>
    private void AppendFile(string file1, string file2)
    {
      using (var inputStream = File.OpenRead(file1))
      {
        using (var outputStream = new FileStream(file2, FileMode.Append, FileAccess.Write, FileShare.None))
        {
          // The file is copied raw in 16 KB chunks, so the buffer's UTF-8 bytes are appended
          // unchanged after the header.
          byte[] buffer = new byte[MAX_BUFFER_SIZE];
          int inputRead;
          while ((inputRead = inputStream.Read(buffer, 0, buffer.Length)) > 0)
          {
            outputStream.Write(buffer, 0, inputRead);
          }
				}
      }
    }

    /// <summary>
    ///		Записать строку в исходник
    /// </summary>
    /// <param name="line"></param>
    internal void WriteLine(String line)
    {
      if (_sourceStream == null)
      {
        _sourceStream = new StreamWriter(SourceFileInfo.OpenWrite(), Encoding.UTF8);
      }
      _sourceStream.WriteLine(line);
    }
    /// <summary>
    ///		Закрыть поток записи в исходник (очистить ссылаки)
    /// </summary>
    internal void EndWrite()
    {
      if (_sourceStream != null) _sourceStream.Close();
      _sourceStream = null;
    }
    /// <summary>
    ///		Закрыть потоки исходника и буфера или выбросить исключение
    /// </summary>
    internal void Close()
    {
      if (_sourceStream != null)
      {
        _sourceStream.Close();
        // The stream is closed first so the file is released, and then the incomplete write
        // sequence is reported.
        throw new InvalidOperationException(BRARANIX.LabCalc.Environment.Localizaton.Strings.Compiler_SourceStream_not_closed);
      }
      if (_bufferStream != null)
      {
        _bufferStream.Close();
        throw new InvalidOperationException(BRARANIX.LabCalc.Environment.Localizaton.Strings.Compiler_BufferStream_not_closed);

      }
    }


  }
}
