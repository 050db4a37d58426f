/*
 * Reads and writes tracker log files (.ltf), each holding a tree of sections, contexts and frames
 * for one test, instance and ssid. The static factories find or create the file and return a
 * TrackerFile whose FileNodeRoot tree mirrors it. CreateSection gives each section its own .lctmp
 * temp file, where frames are stored while the session runs. Close waits until no other closer
 * holds the file and creates an _Undefined marker; MergeInto then reads the existing file's full
 * tree, merges this instance's first section into it, recomputes offsets and results, writes
 * everything into the marker and renames it after the overall result. The remaining methods
 * convert headers and frame arguments to and from their BitConverter byte layouts.
 */
using BRARANIX.LabCalc.TestData.DataModel;
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Licensing;
using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace BRARANIX.LabCalc.Calculation.Tracker.File {
    /// <summary>
    /// The constructor is private, so instances come only from the static factories and from Close.
    /// Those set FullPathToFile and folderLocation, and FileNodeRoot must also be set before any
    /// instance member that reads the header or writes the file.
    /// </summary>
    public class TrackerFile : IDisposable
        {
        //Cайт содержит одну секцию – породившего его теста. Журнал содержит произвольное количество секций – тестов (под-тестов),  породивших данном объект

        // Секция(Section) содержит заголовок и произвольное множество контекстов (линий).
        //     Секция соответствует тесту, данной ссылкой от корневого узла начинается система тестов.
        //     Контекст(Context) – последовательность фреймов(или сообщений) логически относящихся к решению конкретной задачи или фрагменту алгоритма задачи.

        //          Фрейм или сообщение(MessageFrame) содержит уведомления пользователя или сообщения порожденные движком.Фреймы образуют поток сообщений для данного контекста
        //          Фрейм или зависимости(DependencyFrame) образуют поток зависимостей для данного контекста

        #region Static Const Fields

        private readonly uint magicKey = 123;

        //An unsigned 8-bit integer that contains the version number of the file format.
        private readonly byte version;

        #endregion

        #region Constructors
        /// <summary>
        /// Checks two license features and throws LabCalcException only when both checks fail; if
        /// either passes, construction succeeds even though the other left an error message.
        /// Failures are joined with ", ", and when neither check returned text the generic
        /// no-license message is used instead.
        /// </summary>
        private TrackerFile()
        {
            sectionList = new List<TrackerSection>();
            string error = string.Empty;
            string errorLocal = LicenseSupport.VerifyLabCalcLicense(3200, 3200, out bool result1);
            if (!String.IsNullOrEmpty(errorLocal))
            {
                errorLocal = String.Format(Strings.CouldNotVerifyLicenseKeyForFeature0Of1Reason2, 3200, "BRARANIX.LabCalc.Calculation.Tracker.File", errorLocal);
                error += errorLocal;
            }

            errorLocal = LicenseSupport.VerifyLabCalcLicense(3201, 3201, out bool result2);
            if (!String.IsNullOrEmpty(errorLocal))
            {
                errorLocal = String.Format(Strings.CouldNotVerifyLicenseKeyForFeature0Of1Reason2, 3201, "BRARANIX.LabCalc.Calculation.Tracker.File", errorLocal);
                // The comma is added only between messages, so a single failure gives its text
                // alone.
                error += String.IsNullOrEmpty(error) ? errorLocal : ", " + errorLocal;
            }

            if (!result1 && !result2 )
            {
                var mes = String.IsNullOrEmpty(error) ? String.Format(Strings.CannotStartAppBecauseNoReqLicenseFound, "BRARANIX.LabCalc.Calculation.Tracker.File", "3200, 3201") : error;
                throw new LabCalcException(mes, ConsoleExitCode.ERR_TESTSESSION_FORMAT_ERROR);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Host Software System Identification
        /// </summary>
        //Value assigned to a software system, which is used by a software system to be able to uniquely identify itself
        //when sending messages. The value is intended to be a proxy for an IP address and port number.
        public string Ssid { get { return FileNodeRoot.Data.Fileheader.Ssid; } }
        /// <summary>
        /// These header-backed properties read FileNodeRoot, so they are valid only while the tree
        /// exists; MergeInto sets it to null at the end of Close.
        /// </summary>
        public string InstanceName { get { return FileNodeRoot.Data.Fileheader.InstanceName; } }
        public string TestName { get { return FileNodeRoot.Data.Fileheader.TestName; } }

        public string FullPathToFile {get;private set;}
        public bool IsOpened{get;private set;}
        /// <summary>
        /// Casts the root header's status byte to ContextResult; while a file is being rewritten
        /// this reads Undefined.
        /// </summary>
        public ContextResult FileResult { get { return (ContextResult)FileNodeRoot.Data.Fileheader.Overallstatus; } }
        public byte FormatVersion { get { return FileNodeRoot.Data.Fileheader.Version; } }
        /// <summary>
        /// Returns the instance constant that CreateFileHeader writes and ReadHeaderFromTrackerFile
        /// compares against each file it opens.
        /// </summary>
        public UInt32 MagicKey { get { return magicKey; } }

        /// <summary>
        /// The root node has type File; its children are sections, their children are contexts and
        /// their children are frames. Its Data also holds the write cursor
        /// CurrentPositionTrackerFile, which all Write* methods share.
        /// </summary>
        internal TreeNode<Node> FileNodeRoot { get; set; }

        /// <summary>
        /// Updated to the type of the last section created or read, and used by FindContextFromUri
        /// to pick the section it searches.
        /// </summary>
        internal ApplicationType CurrentSectionAppType { get; set; }

        #endregion

        /// <summary>
        /// One TrackerSection per section node, added in the same order the nodes are added to
        /// FileNodeRoot.
        /// </summary>
        public IList<TrackerSection> Sections => sectionList;

        private IList<TrackerSection> sectionList;

        /// <summary>
        /// Refers to the last .lctmp file created by CreateSectionTempFile.
        /// </summary>
        private FileInfo tempFileName;

        /// <summary>
        /// Makes Dispose run its body only once.
        /// </summary>
        private bool disposing;

        /// <summary>
        /// Path of the _Undefined marker this instance created during Close. The finally block in
        /// Close deletes it unless MergeInto has set it to null after the marker became the output
        /// file.
        /// </summary>
        private string busyMarkerPath;

        /// <summary>
        /// Folder for section temp files and the search folder for Close; each factory sets it.
        /// </summary>
        private string  folderLocation;

        /// <summary>
        /// This flag determines external access rights to the file content.
        /// </summary>
        private bool IsReadOnly { get; set; }

        #region Methods

        /// <summary>
        /// Checks the keys in the order ssid, instance name, test name and returns the message for
        /// the first one missing. It then searches the tracker log folder and calls Open when a
        /// matching file exists, otherwise Create. An empty return means success; any exception
        /// becomes its message with the file name appended.
        /// </summary>
        public static string OpenOrCreate(string instanceName, string testName, string ssid, out TrackerFile trackerFile)
            {
            var error = string.Empty;
            trackerFile = null;
            if (string.IsNullOrEmpty(ssid))
                {
              error = Strings.TrackerWriter_MissingSSID;
              return error;
                }

            if (string.IsNullOrEmpty(instanceName))
                {
              error = Strings.TrackerWriter_MissingInstanceName;
              return error;
                }

            if (string.IsNullOrEmpty(testName))
                {
              error = Strings.TrackerWriter_MissingTestName;
              return error;
                }
            var trackerLogFolderFullName = String.Empty;
            try
              {
              var pathToTrackerLogFolder = Deployment.GetPathToTrackerLogFolder(instanceName, testName);
              // The folder is created when absent and checked again, so a folder that still cannot
              // be seen gives the no-directory message instead of an exception later.
              if (!Directory.Exists(pathToTrackerLogFolder))
                    {
                  Directory.CreateDirectory(pathToTrackerLogFolder);
                    }

              if (!Directory.Exists(pathToTrackerLogFolder))
                    {
                  error = String.Format(Strings.ExportNoDirectory, pathToTrackerLogFolder);
                   return error;
               }

              // For test "T1", instance "I1" and ssid "42" the pattern is "T1_I1_42*.ltf", which
              // matches the result file "T1_I1_42_Ok.ltf" and also a busy marker
              // "T1_I1_42_Undefined.ltf".
              var pattern = String.Join("_", new string[] {testName, instanceName, ssid}) + "*.ltf";
              foreach (var fullPref in Directory.GetFiles(pathToTrackerLogFolder, pattern))
                     {
                   // When several files match, the last one returned by Directory.GetFiles is
                   // kept.
                   trackerLogFolderFullName = fullPref;
                     }

              if (trackerLogFolderFullName == string.Empty)
                {
                // Any existing file for these keys would have matched the pattern, so this _Ok
                // name normally does not exist yet and Create runs.
                trackerLogFolderFullName = GetTrackerFileName(ssid,
                                    instanceName,
                                    testName,
                                    pathToTrackerLogFolder,ContextResult.Ok);
                }
                  

              // Open repeats the search itself and skips names containing Undefined, so when the
              // only match is a marker, Open reports that no file was found instead of creating
              // one.
              if (System.IO.File.Exists(trackerLogFolderFullName))
                    {
                   error = Open(instanceName, testName, ssid, out trackerFile);
                    }
              else
                    {
                   error = Create(instanceName, testName, ssid, out trackerFile);
                    }
              }
            catch (Exception ex)
              {
              error = ex.Message+ ", trackerFileName= " + trackerLogFolderFullName;
              }

            return error;
            }

        /// <summary>
        /// Creates or truncates the _Ok file for the keys and writes a fresh header at offset 0. It
        /// then parses those same bytes back into the root node, so the in-memory header matches
        /// the disk. The root starts with IsChanged false and no sections, so Close does nothing
        /// until CreateSection has run. Returns an empty string on success, otherwise a validation
        /// message or the exception text.
        /// </summary>
        public static string Create(string instanceName, string testName, string ssid, out TrackerFile trackerFile)
            {
            trackerFile = null;
            var error = string.Empty;
            if (string.IsNullOrEmpty(ssid))
                {
              error = Strings.TrackerWriter_MissingSSID;
              return error;
                }

            if (string.IsNullOrEmpty(instanceName))
                {
              error = Strings.TrackerWriter_MissingInstanceName;
              return error;
                }

            if (string.IsNullOrEmpty(testName))
                {
              error = Strings.TrackerWriter_MissingTestName;
              return error;
                }

            try
                {
              var pathToTrackerLogFolder = Deployment.GetPathToTrackerLogFolder(instanceName, testName);
              if (!Directory.Exists(pathToTrackerLogFolder))
                    {
                  Directory.CreateDirectory(pathToTrackerLogFolder);
                    }

              if (!Directory.Exists(pathToTrackerLogFolder))
                    {
                  error = String.Format(Strings.ExportNoDirectory, pathToTrackerLogFolder);
                  return error;
                    }



              var sessionFileName = GetTrackerFileName(ssid,
                                  instanceName,
                                  testName,
                                  pathToTrackerLogFolder,ContextResult.Ok);

              // FileMode.Create truncates an existing file. FileShare.ReadWrite lets
              // WriteTrackerFileHeader open its own handle while this stream is still open, and
              // the stream is closed once the header has been written.
              var fileStream = System.IO.File.Open(sessionFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
              trackerFile = new TrackerFile
              {
                IsOpened = true,
                folderLocation = pathToTrackerLogFolder,
                FullPathToFile = sessionFileName
              };
              trackerFile.FileNodeRoot = new TreeNode<Node>(new Node("RootNode", NodeType.File));
              trackerFile.FileNodeRoot.Data.IsChanged = false;
              // The header is built only from the three keys, and the file position after it
              // becomes the root's write cursor.
              var header = trackerFile.CreateFileHeader(instanceName,ssid,testName);
              trackerFile.WriteTrackerFileHeader(header);
              // For this fresh header ByteToFileHeader reads the status byte as 1, because
              // CreateFileHeader writes a two-byte value 1 at that position. The section count
              // reads as 0, from that value's high zero byte followed by three zero bytes of the
              // count.
              trackerFile.FileNodeRoot.Data.Fileheader =
                    trackerFile.ByteToFileHeader(header);
              // FolderLocation is not stored in the bytes, so it is set separately for Close to
              // fall back on.
              trackerFile.FileNodeRoot.Data.Fileheader.FolderLocation = pathToTrackerLogFolder;
              fileStream.Close();

            }
                  catch (Exception ex)
                {
                  error = ex.Message;

                }
                return error;
            }

        /// <summary>
        /// Opens an existing file by path for browsing. IsOpened stays false, and
        /// ReadBriefRootTreeFromFile builds section and context nodes and a TrackerSection for each
        /// section, but no frame nodes. A file whose status byte is Undefined is refused because
        /// ReadHeaderFromTrackerFile reports it busy and the brief read stops there. trackerFile is
        /// still returned on failure, possibly with an empty tree.
        /// </summary>
        public static string Open(string trackerFileName, out TrackerFile trackerFile)
        {
            var error = String.Empty;
            trackerFile = null;
            try
                {
                trackerFile = new TrackerFile
                  {
                    IsOpened = false,
                    folderLocation = Path.GetDirectoryName(trackerFileName),
                    FullPathToFile = trackerFileName
                  };
                // FileNodeRoot is always null right after construction, so a fresh root is always
                // created here.
                if (trackerFile.FileNodeRoot == null)
                    {
                    trackerFile.FileNodeRoot = new TreeNode<Node>(new Node("RootNode", NodeType.File));
                    }

                error = trackerFile.ReadBriefRootTreeFromFile();

            }

            catch (Exception ex)
            {
                error = ex.Message;


            }

            return error;

        }

        /// <summary>
        /// Continues a session on an existing file without loading its content. After finding the
        /// file, it gives the new instance an empty tree whose header is rebuilt from the arguments
        /// and marks it changed. Sections added afterwards are merged with what the file holds only
        /// when Close runs MergeInto.
        /// </summary>
        public static string Open(string instanceName,string testName, string ssid, out TrackerFile trackerFile)
            {
          var error = String.Empty;
          trackerFile = null;

          if (string.IsNullOrEmpty(ssid))
            {
          error = Strings.TrackerWriter_MissingSSID;
          return error;
            }

          if (string.IsNullOrEmpty(instanceName))
            {
          error = Strings.TrackerWriter_MissingInstanceName;
          return error;
            }

          if (string.IsNullOrEmpty(testName))
            {
          error = Strings.TrackerWriter_MissingTestName;
          return error;
            }
             
            try
                {
              var pathToTrackerLogFolder = Deployment.GetPathToTrackerLogFolder(instanceName, testName);
              if (!Directory.Exists(pathToTrackerLogFolder))
                    {
                  Directory.CreateDirectory(pathToTrackerLogFolder);
                    }

              if (!Directory.Exists(pathToTrackerLogFolder))
                    {
                  error = String.Format(Strings.ExportNoDirectory, pathToTrackerLogFolder);
                  return error;
                    }


                var pattern = String.Join("_",new string[] {testName, instanceName, ssid }) + "*.ltf";
            string sessionFileName=string.Empty;
            var sessionFullNames=Directory.GetFiles(pathToTrackerLogFolder, pattern);
            if (sessionFullNames.Length!=0)
            {

                foreach(var ses in sessionFullNames)
                { 
                   // Busy markers have Undefined in their name and are skipped; among the other
                   // matches the last one wins.
                   if (!ses.Contains(ContextResult.Undefined.ToString()))
                    {
                        sessionFileName = ses;
                    }

                }
            }
                    
              // With no usable match sessionFileName stays empty, File.Exists returns false for
              // it, and the not-found message is returned with trackerFile still null.
              if (!System.IO.File.Exists(sessionFileName))
                    {
                  return error = String.Format(Strings.Tracker_file_not_found_0,sessionFileName);
                    }

              trackerFile = new TrackerFile
              {
                IsOpened = true,
                folderLocation = pathToTrackerLogFolder,
                FullPathToFile = sessionFileName
              };
              if (trackerFile.FileNodeRoot == null)
              {
                trackerFile.FileNodeRoot = new TreeNode<Node>(new Node("RootNode", NodeType.File));
              }
              // IsChanged is set true here, but Close also needs at least one section before it
              // does anything.
              trackerFile.FileNodeRoot.Data.IsChanged = true;


               // The header is regenerated from the arguments rather than read from the file, so
               // the in-memory status byte and section count do not reflect the file on disk.
               var header = trackerFile.CreateFileHeader(instanceName, ssid,testName);
              trackerFile.FileNodeRoot.Data.Fileheader =
                    trackerFile.ByteToFileHeader(header);
              trackerFile.FileNodeRoot.Data.Fileheader.FolderLocation = pathToTrackerLogFolder;
            }

            catch (Exception ex)
                {
                  error = ex.Message;

                }

            return error;

            }

        /// <summary>
        /// Closes the file.
        /// * Finishes to write all buffered data into file.
        /// </summary>
        public string Close()
        {
            // Returns the non-empty text "File not changed" when there is nothing to merge, the
            // could-not-open message after an hour of waiting, a caught exception's message, or
            // MergeInto's result. An empty string means the file was rewritten under its final
            // name.
            string error = string.Empty;
            // Cleared first so the finally block deletes only a marker created during this call.
            busyMarkerPath = null;
            try
            {
                var mes = "Start file closing ";
                Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                // Without changes or without any section nothing is merged and no file is touched;
                // the instance is just marked closed.
                if (!FileNodeRoot.Data.IsChanged )
                {
                    IsOpened = false;
                    return error = $"File not changed";
                }
                if(FileNodeRoot.Children.Count ==0)
                {
                    IsOpened = false;
                    return error = $"File not changed";
                }

                // The keys come from the root header, which Open and Create filled from their
                // arguments.
                var testName = FileNodeRoot.Data.Fileheader.TestName;
                var instanceName = FileNodeRoot.Data.Fileheader.InstanceName;
                var ssid = FileNodeRoot.Data.Fileheader.Ssid;

                var sectionTmpToRemove = string.Empty;


                mes = "Continue  file closing " + testName + "_" + instanceName + "_" + ssid;
                Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);

                var pattern = String.Join("_",new string[] { testName,instanceName, ssid }) + "*.ltf";
                var pathToTrackerLogFolderTmp = string.Empty;
                // folderLocation is set by every factory, so the header's FolderLocation is used
                // only when the field is empty.
                if (string.IsNullOrEmpty(folderLocation))
                {
                    pathToTrackerLogFolderTmp = FileNodeRoot.Data.Fileheader.FolderLocation;

                }
                else
                {
                    pathToTrackerLogFolderTmp = folderLocation;
                }

                mes = "Continue  file closing  pathToTrackerLogFolderTmp " + pathToTrackerLogFolderTmp;
                Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);

                var trackerLogFolderFullNamePrefix = string.Empty;

                var headerx = new FileHeader();
                // headerx starts as Undefined so the do-while loops until a file with a settled
                // status is found and its marker has been created.
                headerx.Overallstatus = (byte)ContextResult.Undefined;

                byte[] headerC = null;
                // TickCount counts milliseconds, so the wait gives up once more than 3600000 ms,
                // one hour, has passed, and returns without merging.
                long start = System.Environment.TickCount;
                do
                {
                    if (System.Environment.TickCount > start + 3600000)
                    {
                        error = String.Format(Strings.Tracker_file_0_could_not_be_opened, pattern);

                        return error;
                    }

                    string[] fileNamePrefix2 = Directory.GetFiles(pathToTrackerLogFolderTmp, pattern);
                    mes = " Directory.GetFiles   " + pathToTrackerLogFolderTmp + " " + pattern;
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                    // More than one match means another file shares the prefix, such as the result
                    // file together with another closer's _Undefined marker, so this closer sleeps
                    // a second and lists the folder again.
                    if (fileNamePrefix2.Length > 1)
                    {
                        Thread.Sleep(1000);
                    }
                    else {
                        // With zero or one match, the one whose name does not end in Undefined.ltf
                        // becomes the candidate; with zero matches nothing is picked in this pass.
                        foreach (var currentFile in fileNamePrefix2)
                        {
                            if (currentFile != null)
                            {
                                mes = "currentFile " + currentFile;
                                Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);

                                if (!currentFile.Contains(ContextResult.Undefined + ".ltf"))
                                {
                                    trackerLogFolderFullNamePrefix = currentFile;
                                    mes = "trackerFileName " + trackerLogFolderFullNamePrefix;
                                    Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                                }
                            }
                        }
                        // No candidate yet, so wait a second and search again.
                        if(string.IsNullOrEmpty(trackerLogFolderFullNamePrefix))
                        {
                            Thread.Sleep(1000);
                        }
                        else
                        {
                            // The returned error is ignored here. For a file whose status byte is
                            // Undefined, ReadHeaderFromTrackerFile still fills headerC, so the
                            // parsed status stays Undefined and the loop continues.
                            error = ReadHeaderFromTrackerFile(trackerLogFolderFullNamePrefix, out headerC);

                            if (headerC != null)
                            {
                                headerx = ByteToFileHeader(headerC);
                            }
                            // Creating the empty _UNKNOWN file, only where none exists, marks the
                            // file as busy for other closers in the same folder.
                            if (headerx.Overallstatus != (byte)ContextResult.Undefined)
                            {
                                // This is the same _Undefined name that MergeInto later writes
                                // into, so a successful marker becomes the output file.
                                var markerPath = GetTrackerFileName(ssid, instanceName, testName, pathToTrackerLogFolderTmp, ContextResult.Undefined);
                                // CreateNew fails when the file already exists, so only one closer
                                // can create the marker. A closer that fails resets the status to
                                // Undefined, which keeps it looping until the marker is gone.
                                if (TryCreateBusyMarker(markerPath))
                                {
                                    busyMarkerPath = markerPath;
                                }
                                else
                                {
                                    headerx.Overallstatus = (byte)ContextResult.Undefined;
                                    Thread.Sleep(1000);
                                }
                            }
                        }
                    }
                }

                while (headerx.Overallstatus == (byte)ContextResult.Undefined);

                mes = " Found tracker file with name = "+ trackerLogFolderFullNamePrefix;
                Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);


                // A second instance on the found file. Its constructor repeats the license check,
                // and any exception it throws is caught below.
                var trackerFileIN = new TrackerFile
                {
                    IsOpened = true,
                    folderLocation = pathToTrackerLogFolderTmp,
                    FullPathToFile = trackerLogFolderFullNamePrefix
                };
                // sectionTmpToRemove is passed as an empty string; an assignment to it inside
                // MergeInto only changes MergeInto's own copy.
                error = MergeInto(trackerFileIN, ssid, pathToTrackerLogFolderTmp, trackerLogFolderFullNamePrefix, sectionTmpToRemove);

            }
            catch (Exception ex)
              {
              Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, ex.Message); 
                error = ex.Message;
              }
            finally
            {
                // Runs on every exit, including errors. On success MergeInto has already set
                // busyMarkerPath to null, because the marker was renamed into the result file.
                if (busyMarkerPath != null && System.IO.File.Exists(busyMarkerPath))
                {
                    System.IO.File.Delete(busyMarkerPath);
                }
            }
            return error;



        }

        /// <summary>
        /// The part of Close after the file on disk is opened as trackerFileIN: merges this
        /// instance's section into it and writes the result file.
        /// </summary>
        internal string MergeInto(TrackerFile trackerFileIN, string ssid, string pathToTrackerLogFolderTmp, string trackerLogFolderFullNamePrefix, string sectionTmpToRemove)
        {
            // Requires this instance's root to hold at least one section, which Close checks; only
            // the first section is merged. trackerFileIN must point at the existing tracker file.
            string error = string.Empty;
            string mes;
            FileStream fs;
                // A freshly constructed instance never has a root, so a new one is created here
                // for the read below.
                if (trackerFileIN.FileNodeRoot == null)
                {
                    trackerFileIN.FileNodeRoot = new TreeNode<Node>(new Node("RootNode", NodeType.File));
                }

                // A placeholder that is replaced by trackerFileIN's root once the file has been
                // read.
                var nodeForNextSection = new TreeNode<Node>(new Node("NodeForNextSection", NodeType.File));
                // The full read also creates frame nodes and records each frame's absolute offset
                // in the existing file, so MergeInto can copy them later; a read error aborts the
                // merge.
                error = trackerFileIN.ReadRootTreeFromFile();
                if (!String.IsNullOrEmpty(error))
                {
                    return error;
                }
                nodeForNextSection = trackerFileIN.FileNodeRoot;
                var sectionlocal = FileNodeRoot.Children.FirstOrDefault();
                var childrenSectionsExists = trackerFileIN.FileNodeRoot.Children;
                var sectioninFile = childrenSectionsExists.FirstOrDefault();
                bool exists = false;
                // The local section merges into the first file section with the same application
                // type.
                foreach (var sectionInFileX in childrenSectionsExists)
                {

                    if (sectionInFileX.Data.Sectionheader.Apptype == sectionlocal.Data.Sectionheader.Apptype)
                    {
                        exists = true;
                        sectioninFile = sectionInFileX;
                        break;

                    }

                }
                // No section of that type exists, so the local section is appended as the last
                // section; this root's children then become the merged list.
                if (!exists)
                {

                    nodeForNextSection.Children.Add(sectionlocal);
                    FileNodeRoot.Children = nodeForNextSection.Children;
                }
                else
                {
                    // A section of that type exists, so the local contexts are appended to it
                    // instead of adding a new section.
                    var sectionInFileChildens = sectioninFile.Children;
                    // Frames of a local context with the URI DummyContextForMergeSections continue
                    // the file section's last context. They are appended to it and tagged with the
                    // local temp file path, the target is marked IsMerged so the writer chooses a
                    // source file per frame, and the dummy context is removed.
                    var dummyInSectionLocall = sectionlocal.FindTreeNode(p => p.Data.Contextheader.UriName == "DummyContextForMergeSections");
                    if (dummyInSectionLocall != null && dummyInSectionLocall.Data.Contextheader.UriName == "DummyContextForMergeSections")
                    {
                        var sectionInFileChildenList = new List<TreeNode<Node>>(sectionInFileChildens);
                        string uriForMerge = string.Empty;
                        if (sectionInFileChildenList.Count>0)
                        {
                             var lastContextinFile= sectionInFileChildenList[sectionInFileChildenList.Count - 1];
                             uriForMerge = lastContextinFile.Data.Contextheader.UriName;
                        }

                        // If the file section has no contexts, uriForMerge stays empty and the
                        // lookup searches for an empty URI.
                        var curentcontextSameasDummy = sectioninFile.FindTreeNode(p => p.Data.Contextheader.UriName == uriForMerge);

                        if (curentcontextSameasDummy!= null)
                        {
                            foreach (var frameInDummycontext in dummyInSectionLocall.Children)
                            {
                                frameInDummycontext.Data.MovedFromSection = dummyInSectionLocall.Parent.Data.Sectionheader.SectionTempFileName;
                                frameInDummycontext.Data.IsMoved = true;
                                curentcontextSameasDummy.Children.Add(frameInDummycontext);

                            }
                            curentcontextSameasDummy.Data.MovedFromSection = dummyInSectionLocall.Parent.Data.Sectionheader.SectionTempFileName;
                            curentcontextSameasDummy.Data.IsMerged = true;
                            // The merged context's frame count becomes its new child count, which
                            // ContextHeaderToByte later writes.
                            curentcontextSameasDummy.Data.Contextheader.NumberofFrames = curentcontextSameasDummy.Children.Count;

                            sectionlocal.Children.Remove(dummyInSectionLocall);
                        }
                    }
                    // The remaining local contexts move to the file section. MovedFromSection
                    // records the temp file of their source section, so the writer reads their
                    // frames from there rather than from the old tracker file.
                    foreach (var context in sectionlocal.Children)
                    {
                        context.Data.MovedFromSection = context.Parent.Data.Sectionheader.SectionTempFileName;

                        context.Data.IsMoved = true;
                        sectioninFile.Children.Add(context);
                    }
                    // The offsets array is resized to the new context count so the offset loop
                    // below can fill one slot per context; the values are computed there.
                    sectioninFile.Data.Sectionheader.ContextsOffsets = new long[sectioninFile.Children.Count];
                    sectioninFile.Data.Sectionheader.NumberofContext = sectioninFile.Children.Count;

                    // The local temp file path is recorded so it can be deleted after the rewrite.
                    sectionTmpToRemove = sectionlocal.Data.Sectionheader.SectionTempFileName;

                    FileNodeRoot.Children = nodeForNextSection.Children;

                    error = string.Empty;

                }

                // The section count and offsets array are sized before FileHeaderToByte so the
                // computed header length matches the header finally written.
                if (FileNodeRoot.Children.Count > 0)
                {
                    FileNodeRoot.Data.Fileheader.NumOfSection = FileNodeRoot.Children.Count;
                    FileNodeRoot.Data.Fileheader.SectionOffsets = new long[FileNodeRoot.Data.Fileheader.NumOfSection];
                }
                var headerBytes = FileHeaderToByte(FileNodeRoot.Data.Fileheader);

                // Every section offset is measured from the end of this header.
                FileNodeRoot.Data.Fileheader.HeaderLenght = headerBytes.Length;
                long overallOffsetSections = 0;
                int numbersection = 0;
                // Results propagate upward by taking the larger byte value. For example, frames
                // with results 0 and 2 give the context 2, and the section takes the largest of
                // its contexts.
                foreach (var trSection in FileNodeRoot.Children)
                {
                    foreach (var trContext in trSection.Children)
                    {
                        foreach (var trFrame in trContext.Children)
                        {
                            trContext.Data.Contextheader.ContextResult = Math.Max(trContext.Data.Contextheader.ContextResult, trFrame.Data.Frameheader.FrameResult);
                        }
                        trSection.Data.Sectionheader.SectionResult = Math.Max(trSection.Data.Sectionheader.SectionResult, trContext.Data.Contextheader.ContextResult);

                    }

                }

                foreach(var trSectionWrite in FileNodeRoot.Children)
                       {
                    // Sections follow one another after the file header. With a 44-byte header and
                    // a first section 158 bytes long, SectionOffsets becomes [44, 202].
                    FileNodeRoot.Data.Fileheader.SectionOffsets[numbersection] = FileNodeRoot.Data.Fileheader.HeaderLenght + overallOffsetSections;

                    // Called here only for its length, which depends on the number of contexts but
                    // not on their offsets, so it is correct before the offsets are filled.
                    var tmp = SectionHeaderToByte(trSectionWrite.Data.Sectionheader, trSectionWrite.Data.AbsoluteOffset);


                    trSectionWrite.Data.Sectionheader.HeaderLenght = tmp.Length;
                    // Context offsets are relative to the section start, so the first context
                    // follows the section header directly.
                    long overallOffsetContexts = trSectionWrite.Data.Sectionheader.HeaderLenght;
                    int numberContext = 0;

                    foreach (var trContextWrite in trSectionWrite.Children)
                    {

                        // With a 40-byte section header (one context), this context's offset is
                        // 40.
                        trSectionWrite.Data.Sectionheader.ContextsOffsets[numberContext] = overallOffsetContexts;
                        // Called for its side effect of setting HeaderLenght; the bytes are
                        // produced again when writing.
                        ContextHeaderToByte(trContextWrite.Data.Contextheader);
                        long childContextLenght = trContextWrite.Data.Contextheader.HeaderLenght;
                        foreach (var trFrameWrite in trContextWrite.Children)
                        {
                            // A context's length is its header plus all its frames; a 30-byte
                            // header with frames of 38 and 50 bytes gives 118.
                            childContextLenght += trFrameWrite.Data.Frameheader.FrameLenght;
                            trContextWrite.Data.Contextheader.ContextResult = Math.Max(trContextWrite.Data.Contextheader.ContextResult, trFrameWrite.Data.Frameheader.FrameResult);
                        }
                        trContextWrite.Data.Contextheader.ContextLenght = childContextLenght;
                        overallOffsetContexts += trContextWrite.Data.Contextheader.ContextLenght;

                        numberContext++;
                       trSectionWrite.Data.Sectionheader.SectionResult = Math.Max(trSectionWrite.Data.Sectionheader.SectionResult, trContextWrite.Data.Contextheader.ContextResult);

                    }

                    // Section length is the header plus all contexts, for example 40 + 118 = 158,
                    // which moves the next section's offset on by that much.
                    trSectionWrite.Data.Sectionheader.SectionLenght = overallOffsetContexts;
                    overallOffsetSections += trSectionWrite.Data.Sectionheader.SectionLenght;

                    numbersection++;

                    // The file's overall status is the largest section result.
                    FileNodeRoot.Data.Fileheader.Overallstatus = Math.Max(FileNodeRoot.Data.Fileheader.Overallstatus, trSectionWrite.Data.Sectionheader.SectionResult);
                }

                //Rename the file
                var pathToTrackerLogFolder = Deployment.GetPathToTrackerLogFolder(InstanceName, TestName);
                // Creates the folder for these header keys; the output file itself goes to
                // pathToTrackerLogFolderTmp.
                if (!Directory.Exists(pathToTrackerLogFolder))
                {
                    Directory.CreateDirectory(pathToTrackerLogFolder);
                }

                if (!Directory.Exists(pathToTrackerLogFolder))
                {
                    error = String.Format(Strings.ExportNoDirectory, pathToTrackerLogFolder);
                    return error;
                }

                // The default result argument gives the _Undefined name, which during Close is the
                // marker this instance created.
                FullPathToFile = GetTrackerFileName(ssid,
                                        InstanceName,
                                        TestName,
                                        pathToTrackerLogFolderTmp);
                var trc = new System.IO.FileInfo(FullPathToFile);
                // An existing marker is truncated to zero bytes before the rewrite.
                if (trc.Exists)
                {
                    fs = trc.Create();
                    fs.Close();
                }


                // Запись хеадера и тела в файд
                //  1. добавляю такой же загооловок, но добавляю этому заголовку резалт
                var overallstatus = (ContextResult)FileNodeRoot.Data.Fileheader.Overallstatus;
                // The header is first written with status Undefined, so other readers treat the
                // file as busy until the final header replaces it.
                FileNodeRoot.Data.Fileheader.Overallstatus = (byte)(int)ContextResult.Undefined;
                var byteFileHeader = FileHeaderToByte(FileNodeRoot.Data.Fileheader);
                //перевали дерево

                WriteTrackerFileHeader(byteFileHeader);

                // Writes in tree order, one header after another at the shared cursor: each
                // section header, then each context header followed by its frames. This is the
                // order the offsets above were computed for.
                foreach (var section in FileNodeRoot.Children)
                {

                    byte[] sectionHeaderByte = null;
                    sectionHeaderByte = SectionHeaderToByte(section.Data.Sectionheader, section.Data.AbsoluteOffset);
                    WriteTrackerSectionHeader(sectionHeaderByte);

                    foreach (var context in section.Children)
                    {
                        var headerContextbyte = ContextHeaderToByte(context.Data.Contextheader);
                        WriteTrackerContextHeader(headerContextbyte);

                        foreach (var frame in context.Children)
                        {
                            // Frames come from the section's file by default: its temp file for a
                            // new section, the old tracker file for a section read from disk. A
                            // moved context uses its MovedFromSection, and a merged context
                            // chooses per frame, between a moved frame's own source and the
                            // section's file.
                            var tmpFile = section.Data.Sectionheader.SectionTempFileName;
                            if (context.Data.MovedFromSection != string.Empty)
                            {
                                tmpFile = context.Data.MovedFromSection;
                                if (context.Data.IsMerged)
                                {
                                    if (frame.Data.MovedFromSection != string.Empty)
                                    {
                                        tmpFile = frame.Data.MovedFromSection;

                                    }
                                    else
                                    {
                                        tmpFile = section.Data.Sectionheader.SectionTempFileName;

                                    }

                                }
                            }
                            // The frame is copied byte for byte, including its own header, from
                            // the recorded absolute offset.
                            var offset = frame.Data.Frameheader.OffsetInSectionTempfile;
                            byte[] tmp = ReadFrameFromSectionTempFile(tmpFile, offset);

                            WriteTrackerFrameHeader(tmp);

                        }

                    }
                }
                // A result that is still Undefined after merging is written as Ok, so the final
                // header and file name never read Undefined.
                if (overallstatus == ContextResult.Undefined)
                {
                    overallstatus = ContextResult.Ok;

                }

                FileNodeRoot.Data.Fileheader.Overallstatus = (byte)overallstatus;

                var byteFileHeaderRes = FileHeaderToByte(FileNodeRoot.Data.Fileheader);

                // Only the status byte differs from the first header, so the rewrite at offset 0
                // has the same length and leaves the sections after it intact.
                WriteTrackerFileHeader(byteFileHeaderRes);
                // The marker has become the output file, so Close's finally block must not delete
                // it.
                busyMarkerPath = null;


                // Temp files are deleted only after the copy loop, which reads frames from them.
                // Sections read from disk name the old tracker file here, so that file is removed
                // too.
                foreach (var section in FileNodeRoot.Children)
                {
                    FileInfo fi = new FileInfo(section.Data.Sectionheader.SectionTempFileName);
                    if (fi.Exists)
                    {
                        mes = "Deleting  file  " + section.Data.Sectionheader.SectionTempFileName;
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                        fi.Delete();
                    }
                }
                // Removes the old tracker file if the loop above did not already delete it.
                var tr = new System.IO.FileInfo(trackerLogFolderFullNamePrefix);
                if (tr.Exists)
                {
                    mes = "Deleting  file  " + trackerLogFolderFullNamePrefix;
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                    tr.Delete();


                }

                // The final name carries the overall result. Any file already at that name is
                // deleted next because FileInfo.MoveTo fails when the destination exists.
                trackerLogFolderFullNamePrefix = GetTrackerFileName(ssid,
                InstanceName,
                TestName,
                pathToTrackerLogFolderTmp,overallstatus);

                var tr1 = new System.IO.FileInfo(trackerLogFolderFullNamePrefix);
                if (tr1.Exists)
                {
                    mes = "Deleting  file  " + trackerLogFolderFullNamePrefix;
                    Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                    tr1.Delete();


                }

                // Holds the local section's temp file when it was merged into an existing section.
                if (sectionTmpToRemove != string.Empty)
                {
                    FileInfo fi2 = new FileInfo(sectionTmpToRemove);
                    if (fi2.Exists)
                    {

                        mes = "Deleting  file  " + sectionTmpToRemove;
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                        fi2.Delete();
                    }
                }

                FileInfo fileWriter = new FileInfo(FullPathToFile);
                // The rename turns the _Undefined file into the result file, which other closers
                // then see as the single match.
                fileWriter.MoveTo(trackerLogFolderFullNamePrefix);

                mes = "Stop  file closing. Output file is  " + trackerLogFolderFullNamePrefix;
                Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);



                // Deletes every context GetContextSlice reports for each section of both instances
                // before the trees are cleared.
                foreach (var context in Sections)
                {
                    IList<TrackerContext> traceSlice = null;
                    if (context != null)
                    {
                        context.GetContextSlice(0, context.ContextSize, out traceSlice);


                        foreach (TrackerContext trackerContext in traceSlice)
                        {
                            context.DeleteContext(trackerContext);
                        }


                    }
                }
            foreach (var trackerSection in trackerFileIN.Sections)
            {
                IList<TrackerContext> traceSlice2 = null;
                if (trackerSection != null)
                {
                        trackerSection.GetContextSlice(0, trackerSection.ContextSize, out traceSlice2);


                    foreach (TrackerContext trackerContext in traceSlice2)
                    {
                        trackerSection.DeleteContext(trackerContext);
                    }


                }
            }


            // Leaves the instance with no tree and empty section lists, so members that read
            // FileNodeRoot cannot be used after Close.
            IsOpened = false;
            FileNodeRoot.Data.IsChanged = false ;
            ClearTree(trackerFileIN.FileNodeRoot);
            ClearTree(FileNodeRoot);
            FileNodeRoot = null;
            trackerFileIN.FileNodeRoot = null;
            trackerFileIN.sectionList?.Clear();
            sectionList?.Clear();

            trackerFileIN = null;
            return error;
        }
        void ClearTree(TreeNode<Node> root)
        {
            // After each removal a fresh enumerator is taken, so no enumerator is used after its
            // collection has changed.
            IEnumerator<TreeNode<Node>> sections = root.Children.GetEnumerator();
            while (sections.MoveNext())
            {
                var sectionNode = sections.Current;
                IEnumerator<TreeNode<Node>> contexts = sectionNode.Children.GetEnumerator();
                while (contexts.MoveNext())
                {
                    var cont = contexts.Current;
                    IEnumerator<TreeNode<Node>> frames = cont.Children.GetEnumerator();
                    while (frames.MoveNext())
                    {
                        cont.Children.Remove(frames.Current);
                        frames = cont.Children.GetEnumerator();
                    }
                    sectionNode.Children.Remove(cont);
                    contexts = sectionNode.Children.GetEnumerator();
                }
                FileNodeRoot.Children.Remove(sectionNode);
                sections = FileNodeRoot.Children.GetEnumerator();
            }
        }
        /// <summary>
        /// Clears the section list and forces a garbage collection, waiting for pending finalizers.
        /// The disposing flag makes later calls do nothing. It does not write or close the tracker
        /// file.
        /// </summary>
        public void Dispose()
        {
            if (!disposing)
            {
                disposing = true;
                sectionList.Clear();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        #region Create/Delete
        /// <summary>
        /// Adds a section of the given application type and gives it a new temp file, whose header
        /// is written at once; frames for the section go to that file until Close merges it.
        /// Returns an empty string on success, otherwise the temp file error or the exception text
        /// with the path.
        /// </summary>
        public string CreateSection(ApplicationType appType, long sessionSeed, out TrackerSection sectionInfo)
        {
            sectionInfo = null;

            string error;
            // The temp file is created first, so a failure returns before the tree or the section
            // list changes.
            error = error = CreateSectionTempFile(appType, sessionSeed, out string tempFile);
            if (!String.IsNullOrEmpty(error))
            {
                return error;
            }


            try
            {
                if (FileNodeRoot != null)
                {

                    Node sectionNode = new Node(appType.ToString(), NodeType.Section);
                    sectionNode.Sectionheader.Apptype = appType;
                    sectionNode.Sectionheader.SessionSsid = sessionSeed;
                    sectionNode.Sectionheader.SectionTempFileName = tempFile;
                    sectionNode.Sectionheader.SectionLenght = 0;
                    sectionNode.Sectionheader.NumberofContext = 0;
                    // A new section starts Undefined with no contexts; MergeInto later raises the
                    // result to the largest context result.
                    sectionNode.Sectionheader.SectionResult = (byte)ContextResult.Undefined;
                    sectionNode.Sectionheader.RecentTransactionId = 0;
                    sectionNode.Sectionheader.ContextsOffsets = new long[0];
                    sectionNode.AbsoluteOffset = 0;

                    var tmpTrackerSection = FileNodeRoot.AddChild(sectionNode);
                    tmpTrackerSection.Data.IsChanged = true;


                    // With no contexts the header is 32 bytes (8 + 2 + 8 + 8 + 2 + 4), and
                    // SectionHeaderToByte raises SectionLenght from 0 to 32.
                    var header = SectionHeaderToByte(tmpTrackerSection.Data.Sectionheader, tmpTrackerSection.Data.AbsoluteOffset);
                    var fi2 = new FileInfo(tempFile);
                    // The header goes at the start of the temp file and frames are written after
                    // it; FileShare.ReadWrite lets other handles use the file at the same time.
                    using (var fileWriter = fi2.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        fileWriter.Write(header, 0, header.Length);
                        fileWriter.Close();
                    }
                    // The first free byte after the header, where later writes can start.
                    sectionNode.Sectionheader.SectionTempFileNameOffset = header.Length;
                }


                // The TrackerSection is told its data starts at offset 0 of its temp file.
                sectionInfo = new TrackerSection(this, appType, sessionSeed, tempFile, 0);
                // Makes this section the one FindContextFromUri searches.
                CurrentSectionAppType = appType;
                
                Sections.Add(sectionInfo);
                FileNodeRoot.Data.IsChanged = true;

            }
            catch (Exception ex)
            {
                // ToString includes the stack trace, so the message is longer than the ex.Message
                // used elsewhere.
                return ex.ToString() + ". tempFilePath= " + tempFile;
            }

            return string.Empty;
        }
        /// <summary>
        /// Returns an empty string and changes nothing.
        /// </summary>
        public string DeleteSection(TrackerSection section)
        {

            return string.Empty;
        }
        #endregion

        #region Read

        /// <summary>
        /// Reads the 8-byte length prefix at offset and then returns that many bytes starting from
        /// the same offset. The result is a whole frame, prefix included, in the layout
        /// FrameHeaderToByte produces.
        /// </summary>
        internal byte[] ReadFrameFromSectionTempFile(string path, long offset)
        {
            var fi = new FileInfo(path);

            using (var fileWriter = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                var bright = new byte[8];
                fileWriter.Seek((int)offset, SeekOrigin.Begin);
                fileWriter.Read(bright, 0, bright.Length);
                var length = BitConverter.ToInt64(bright, 0);
                fileWriter.Seek((int)offset, SeekOrigin.Begin);
                fileWriter.Position = offset;
                var frameByte = new Byte[length];
                fileWriter.Read(frameByte, 0, frameByte.Length);
                return frameByte;
            }

        }
        /// <summary>
        /// ArgData holds each argument as a 4-byte length and a body. For "Hi" followed by an empty
        /// text, ArgData is [2,0,0,0,'H','i',0,0,0,0]: the first body sits at index 4, and the
        /// second starts at 4 + 2 + 4 = 10 with length 0. The tag comes from FrameResult, not from
        /// an argument.
        /// </summary>
        internal void FrameHeaderToUserMessage(FrameHeader frameHeader, out Tuple<string, string, ContextResult> message)
        {
            int startIndex = 4;

            var arg1Byte = new byte[frameHeader.ArgLenght[0]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg1Byte, 0, arg1Byte.Length);
            var mesText = Encoding.UTF8.GetString(arg1Byte);

            // Moves past the first body and the next length prefix.
            startIndex = startIndex + arg1Byte.Length + 4;

            var arg2Byte = new byte[frameHeader.ArgLenght[1]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg2Byte, 0, arg2Byte.Length);
            var extmesText = Encoding.UTF8.GetString(arg2Byte);

            startIndex = startIndex + arg2Byte.Length + 4;

            ContextResult messageTag = (ContextResult)frameHeader.FrameResult;

            message = new Tuple<string, string, ContextResult>(mesText, extmesText, messageTag);
        }
        /// <summary>
        /// Uses the same two-argument layout as a user message. The first argument is a MessageTag
        /// name, and a name Enum.TryParse cannot parse gives the default tag.
        /// </summary>
        internal void FrameHeaderToStandartMessage(FrameHeader frameHeader, out Tuple<MessageTag, string, ContextResult> message)
        {
            int startIndex = 4;

            var arg1Byte = new byte[frameHeader.ArgLenght[0]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg1Byte, 0, arg1Byte.Length);
            var strMessageTag = Encoding.UTF8.GetString(arg1Byte);

            startIndex = startIndex + arg1Byte.Length + 4;

            var arg2Byte = new byte[frameHeader.ArgLenght[1]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg2Byte, 0, arg2Byte.Length);
            var extmesText = Encoding.UTF8.GetString(arg2Byte);

            startIndex = startIndex + arg2Byte.Length + 4;

            ContextResult messageResult = (ContextResult)frameHeader.FrameResult;

            MessageTag messageTag = default(MessageTag);
            Enum.TryParse(strMessageTag, out messageTag);

            message = new Tuple<MessageTag, string, ContextResult>(messageTag, extmesText, messageResult);
        }

        /// <summary>
        /// The first argument is the blob ChannelHeaderToByte builds: length-prefixed name, unit,
        /// type name and description, then the window's start index and length as length-prefixed
        /// 4-byte integers, then the length-prefixed values. Arguments 2 to 5 hold the start
        /// dimension, end dimension, extra text and result name, and an optional sixth argument
        /// holds the in-dump flag.
        /// </summary>
        internal void FrameHeaderToDumpChannel(FrameHeader frameHeader, out Tuple<Channel, int, int, String, ContextResult,bool> dumpChannel)
        {
            int startIndex = 4;
            dumpChannel = null;

            var arg1Byte = new byte[frameHeader.ArgLenght[0]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg1Byte, 0, arg1Byte.Length);
            int startArg = 0;
            var bright = new byte[4];
            Buffer.BlockCopy(arg1Byte, startArg, bright, 0, bright.Length);
            var channelNameLenght = BitConverter.ToInt32(bright, 0);
            startArg = startArg + bright.Length;

            var channelNameByte = new byte[channelNameLenght];
            Buffer.BlockCopy(arg1Byte, startArg, channelNameByte, 0, channelNameByte.Length);
            var channelName = Encoding.UTF8.GetString(channelNameByte);
            startArg = startArg + channelNameByte.Length;

            Buffer.BlockCopy(arg1Byte, startArg, bright, 0, bright.Length);
            var channelUnitLenght = BitConverter.ToInt32(bright, 0);
            startArg = startArg + bright.Length;

            var channelUnitByte = new byte[channelUnitLenght];
            Buffer.BlockCopy(arg1Byte, startArg, channelUnitByte, 0, channelUnitByte.Length);
            var channelUnit = Encoding.UTF8.GetString(channelUnitByte);
            startArg = startArg + channelUnitByte.Length;


            Buffer.BlockCopy(arg1Byte, startArg, bright, 0, bright.Length);
            var channelTypeLenght = BitConverter.ToInt32(bright, 0);
            startArg = startArg + bright.Length;

            var channelTypeByte = new byte[channelTypeLenght];
            Buffer.BlockCopy(arg1Byte, startArg, channelTypeByte, 0, channelTypeByte.Length);
            var strType = Encoding.UTF8.GetString(channelTypeByte);
            DataType channelType = default(DataType);
            // A type name that does not parse leaves the default DataType, which then decides
            // which value case runs.
            Enum.TryParse(strType, out channelType);
            startArg = startArg + channelTypeByte.Length;

            Buffer.BlockCopy(arg1Byte, startArg, bright, 0, bright.Length);
            var channelDescriprionLenght = BitConverter.ToInt32(bright, 0);
            startArg = startArg + bright.Length;

            var channelDescriprionByte = new byte[channelDescriprionLenght];
            Buffer.BlockCopy(arg1Byte, startArg, channelDescriprionByte, 0, channelDescriprionByte.Length);
            var channelDescriprion = Encoding.UTF8.GetString(channelDescriprionByte);
            startArg = startArg + channelDescriprionByte.Length;

            Buffer.BlockCopy(arg1Byte, startArg, bright, 0, bright.Length);
            var subVectorStartIndexSize = BitConverter.ToInt32(bright, 0);
            startArg = startArg + bright.Length;

            // The start index is stored as a 4-byte integer preceded by its own 4-byte length, so
            // the size read first is normally 4.
            var subVectorStartIndexByte = new byte[subVectorStartIndexSize];
            Buffer.BlockCopy(arg1Byte, startArg, subVectorStartIndexByte, 0, subVectorStartIndexByte.Length);
            var subVectorStartIndex = BitConverter.ToInt32(subVectorStartIndexByte, 0);
            startArg = startArg + subVectorStartIndexByte.Length;

            Buffer.BlockCopy(arg1Byte, startArg, bright, 0, bright.Length);
            var subVectorLenghtSize = BitConverter.ToInt32(bright, 0);
            startArg = startArg + bright.Length;

            var subVectorLenghtByte = new byte[subVectorLenghtSize];
            Buffer.BlockCopy(arg1Byte, startArg, subVectorLenghtByte, 0, subVectorLenghtByte.Length);
            var subVectorLenght = BitConverter.ToInt32(subVectorLenghtByte, 0);
            startArg = startArg + subVectorLenghtByte.Length;

            VectorBase subVector = null;


            // Values are decoded only for a positive window length; otherwise the channel's Vector
            // stays null.
            if (subVectorLenght > 0)
            {
                switch (channelType)
                {
                    case DataType.Boolean:
                        // Skips the 4-byte length prefix of the values blob; booleans take one
                        // byte each.
                        startArg = startArg + 4;


                        var subVectorBool = new Boolean[subVectorLenght];
                        for (int i = 0; i < subVectorLenght; i++)
                        {
                            // Stops at the end of the blob and leaves the remaining slots at their
                            // default values.
                            if ((startArg) >= arg1Byte.Length) break;
                            var bright1 = new byte[1];
                            Buffer.BlockCopy(arg1Byte, startArg, bright1, 0, bright1.Length);
                            var val = BitConverter.ToBoolean(bright1, 0);
                            subVectorBool[i] = val;
                            startArg = startArg + bright1.Length;
                        }
                        subVector = Channel.CreateVector(subVectorBool);

                        break;
                    case DataType.Int32:

                        // Int32 values take 4 bytes each after the skipped prefix.
                        startArg = startArg + 4;


                        var subVectorInt = new Int32[subVectorLenght];
                        for (int i = 0; i < subVectorLenght; i++)
                        {
                            if ((startArg) >= arg1Byte.Length) break;
                            var bright1 = new byte[4];
                            Buffer.BlockCopy(arg1Byte, startArg, bright1, 0, bright1.Length);
                            var val = BitConverter.ToInt32(bright1, 0);
                            subVectorInt[i] = val;
                            startArg = startArg + bright1.Length;
                        }
                        subVector = Channel.CreateVector(subVectorInt);
                        break;

                    case DataType.Double:

                        // Double values take 8 bytes each after the skipped prefix.
                        startArg = startArg + 4;


                        var subVectorDouble = new Double[subVectorLenght];
                        for (int i = 0; i < subVectorLenght; i++)
                        {
                            if ((startArg) >= arg1Byte.Length) break;
                            var bright1 = new byte[8];
                            Buffer.BlockCopy(arg1Byte, startArg, bright1, 0, bright1.Length);
                            var val = BitConverter.ToDouble(bright1, 0);
                            subVectorDouble[i] = val;
                            startArg = startArg + bright1.Length;
                        }
                        subVector = Channel.CreateVector(subVectorDouble);
                        break;


                    case DataType.String:

                        // Each string is a 4-byte UTF-8 byte count followed by its bytes, as
                        // ChannelHeaderToByte writes them.
                        var subVectorStr = new String[subVectorLenght];
                        startArg = startArg + 4;


                        for (int j = 0; j < subVectorLenght; j++)
                        {
                            if ((startArg) >= arg1Byte.Length) break;
                            var bright1 = new byte[4];
                            Buffer.BlockCopy(arg1Byte, startArg, bright1, 0, bright1.Length);
                            var val = BitConverter.ToInt32(bright1, 0);
                            startArg = startArg + bright1.Length;
                            if ((startArg) >= arg1Byte.Length) break;

                            var subVectorByteStr = new byte[val];
                            Buffer.BlockCopy(arg1Byte, startArg, subVectorByteStr, 0, subVectorByteStr.Length);
                            var stringval = Encoding.UTF8.GetString(subVectorByteStr);
                            subVectorStr[j] = stringval;
                            startArg = startArg + subVectorByteStr.Length;
                        }
                        subVector = Channel.CreateVector(subVectorStr);

                        break;

                }
            }

            // Back in the frame's argument list: skips the first body and the second argument's
            // prefix.
            startIndex = startIndex + arg1Byte.Length + 4;

            var arg2Byte = new byte[frameHeader.ArgLenght[1]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg2Byte, 0, arg2Byte.Length);
            var startDimension = BitConverter.ToInt32(arg2Byte, 0);
            startIndex = startIndex + arg2Byte.Length + 4;

            var arg3Byte = new byte[frameHeader.ArgLenght[2]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg3Byte, 0, arg3Byte.Length);
            var endDimension = BitConverter.ToInt32(arg3Byte, 0);
            startIndex = startIndex + arg3Byte.Length + 4;

            var arg4Byte = new byte[frameHeader.ArgLenght[3]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg4Byte, 0, arg4Byte.Length);
            var extmesText = Encoding.UTF8.GetString(arg4Byte);
            startIndex = startIndex + arg4Byte.Length + 4;

            var arg5Byte = new byte[frameHeader.ArgLenght[4]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg5Byte, 0, arg5Byte.Length);
            var strResult = Encoding.UTF8.GetString(arg5Byte);
            startIndex = startIndex + arg5Byte.Length + 4;

            ContextResult channelResult = ContextResult.Undefined;
            Enum.TryParse(strResult, out channelResult);
            var inDump = false;
            // Frames with only five arguments leave inDump false.
            if (frameHeader.NumberofArgs>5)
            {
                var arg6Byte = new byte[frameHeader.ArgLenght[5]];
                Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg6Byte, 0, arg6Byte.Length);
                inDump = BitConverter.ToBoolean(arg6Byte, 0);
                startIndex = startIndex + arg6Byte.Length + 4;


            }


            var chanal = new Channel("Unit")
            {
                Name = channelName,
                Unit = channelUnit,
                DataType = channelType,
                Description = channelDescriprion,
                Vector = subVector,

            };


            dumpChannel = new Tuple<Channel, int, int, String, ContextResult, bool>(chanal, startDimension, endDimension, extmesText, channelResult, inDump);
        }
        /// <summary>
        /// All three arguments are UTF-8 strings. The second is returned as-is, and the third is
        /// looked up as a context URI in the current section, giving null when none matches.
        /// </summary>
        internal void FrameHeaderToChildrenContext(FrameHeader frameHeader, out Tuple<String, TrackerContext> context)
        {

            int startIndex = 4;

            var arg1Byte = new byte[frameHeader.ArgLenght[0]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg1Byte, 0, arg1Byte.Length);
            var guid = Encoding.UTF8.GetString(arg1Byte);
            startIndex = startIndex + arg1Byte.Length + 4;

            var arg2Byte = new byte[frameHeader.ArgLenght[1]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg2Byte, 0, arg2Byte.Length);
            var uri = Encoding.UTF8.GetString(arg2Byte);
            startIndex = startIndex + arg2Byte.Length + 4;

            var arg3Byte = new byte[frameHeader.ArgLenght[2]];
            Buffer.BlockCopy(frameHeader.ArgData, startIndex, arg3Byte, 0, arg3Byte.Length);
            var uri1 = Encoding.UTF8.GetString(arg3Byte);
            startIndex = startIndex + arg3Byte.Length + 4;

            var contextChild = FindContextFromUri(uri1);
            context = new Tuple<String, TrackerContext>(uri, contextChild);

        }

        /// <summary>
        /// Writes 8-byte length, 8-byte transaction id, 2-byte id, then result and argument count
        /// as 2-byte shorts, followed by ArgData. The fixed part is 22 bytes, so a frame with 16
        /// bytes of ArgData gives 38 bytes.
        /// </summary>
        internal byte[] FrameHeaderToByte(FrameHeader header)
        {
            byte[] frameLenght = BitConverter.GetBytes(header.FrameLenght);
            byte[] frameTransactionId = BitConverter.GetBytes(header.FrameTransactionId);
            byte[] frameID = BitConverter.GetBytes(header.FrameID);
            byte[] frameResult = BitConverter.GetBytes((short)header.FrameResult);
            byte[] numberofArgs = BitConverter.GetBytes((short)header.NumberofArgs);



            byte[] tmp = new byte[frameLenght.Length + frameTransactionId.Length + frameID.Length + frameResult.Length + numberofArgs.Length + header.ArgData.Length];
            int startIndex = 0;
            Buffer.BlockCopy(frameLenght, 0, tmp, startIndex, frameLenght.Length);
            startIndex += frameLenght.Length;

            Buffer.BlockCopy(frameTransactionId, 0, tmp, startIndex, frameTransactionId.Length);
            startIndex += frameTransactionId.Length;

            Buffer.BlockCopy(frameID, 0, tmp, startIndex, frameID.Length);
            startIndex += frameID.Length;

            Buffer.BlockCopy(frameResult, 0, tmp, startIndex, frameResult.Length);
            startIndex += frameResult.Length;

            Buffer.BlockCopy(numberofArgs, 0, tmp, startIndex, numberofArgs.Length);
            startIndex += numberofArgs.Length;

            Buffer.BlockCopy(header.ArgData, 0, tmp, startIndex, header.ArgData.Length);

            return tmp;

        }
        /// <summary>
        /// Reads only length, transaction id and id, enough for the tree readers to place and
        /// classify a frame. Result and arguments keep their defaults, and input shorter than 18
        /// bytes gives null with a message.
        /// </summary>
        internal FrameHeader ByteToBriefFrameHeader(byte[] header, out string errorLocal)
        {
            errorLocal = string.Empty;

            FrameHeader frame = new FrameHeader();
            int startIndex = 0;
            try
            {
                var sizebyte = new byte[8];
                if (header.Length < startIndex + sizebyte.Length)
                {
                    errorLocal = "Invalid offset in frame header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, sizebyte, 0, 8);
                frame.FrameLenght = BitConverter.ToInt64(sizebyte, 0);
                startIndex += sizebyte.Length;

                var frameTransactionIdSize = new byte[8];
                if (header.Length < startIndex + frameTransactionIdSize.Length)
                {
                    errorLocal = "Invalid offset in frame header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, frameTransactionIdSize, 0, 8);
                frame.FrameTransactionId = BitConverter.ToInt64(frameTransactionIdSize, 0);
                startIndex += frameTransactionIdSize.Length;

                var frameIDSize = new byte[2];
                if (header.Length < startIndex + frameIDSize.Length)
                {
                    errorLocal = "Invalid offset in frame header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, frameIDSize, 0, 2);
                frame.FrameID = BitConverter.ToUInt16(frameIDSize, 0);
                startIndex += frameIDSize.Length;





            }
            catch (Exception ex)
            {
                errorLocal = ex.Message;
                return null;
            }
            return frame;
        }
        /// <summary>
        /// Parses the full layout FrameHeaderToByte writes. Each length check returns null with
        /// "Invalid offset in frame header " before a copy could read past the input.
        /// </summary>
        internal FrameHeader ByteToFrameHeader(byte[] header, out string errorLocal)
        {
            errorLocal = string.Empty;

            FrameHeader frame = new FrameHeader();
            int startIndex = 0;
            try
            {
                var sizebyte = new byte[8];
                if (header.Length < startIndex + sizebyte.Length)
                {
                    errorLocal = "Invalid offset in frame header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, sizebyte, 0, 8);
                frame.FrameLenght = BitConverter.ToInt64(sizebyte,0);
                startIndex += sizebyte.Length;

                var frameTransactionIdSize = new byte[8];
                if (header.Length < startIndex + frameTransactionIdSize.Length)
                {
                    errorLocal = "Invalid offset in frame header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, frameTransactionIdSize, 0, 8);
                frame.FrameTransactionId = BitConverter.ToInt64(frameTransactionIdSize, 0);
                startIndex += frameTransactionIdSize.Length;

                var frameIDSize = new byte[2];
                if (header.Length < startIndex + frameIDSize.Length)
                {
                    errorLocal = "Invalid offset in frame header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, frameIDSize, 0, 2);
                frame.FrameID = BitConverter.ToUInt16(frameIDSize, 0);
                startIndex += frameIDSize.Length;

                var frameResultSize = new byte[2];
                if (header.Length < startIndex + frameResultSize.Length)
                {
                    errorLocal = "Invalid offset in frame header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, frameResultSize, 0, 2);
                // Only the low byte of the 2-byte result is kept; the same holds for the argument
                // count below.
                frame.FrameResult = frameResultSize[0];
                startIndex += frameResultSize.Length;

                var numberofArgsSize = new byte[2];
                if (header.Length < startIndex + numberofArgsSize.Length)
                {
                    errorLocal = "Invalid offset in frame header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, numberofArgsSize, 0, 2);
                frame.NumberofArgs = numberofArgsSize[0];
                startIndex += numberofArgsSize.Length;
                // After the fixed fields this is 22, and the arguments start at this position.
                frame.HeaderLenght = startIndex;

                var byteIndex = 0;
                frame.ArgLenght = new Int32[frame.NumberofArgs];
                // ArgData is sized FrameLenght - 22 and receives each prefix and body in order,
                // giving the same layout CreateFrameHeader builds and the FrameHeaderTo* decoders
                // expect.
                frame.ArgData = new byte[frame.FrameLenght - startIndex];



                for (int i = 0; i < frame.NumberofArgs; i++)
                {
                    var arg = new byte[4];
                    if (header.Length < startIndex + arg.Length)
                    {
                        errorLocal = "Invalid offset in frame header ";
                        return null;
                    }
                    Buffer.BlockCopy(header, startIndex, arg, 0, arg.Length);
                    frame.ArgLenght[i] = BitConverter.ToInt32(arg, 0);
                    Buffer.BlockCopy(arg, 0, frame.ArgData, byteIndex, arg.Length);
                    
                    byteIndex += arg.Length;

                    startIndex += arg.Length;

                    var argBody = new byte[ frame.ArgLenght[i]];
                    if (header.Length < startIndex + argBody.Length)
                    {
                        errorLocal = "Invalid offset in frame header ";
                        return null;
                    }
                    Buffer.BlockCopy(header, startIndex, argBody, 0, frame.ArgLenght[i]);
                    Buffer.BlockCopy(argBody, 0, frame.ArgData, byteIndex, frame.ArgLenght[i]);
                    byteIndex += frame.ArgLenght[i];

                    startIndex += frame.ArgLenght[i];
                }
            }
            catch (Exception ex)
            {
                errorLocal = ex.Message;
                return null;
            }
            return frame;
        }

        /// <summary>
        /// Writes the bytes at the given offset of a section temp file and returns the position
        /// after them, so consecutive writes can continue from there.
        /// </summary>
        internal long WriteTrackerFrameHeaderToSectionTmp(string pathToSectionTmp, long offset, byte[] header)
       {
            var fi = new FileInfo(pathToSectionTmp);

            using (var fileWriter = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fileWriter.Seek(offset, SeekOrigin.Begin);
                fileWriter.Write(header, 0, header.Length);
                return fileWriter.Position;
            }

        }

        /// <summary>
        /// Layout: 8-byte length, 2-byte type, 8-byte transaction id, 2-byte result of which only
        /// the low byte is kept, 4-byte frame count, 4-byte URI length and the URI in UTF-8. The
        /// URI "ab" gives HeaderLenght 30; input that is too short gives null with a message.
        /// </summary>
        internal ContextHeader ByteToContextHeader(byte[] header, out string errorLocal)
        {
            var context = new ContextHeader();
            errorLocal = string.Empty;
            int startIndex = 0;
            try
            {
                var contextLenghtSize = new byte[8];
                if (header.Length < startIndex + contextLenghtSize.Length)
                {
                    errorLocal = "Invalid offset in context header ";
                    return null;
                }
                System.Buffer.BlockCopy(header, startIndex, contextLenghtSize, 0, 8);
                context.ContextLenght = System.BitConverter.ToInt64(contextLenghtSize, 0);
                startIndex += contextLenghtSize.Length;

                var contexttypeSize = new byte[2];
                if (header.Length < startIndex + contexttypeSize.Length)
                {
                    errorLocal = "Invalid offset in context header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, contexttypeSize, 0, 2);
                context.Contexttype = (ContextType)System.BitConverter.ToUInt16(contexttypeSize, 0);
                startIndex += contexttypeSize.Length;

                var ContextTIDSize = new byte[8];
                if (header.Length < startIndex + ContextTIDSize.Length)
                {
                    errorLocal = "Invalid offset in context header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, ContextTIDSize, 0, 8);
                context.ContextTID = System.BitConverter.ToInt64(ContextTIDSize, 0);
                startIndex += ContextTIDSize.Length;

                var ContextResultSize = new byte[2];
                if (header.Length < startIndex + ContextResultSize.Length)
                {
                    errorLocal = "Invalid offset in context header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, ContextResultSize, 0, ContextResultSize.Length);
                context.ContextResult = ContextResultSize[0];
                startIndex += ContextResultSize.Length;

                var numFramesSize = new byte[4];
                if (header.Length < startIndex + numFramesSize.Length)
                {
                    errorLocal = "Invalid offset in context header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, numFramesSize, 0, 4);
                context.NumberofFrames = BitConverter.ToInt32(numFramesSize, 0);
                startIndex += numFramesSize.Length;

                var uriNameLenghtSize = new byte[4];
                if (header.Length < startIndex + uriNameLenghtSize.Length)
                {
                    errorLocal = "Invalid offset in context header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, uriNameLenghtSize, 0, 4);
                context.UriLenght = BitConverter.ToInt32(uriNameLenghtSize, 0);
                startIndex += uriNameLenghtSize.Length;

                var uriNameSize = new byte[context.UriLenght];
                if (header.Length < startIndex + uriNameSize.Length)
                {
                    errorLocal = "Invalid offset in context header ";
                    return null;
                }
                Buffer.BlockCopy(header, startIndex, uriNameSize, 0, context.UriLenght);
                context.UriName = Encoding.UTF8.GetString(uriNameSize);
                startIndex += uriNameSize.Length;

                context.HeaderLenght = startIndex;
            }
            catch (Exception ex)
            {
                errorLocal = ex.Message;
                return null;
            }
            return context;
        }
        /// <summary>
        /// Reads the 8-byte frame length at offset inside a context block and copies that many
        /// bytes from the same offset. The length must be between 0 and the block size and below
        /// uint.MaxValue; otherwise null is returned with a message.
        /// </summary>
        internal byte[] ReadFrameFromContext(byte[] context, int offset, out string error)
        {
            error = string.Empty;

            try
            {           
                byte[] frame = null;
                // read frame size
                byte[] frameSizeBytes = new byte[8];

                if (offset > context.Length)
                {
                    error = "Property offset  exceeded context lenght " + context.Length.ToString();
                    return frame;
                }
                System.Buffer.BlockCopy(context, offset, frameSizeBytes, 0, frameSizeBytes.Length);
                Int64 frameSize = System.BitConverter.ToInt64(frameSizeBytes, 0);

                if (frameSize > context.Length)
                {
                    error = "Frame size exceeded context size  " + frameSize.ToString();
                    return frame;
                }
                if (frameSize < 0)
                {
                    error = "Negative frame lenght  " + frameSize.ToString();
                    return frame;

                }
                if (frameSize >= UInt32.MaxValue)
                {
                    error = "Frame size exceeded uint.MaxValue " + frameSize.ToString();
                    return frame;
                }
                frame = new byte[frameSize];
                System.Buffer.BlockCopy(context, offset, frame, 0, frame.Length);
                return frame;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return null;
            }

        }
        /// <summary>
        /// Despite its name, this returns the whole length-prefixed context block starting at
        /// offset, header and frames, from the section's file. A length that is at least the file
        /// length, negative or at least uint.MaxValue gives null with a message.
        /// </summary>
        internal byte[] ReadContextHeaderFromFile(SectionHeader header, long offset, out string error)
        {


            // executing assembly(i.e. Core driver dll) should have WriteControl or ReadAndWrite Access to file!!!
            var fi = new System.IO.FileInfo(header.SectionTempFileName);
            error = string.Empty;
            byte[] containerContextsHeader = null;
            using (var fileWriter = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                try
                {

                    if (offset > fileWriter.Length)
                    {
                        error = "Context offset  exceeded file lenght " + fileWriter.Length.ToString();
                        return containerContextsHeader;
                    }
                    // read frame size
                    byte[] frameSizeBytes = new byte[8];
                    fileWriter.Seek((int)offset, SeekOrigin.Begin);
                    fileWriter.Read(frameSizeBytes, 0, frameSizeBytes.Length);
                    Int64 frameSize = BitConverter.ToInt64(frameSizeBytes, 0);

                    if (frameSize >= fileWriter.Length)
                    {
                        error = "Context size exceeded file lenght " + frameSize.ToString();
                        return containerContextsHeader;
                    }
                    if (frameSize < 0)
                    {
                        error = "Negative context lenght " + frameSize.ToString();
                        return containerContextsHeader;
                    }
                    if (frameSize >= UInt32.MaxValue)
                    {
                        error = "Context size exceeded uint.MaxValue " + frameSize.ToString();
                        return containerContextsHeader;
                    }
                    fileWriter.Seek((int)offset, SeekOrigin.Begin);
                    fileWriter.Position = offset;
                    containerContextsHeader = new Byte[frameSize];
                    fileWriter.Read(containerContextsHeader, 0, containerContextsHeader.Length);
                    return containerContextsHeader;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return null;
                }
                finally
                {
                    fileWriter.Close();
                }
            }

        }
        /// <summary>
        /// Reads a length-prefixed block at offset from tf's tracker file; no bounds are checked on
        /// the stored length.
        /// </summary>
        internal byte[] ReadContextFromFile(TrackerFile tf, ContextHeader header, long offset)
        {


            // executing assembly(i.e. Core driver dll) should have WriteControl or ReadAndWrite Access to file!!!
            var fi = new FileInfo(tf.FullPathToFile);
            // to make sure that concurrent threads will be able to write safe, each thread gets a new instance of file writer
            //before writing data.
            using (var fileWriter = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                var wright = new byte[8];
                fileWriter.Seek((int)offset, SeekOrigin.Begin);
                fileWriter.Read(wright, 0, wright.Length);
                var length = BitConverter.ToInt64(wright, 0);
                fileWriter.Seek((int)offset, SeekOrigin.Begin);
                fileWriter.Position = offset;
                var containerContextsHeader = new Byte[length];
                fileWriter.Read(containerContextsHeader, 0, containerContextsHeader.Length);
                return containerContextsHeader;
            }

        }

        /// <summary>
        /// Builds ArgData as a 4-byte length and the bytes for each argument, then sets FrameLenght
        /// to the 22-byte fixed part plus ArgData. For arguments of 5 and 3 bytes, ArgData is 4 + 5
        /// + 4 + 3 = 16 bytes and FrameLenght is 38. The argument count is stored in a byte, and
        /// the id starts at 0.
        /// </summary>
        internal string CreateFrameHeader(List<byte[]> frameArgs,
            ContextResult messageResult, 
            long messageTransactionId,
            out FrameHeader frameHeader)
        {

            frameHeader = new FrameHeader();
            frameHeader.FrameID = 0;
            frameHeader.FrameTransactionId = messageTransactionId;
            frameHeader.FrameResult = (byte)messageResult;
            frameHeader.NumberofArgs = (byte)frameArgs.Count;
            frameHeader.ArgLenght = new Int32[frameHeader.NumberofArgs];

            Int32 i = 0;
            Int32 length = 0;
            foreach (var frameArg in frameArgs)
            {
                frameHeader.ArgLenght[i] = frameArg.Length;
                // Each argument adds its length plus 4 bytes for its prefix.
                length = length + frameArg.Length + 4;
                i++;
            }
            frameHeader.ArgData = new byte[length];

            byte[] tmp;


           i = 0;
            var byCopy=0;


            foreach (var frameArg in frameArgs)
            {


                tmp = new byte[4];
                tmp = BitConverter.GetBytes(frameHeader.ArgLenght[i]);

                Buffer.BlockCopy(tmp, 0, frameHeader.ArgData, byCopy, tmp.Length);
                byCopy = byCopy + tmp.Length;

                tmp = new byte[frameHeader.ArgLenght[i]];
                Buffer.BlockCopy(frameArg, 0, frameHeader.ArgData, byCopy, tmp.Length);
                byCopy = byCopy + tmp.Length;

                i++;

            }


            #region Сборка Фрейма
            // FrameLenght is still 0 here; only the sizes of these buffers matter for the total.
            byte[] frameLenght = BitConverter.GetBytes(frameHeader.FrameLenght);
            byte[] frameTransactionId = BitConverter.GetBytes(frameHeader.FrameTransactionId);
            byte[] frameID = BitConverter.GetBytes(frameHeader.FrameID);
            byte[] frameResult = BitConverter.GetBytes((short)frameHeader.FrameResult);
            byte[] numberofArgs = BitConverter.GetBytes((short)frameHeader.NumberofArgs);


            byte[] tmpFrame = new byte[frameLenght.Length + frameTransactionId.Length + frameID.Length + frameResult.Length + numberofArgs.Length + frameHeader.ArgData.Length];

            frameHeader.FrameLenght = tmpFrame.Length;
            return string.Empty;



            #endregion

        }

        /// <summary>
        /// Serializes a channel and a window of its vector into the blob FrameHeaderToDumpChannel
        /// reads. A window past the end is shifted back: size 10, start 8, length 5 becomes start
        /// 5. A length larger than the vector is cut: size 3, start 0, length 5 first gives start
        /// -2, raised to 0, then length 3.
        /// </summary>
        internal byte[] ChannelHeaderToByte(Channel channel, int startindex, int length, bool faultyFlag)
        {
            var channelHeader = new ChannelHeader();
            channelHeader.ChannelName = channel.Name;
            channelHeader.ChannelUnit = channel.Unit;
            channelHeader.Type = channel.DataType;
            channelHeader.ChannelDescription = channel.Description;
            if(channel.Vector!= null)
            {
                if(channel.Vector.Size< length+ startindex)
                {
                    startindex = channel.Vector.Size - length;
                    if (startindex < 0)
                    {
                        startindex = 0;
                    }



                }

                if (channel.Vector.Size < length)
                {
                    length = channel.Vector.Size;
                    

                }
            }
            channelHeader.SubVectorStartIndex = startindex;
            channelHeader.SubVectorLenght = length;

            // With faultyFlag set, the whole vector is written whatever window was asked for.
            if(faultyFlag && channel.Vector != null)
            {
                channelHeader.SubVectorStartIndex = 0;
                channelHeader.SubVectorLenght = channel.Vector.Size;

            }



            var length1 = 0;
            Byte[] tmp = null;
            if (channel.Vector != null)
            {
                // The value blob is built only when the clamped request length is positive, even
                // when faultyFlag widened the window.
                if (length > 0)
                {
                    switch (channel.DataType)
                    {
                        case DataType.Boolean:




                            // Booleans take one byte each, so the blob length equals the value
                            // count.
                            var subVector2 = (channel.Vector as TypedVectorBase<bool>).GetSubarray(channelHeader.SubVectorStartIndex, channelHeader.SubVectorLenght);


                            if (subVector2 != null)
                            {
                                channelHeader.SubVector = Channel.CreateVector(subVector2);

                                length1 = subVector2.Length ;

                                tmp = new byte[length1 ];

                                int indexBool = 0;
                                foreach (var i in subVector2)
                                {
                                    if (i != null)
                                    {
                                        var tmpMessage = new byte[1];
                                        tmpMessage = BitConverter.GetBytes(i);

                                        Buffer.BlockCopy(tmpMessage, 0, tmp, indexBool, tmpMessage.Length);
                                        indexBool = indexBool + tmpMessage.Length;

                                    }
                                }

                            }

                            break;
                        case DataType.Int32:




                            var subVector = (channel.Vector as TypedVectorBase<Int32>).GetSubarray(channelHeader.SubVectorStartIndex, channelHeader.SubVectorLenght);


                            if (subVector != null)
                            {
                                channelHeader.SubVector = Channel.CreateVector(subVector);

                                // Int32 values take 4 bytes each, so 2 values give an 8-byte blob.
                                length1 = 4 * subVector.Length;

                                tmp = new byte[length1];

                                int i = 0;
                                foreach (var message in subVector)
                                {
                                    if (message != null)
                                    {
                                        var tmpMessage = new byte[4];
                                        tmpMessage = BitConverter.GetBytes(message);

                                        Buffer.BlockCopy(tmpMessage, 0, tmp, i, tmpMessage.Length);
                                        i = i + tmpMessage.Length;

                                    }
                                }

                            }

                            break;

                        case DataType.Double:




                            var subVector1 = (channel.Vector as TypedVectorBase<double>).GetSubarray(channelHeader.SubVectorStartIndex, channelHeader.SubVectorLenght);


                            if (subVector1 != null)
                            {
                                channelHeader.SubVector = Channel.CreateVector(subVector1);

                                // Double values take 8 bytes each.
                                length1 = 8 * subVector1.Length;

                                tmp = new byte[length1];

                                int i = 0;
                                foreach (var message in subVector1)
                                {
                                    if (message != null)
                                    {
                                        var tmpMessage = new byte[8];
                                        tmpMessage = BitConverter.GetBytes(message);

                                        Buffer.BlockCopy(tmpMessage, 0, tmp, i, tmpMessage.Length);
                                        i = i + tmpMessage.Length;

                                    }
                                }

                            }

                            break;
                        case DataType.String:



                            var subVector5 = (channel.Vector as TypedVectorBase<String>).GetSubarray(channelHeader.SubVectorStartIndex, channelHeader.SubVectorLenght);


                            if (subVector5 != null)
                            {
                                channelHeader.SubVector = Channel.CreateVector(subVector5);
                                int i = 0;
                                // The string case makes two passes: the first sums each string's
                                // UTF-8 byte count plus 4 to size the buffer, the second writes
                                // the 4-byte count and the bytes; null strings are skipped in
                                // both.
                                foreach (var message in subVector5)
                                {
                                    if (message != null)
                                    {
                                        length1 = length1 + Encoding.UTF8.GetByteCount(message) + 4;
                                    }
                                }

                                tmp = new byte[length1];

                                i = 0;
                                foreach (var message in subVector5)
                                {
                                    if (message != null)
                                    {
                                        var tmpMessage1 = new byte[4];
                                        tmpMessage1 = BitConverter.GetBytes(Encoding.UTF8.GetByteCount(message));
                                        Buffer.BlockCopy(tmpMessage1, 0, tmp, i, tmpMessage1.Length);
                                        i = i + tmpMessage1.Length;

                                        var tmpMessage = new byte[message.Length];
                                        tmpMessage = Encoding.UTF8.GetBytes(message);

                                        Buffer.BlockCopy(tmpMessage, 0, tmp, i, tmpMessage.Length);
                                        i = i + tmpMessage.Length;
                                    }
                                }

                            }
                            break;

                        default:
                            channelHeader.SubVector = null;
                            break;
                    }
                }
            }

            // Argument order matches the decoder: name, unit, type name, description, start and
            // length as 4-byte integers, and the values blob only when one was built.
            var args = new List<byte[]>
            {
                Encoding.UTF8.GetBytes(channelHeader.ChannelName),
                Encoding.UTF8.GetBytes(channelHeader.ChannelUnit),
                Encoding.UTF8.GetBytes(channelHeader.Type.ToString()),
                Encoding.UTF8.GetBytes(channelHeader.ChannelDescription),
                BitConverter.GetBytes(channelHeader.SubVectorStartIndex),                
                BitConverter.GetBytes(channelHeader.SubVectorLenght),};

            if(tmp != null)
            {
                args.Add(tmp);
            
            }

            // The blob is every argument with a 4-byte length prefix. For name "a", empty unit,
            // type "Int32", empty description and two Int32 values, that is 1 + 0 + 5 + 0 + 4 + 4
            // + 8 bytes plus 7 prefixes of 4, 50 bytes in all.
            int argIndex = 0;
            var argsLength = 0;
            foreach (var arg in args)
            {
                argsLength = argsLength + arg.Length + 4;
                argIndex++;
            }

            var bytesChannel = new byte[argsLength];
            argIndex = 0;
            int startIndex = 0;
            foreach (var arg in args)
            {

                
                byte[] leght2 = new byte[4];
                leght2 = BitConverter.GetBytes(arg.Length);
                Buffer.BlockCopy(leght2, 0, bytesChannel, startIndex, leght2.Length);
                startIndex = startIndex + leght2.Length;

                Buffer.BlockCopy(arg, 0, bytesChannel, startIndex, arg.Length);
                startIndex = startIndex + arg.Length;

                argIndex++;
            }

            channelHeader.HeaderLenght = startIndex;



            return bytesChannel;
        }
        #endregion
        #endregion

        #region Support Methods

        /// <summary>
        /// Joins test, instance, ssid and the result name with underscores: test "T1", instance
        /// "I1", ssid "42" and Ok give "T1_I1_42_Ok.ltf" in folderLocation. The default Undefined
        /// result gives the busy-marker name.
        /// </summary>
        private static string GetTrackerFileName(string ssid, 
            string instanceName, 
            string testName, 
            string folderLocation,
            ContextResult currentOverallResult= ContextResult.Undefined)
        {
            var nextFullPathName = string.Join("_",new string[] { testName, instanceName ,ssid });
            return Path.Combine(folderLocation, String.Join("_", new string[] {nextFullPathName,currentOverallResult.ToString()}) + ".ltf");
        }

        /// <summary>
        /// FileMode.CreateNew fails when the file exists, so exactly one caller can create a given
        /// marker. Only IOException is turned into false; other exceptions reach the caller.
        /// </summary>
        private static bool TryCreateBusyMarker(string path)
        {
            try
            {
                System.IO.File.Open(path, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite).Close();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }


        /// <summary>
        /// Creates an empty temp file named test_instance_ssid_apptype, a random name from
        /// Path.GetRandomFileName and .lctmp in folderLocation. The .lctmp extension keeps it out
        /// of the *.ltf searches.
        /// </summary>
        private string CreateSectionTempFile(ApplicationType sectionType, long sessionSeed, out string tempFilePath)
        {
            string error = string.Empty;

            tempFilePath = string.Empty;
            try
            {
              var pathFileNameSessionSection = string.Join("_", new string[] { TestName,InstanceName, Ssid, sectionType.ToString()});

              tempFilePath = Path.Combine(folderLocation,
                                                       pathFileNameSessionSection +"_"+ Path.GetRandomFileName() + ".lctmp");
                tempFileName = new FileInfo(tempFilePath);

                var fs = tempFileName.Create();
                fs.Close();


            }
            catch (Exception ex)
            {
                error = ex.ToString() + ". tempFilePath =" + tempFilePath;

            }

            return error;
        }
        /// <summary>
        /// Rebuilds the tree from FullPathToFile, including frame nodes. For each section it adds a
        /// section node and a TrackerSection, creates its contexts through the TrackerSection, and
        /// records each frame's absolute offset. Unreadable sections, contexts or frames are logged
        /// and skipped; a header error or an exception ends the read with a message.
        /// </summary>
        private  string ReadRootTreeFromFile()
        {
            var error = string.Empty;
            var errorLocal = string.Empty;
            byte[] headerBytes = null;
            try
            {

                error = ReadHeaderFromTrackerFile(FullPathToFile, out  headerBytes);
                if (!String.IsNullOrEmpty(error))
                { return error; }

                var fileHeader = ByteToFileHeader(headerBytes);
                FileNodeRoot.Data.Fileheader = fileHeader;

                for (int j = 0; j < fileHeader.NumOfSection; j++)
                {
                    SectionHeader sectionHeader = new SectionHeader();
                    // Reads go to this tracker file, and MergeInto later copies these sections'
                    // frames from it.
                    sectionHeader.SectionTempFileName = FullPathToFile;

                    var offset = fileHeader.SectionOffsets[j];
                    var sectionHeaderByte = ReadBreafSectionHeaderFromFile(sectionHeader, offset, out errorLocal);
                    if (sectionHeaderByte == null)
                    {
                        var mes = "Cannot read property of the section  in file " + FullPathToFile + " Error = "+ errorLocal;
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                        // A section that cannot be read is skipped, and the remaining sections are
                        // still read.
                        continue;
                    }
                    var sectionHeaderLoc = ByteToSectionHeader(sectionHeaderByte, out errorLocal);
                    if (sectionHeaderLoc == null)
                    {
                        var mes = "Cannot read property of the section " + FullPathToFile + " Error = " + errorLocal;
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                        continue;
                    }

                    sectionHeaderLoc.SectionTempFileName = FullPathToFile;
                    Node sectionNode = new Node(sectionHeaderLoc.Apptype.ToString(), NodeType.Section);
                    sectionNode.Sectionheader = sectionHeaderLoc;
                    sectionNode.OriginalFileNameAbsoluteOffset = offset;
                    var numberSectionContexts = sectionHeaderLoc.NumberofContext;


                    var tmpTrackerSection = FileNodeRoot.AddChild(sectionNode);

                    TrackerSection sectionInfo = null;

                    sectionInfo = new TrackerSection(this, sectionHeaderLoc.Apptype, sectionHeaderLoc.SessionSsid, sectionHeaderLoc.SectionTempFileName, offset);
                    CurrentSectionAppType = sectionHeaderLoc.Apptype;
                    Sections.Add(sectionInfo);

                    for (int i = 0; i < numberSectionContexts; i++)
                    {
                        // Context offsets are relative to the section, so the absolute position is
                        // the section offset plus the stored offset, for example 44 + 40 = 84.
                        var numberChildrenOffset = sectionNode.OriginalFileNameAbsoluteOffset + sectionNode.Sectionheader.ContextsOffsets[i];
                        // Returns the whole context block, header and frames, so frames are read
                        // from memory afterwards.
                        var contextHeaderByte = ReadContextHeaderFromFile(sectionHeader, numberChildrenOffset, out errorLocal);
                        if (contextHeaderByte == null)
                        {
                           var mes= "Cannot read  context  in section "+ sectionNode.Sectionheader.Apptype.ToString() +" Error = "+ errorLocal;

                          Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);

                            continue;
                        }
                        ContextHeader headerContext = ByteToContextHeader(contextHeaderByte, out errorLocal);
                        if (headerContext == null)
                        {
                            var mes = "Cannot read  context  in section " + sectionNode.Sectionheader.Apptype.ToString() + " Error = " + errorLocal;

                            Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                            continue;
                        }
                        Node context = new Node(headerContext.UriName, NodeType.Context);
                        context.Contextheader = headerContext;
                        context.OriginalFileNameAbsoluteOffset = numberChildrenOffset;



                        TrackerContext trackerContext = null;
                        var res = sectionInfo.CreateContext(headerContext.Contexttype, headerContext.UriName,(ContextResult)headerContext.ContextResult, headerContext.ContextTID, out trackerContext);


                        // The context node is looked up by URI under this section node, and its
                        // offset and frame count are set from the file.
                        var contextNode = tmpTrackerSection.FindTreeNode(p => p.Data.Contextheader.UriName == headerContext.UriName);

                        contextNode.Data.OriginalFileNameAbsoluteOffset = numberChildrenOffset;
                        contextNode.Data.Contextheader.NumberofFrames = headerContext.NumberofFrames;




                        // Frame offsets inside the block start right after the context header, for
                        // example 30 for the URI "ab".
                        var j2 = context.Contextheader.HeaderLenght;
                        for (int j1 = 0; j1 < context.Contextheader.NumberofFrames; j1++)
                        {
                            var frameBytes = ReadFrameFromContext(contextHeaderByte, (int)j2, out errorLocal);
                            if (frameBytes == null)
                            {
                                var uri = trackerContext.ContextUri.Substring(0, Math.Min(trackerContext.ContextUri.Length, 255));
                                var uri1 = uri.Split();
                                if(uri1.Length>0)
                                {
                                    uri = uri1[0];
                                }
                                var mes = "Cannot read property of the context " + uri + " Error = " + errorLocal;

                                Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                                continue;
                            }

                            var brFrame = ByteToBriefFrameHeader(frameBytes, out errorLocal);
                            if (brFrame == null)
                            {
                                var uri = trackerContext.ContextUri.Substring(0, Math.Min(trackerContext.ContextUri.Length, 255));
                                var mes = "Cannot read property of the context " + uri + " Error = " + errorLocal;

                                Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                                continue;
                            }
                            // The frame id decides the node type; an id outside the four frame
                            // types adds no node, but j2 still moves past the frame.
                            var nodeType = (NodeType)brFrame.FrameID;

                            // Frames go to the node flagged IsCurrent, not directly to
                            // contextNode.
                            var currentNode = FileNodeRoot.FindTreeNode(p => p.Data.IsCurrent);
                            switch (nodeType)
                            {
                                case NodeType.UserTaggedMessage:

                                    var message = new Node("Frame", NodeType.UserTaggedMessage);
                                    message.Frameheader = brFrame;
                                    // The absolute position is the context's absolute offset plus
                                    // the position inside it, for example 84 + 30 = 114 for the
                                    // first frame.
                                    brFrame.OffsetInSectionTempfile = numberChildrenOffset + j2;
                                    currentNode.AddChild(message);
                                    currentNode.Data.Contextheader.NumberofFrames = currentNode.Children.Count;

                                    break;
                                case NodeType.StandardTaggedMessage:

                                    var message1 = new Node("Frame", NodeType.StandardTaggedMessage);
                                    message1.Frameheader = brFrame;
                                    brFrame.OffsetInSectionTempfile = numberChildrenOffset + j2;
                                    currentNode.AddChild(message1);
                                    currentNode.Data.Contextheader.NumberofFrames = currentNode.Children.Count;

                                    break;

                                case NodeType.DumpedChannel:

                                    var message2 = new Node("Frame", NodeType.DumpedChannel);
                                    message2.Frameheader = brFrame;
                                    brFrame.OffsetInSectionTempfile = numberChildrenOffset + j2;
                                    currentNode.AddChild(message2);
                                    currentNode.Data.Contextheader.NumberofFrames = currentNode.Children.Count;

                                    break;
                                case NodeType.Dependency:
                                    var message3 = new Node("Frame", NodeType.Dependency);
                                    message3.Frameheader = brFrame;
                                    brFrame.OffsetInSectionTempfile = numberChildrenOffset + j2;
                                    currentNode.AddChild(message3);
                                    currentNode.Data.Contextheader.NumberofFrames = currentNode.Children.Count;

                                    break;
                            }

                            // The next frame starts where this one ends: a 38-byte frame at 30
                            // puts the next one at 68.
                            j2 = j2 + brFrame.FrameLenght;

                        }

                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            return error;
        }
        /// <summary>
        /// Like ReadRootTreeFromFile but without frame nodes; the context node found by URI gets
        /// the header read from the file.
        /// </summary>
        private  string ReadBriefRootTreeFromFile()
        {
            var error = string.Empty;
            var errorLocal = string.Empty;
            byte[] headerBytes = null;
            try
            {

                error = ReadHeaderFromTrackerFile(FullPathToFile, out headerBytes);
                if (!String.IsNullOrEmpty(error))
                { return error; }

                var fileHeader = ByteToFileHeader(headerBytes);
                FileNodeRoot.Data.Fileheader = fileHeader;

                for (int j = 0; j < fileHeader.NumOfSection; j++)
                {
                    SectionHeader sectionHeader = new SectionHeader();
                    sectionHeader.SectionTempFileName = FullPathToFile;

                    var offset = fileHeader.SectionOffsets[j];
                    var sectionHeaderByte = ReadBreafSectionHeaderFromFile(sectionHeader, offset, out errorLocal);
                    if (sectionHeaderByte == null)
                    {
                        var mes = "Cannot read property of the section  in file " + FullPathToFile + " Error = "+ errorLocal;
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                        continue;
                    }
                    var sectionHeaderLoc = ByteToSectionHeader(sectionHeaderByte, out errorLocal);
                    if (sectionHeaderLoc == null)
                    {
                        var mes = "Cannot read property of the section " + FullPathToFile + " Error = " + errorLocal;
                        Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                        continue;
                    }
                    sectionHeaderLoc.SectionTempFileName = FullPathToFile;
                    Node sectionNode = new Node(sectionHeaderLoc.Apptype.ToString(), NodeType.Section);
                    sectionNode.Sectionheader = sectionHeaderLoc;
                    sectionNode.OriginalFileNameAbsoluteOffset = offset;
                    var numberSectionContexts = sectionHeaderLoc.NumberofContext;


                    var tmpTrackerSection = FileNodeRoot.AddChild(sectionNode);

                    TrackerSection sectionInfo = null;

                    sectionInfo = new TrackerSection(this, sectionHeaderLoc.Apptype, sectionHeaderLoc.SessionSsid, sectionHeaderLoc.SectionTempFileName, offset);
                    CurrentSectionAppType = sectionHeaderLoc.Apptype;
                    Sections.Add(sectionInfo);

                    for (int i = 0; i < numberSectionContexts; i++)
                    {
                        var numberChildrenOffset = sectionNode.OriginalFileNameAbsoluteOffset + sectionNode.Sectionheader.ContextsOffsets[i];
                        var contextHeaderByte = ReadContextHeaderFromFile(sectionHeader, numberChildrenOffset, out errorLocal);
                        if (contextHeaderByte == null)
                        {
                            var mes= "Cannot read  context  in section "+ sectionNode.Sectionheader.Apptype.ToString() +" Error = "+ errorLocal;

                            Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);

                            continue;
                        }
                        ContextHeader headerContext = ByteToContextHeader(contextHeaderByte, out errorLocal);
                        if (headerContext == null)
                        {
                            var mes = "Cannot read  context  in section " + sectionNode.Sectionheader.Apptype.ToString() + " Error = " + errorLocal;

                            Core.Instance.Logger.WriteLogMessage(LogMessageType.USER, LogLevel.ATTENTION, mes);
                            continue;
                        }
                        Node context = new Node(headerContext.UriName, NodeType.Context);
                        context.Contextheader = headerContext;
                        context.OriginalFileNameAbsoluteOffset = numberChildrenOffset;



                        TrackerContext trackerContext = null;
                        var res = sectionInfo.CreateContext(headerContext.Contexttype, headerContext.UriName,(ContextResult)headerContext.ContextResult, headerContext.ContextTID, out trackerContext);


                        var contextNode = tmpTrackerSection.FindTreeNode(p => p.Data.Contextheader.UriName == headerContext.UriName);

                        contextNode.Data.OriginalFileNameAbsoluteOffset = numberChildrenOffset;
                        contextNode.Data.Contextheader.NumberofFrames = headerContext.NumberofFrames;
                        contextNode.Data.Contextheader = headerContext;

                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            return error;
        }

        /// <summary>
        /// Writes the version byte, the magic key, and the instance, ssid and test names, each as a
        /// 4-byte length and ASCII bytes. After the names it writes a 2-byte value 1 and a 4-byte
        /// section count of 0, with no offsets.
        /// </summary>
        private  byte[] CreateFileHeader(string instanceNameHeader, string ssidHeader,string testNameHeader)
        {
            byte[] tmp;

            byte[] magicKeyByte = BitConverter.GetBytes(MagicKey);


            var instanceName = instanceNameHeader;
            // ASCII is used, so characters outside it are stored as '?' and the stored length
            // counts bytes.
            byte[] instanceUTF8Byte = System.Text.Encoding.ASCII.GetBytes(instanceName);
            byte[] instanceNameLenght = BitConverter.GetBytes((UInt32)instanceUTF8Byte.Length);


            var ssid = ssidHeader;
            byte[] ssidUTF8Byte = System.Text.Encoding.ASCII.GetBytes(ssid);
            byte[] ssidNameLenght = BitConverter.GetBytes((UInt32)ssidUTF8Byte.Length);


            var testName = testNameHeader;
            byte[] testNameUTF8Byte = System.Text.Encoding.ASCII.GetBytes(testName);
            byte[] testNameNameLenght = BitConverter.GetBytes((UInt32)testNameUTF8Byte.Length);

            int numOfSection = 0;
            byte[] tmpnumOfSection = BitConverter.GetBytes((UInt16)1);

            byte[] sctcount = BitConverter.GetBytes(numOfSection);
            byte[] tmpSctOff = new byte[numOfSection*8];
            int i = 0;
            for (int k = 1; k < numOfSection; k++)
            {
                Buffer.BlockCopy(new byte[8], 0, tmpSctOff, i, 8);
                i = i + 8;
            }

            tmp = new byte[1 + magicKeyByte.Length + instanceNameLenght.Length + instanceUTF8Byte.Length +
                 ssidNameLenght.Length + ssidUTF8Byte.Length + testNameNameLenght.Length + testNameUTF8Byte.Length + tmpnumOfSection.Length + sctcount.Length + tmpSctOff.Length];

            var j = 0;

            tmp[j] = version;
            j++;

            Buffer.BlockCopy(magicKeyByte, 0, tmp, j, magicKeyByte.Length);
            j = j + magicKeyByte.Length;

            Buffer.BlockCopy(instanceNameLenght, 0, tmp, j, instanceNameLenght.Length);
            j = j + instanceNameLenght.Length;

            Buffer.BlockCopy(instanceUTF8Byte, 0, tmp, j, instanceUTF8Byte.Length);
            j = j + instanceUTF8Byte.Length;


            Buffer.BlockCopy(ssidNameLenght, 0, tmp, j, ssidNameLenght.Length);
            j = j + ssidNameLenght.Length;

            Buffer.BlockCopy(ssidUTF8Byte, 0, tmp, j, ssidUTF8Byte.Length);
            j = j + ssidUTF8Byte.Length;

            Buffer.BlockCopy(testNameNameLenght, 0, tmp, j, testNameNameLenght.Length);
            j = j + testNameNameLenght.Length;

            Buffer.BlockCopy(testNameUTF8Byte, 0, tmp, j, testNameUTF8Byte.Length);
            j = j + testNameUTF8Byte.Length;

            Buffer.BlockCopy(tmpnumOfSection, 0, tmp, j, tmpnumOfSection.Length);
            j = j + tmpnumOfSection.Length;

            Buffer.BlockCopy(sctcount, 0, tmp, j, sctcount.Length);
            j = j + sctcount.Length;

            Buffer.BlockCopy(tmpSctOff, 0, tmp, j, tmpSctOff.Length);


            return tmp;


        }
        /// <summary>
        /// Writes the same layout ByteToFileHeader reads: version byte, magic key, three
        /// length-prefixed ASCII names, one status byte, 4-byte section count and 8 bytes per
        /// offset. Instance "I1", ssid "42", test "T1" and two sections give 1 + 4 + (4 + 2) * 3 +
        /// 1 + 4 + 16 = 44 bytes. The length fields are taken from the header as stored, not
        /// recounted from the names.
        /// </summary>
        private byte[] FileHeaderToByte(FileHeader header)
        {


            byte[] tmp;

            byte[] korversion = new byte[1];

            byte[] magicKeyByte = BitConverter.GetBytes(header.MagicKey);

            byte[] instanceNameLenght = BitConverter.GetBytes(header.InstanceNameLenght);

            byte[] instanceUTF8Byte = System.Text.Encoding.ASCII.GetBytes(header.InstanceName);



            byte[] ssidNameLenght = BitConverter.GetBytes(header.SsidLenght);

            byte[] ssidUTF8Byte = System.Text.Encoding.ASCII.GetBytes(header.Ssid);



            byte[] testNameNameLenght = BitConverter.GetBytes(header.TestNameLenght);

            byte[] testNameUTF8Byte = System.Text.Encoding.ASCII.GetBytes(header.TestName);

            // Only the low byte of the status is written, as a single byte.
            byte[] Overallstatus1 = BitConverter.GetBytes((short)header.Overallstatus);
            byte[] Overallstatus = new byte[1];
            Buffer.BlockCopy(Overallstatus1, 0, Overallstatus,0, 1);

            byte[] numOfSection = BitConverter.GetBytes(header.NumOfSection);

            int i = 0;
            // SectionOffsets must hold at least NumOfSection entries.
            byte[] tmpSctOff = new byte[header.NumOfSection * 8];
            for (int j = 0; j < header.NumOfSection; j++)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(header.SectionOffsets[j]), 0, tmpSctOff, i, 8);
                i = i + 8;
            }




            tmp = new byte[korversion.Length + magicKeyByte.Length + instanceNameLenght.Length + instanceUTF8Byte.Length + ssidNameLenght.Length + ssidUTF8Byte.Length + testNameNameLenght.Length + testNameUTF8Byte.Length + Overallstatus.Length + numOfSection.Length + tmpSctOff.Length];

            var j1 = 0;

            tmp[j1] = version;
            j1++;

            Buffer.BlockCopy(magicKeyByte, 0, tmp, j1, magicKeyByte.Length);
            j1 = j1 + magicKeyByte.Length;

            Buffer.BlockCopy(instanceNameLenght, 0, tmp, j1, instanceNameLenght.Length);
            j1 = j1 + instanceNameLenght.Length;

            Buffer.BlockCopy(instanceUTF8Byte, 0, tmp, j1, instanceUTF8Byte.Length);
            j1 = j1 + instanceUTF8Byte.Length;

            Buffer.BlockCopy(ssidNameLenght, 0, tmp, j1, ssidNameLenght.Length);
            j1 = j1 + ssidNameLenght.Length;

            Buffer.BlockCopy(ssidUTF8Byte, 0, tmp, j1, ssidUTF8Byte.Length);
            j1 = j1 + ssidUTF8Byte.Length;

            Buffer.BlockCopy(testNameNameLenght, 0, tmp, j1, testNameNameLenght.Length);
            j1 = j1 + testNameNameLenght.Length;

            Buffer.BlockCopy(testNameUTF8Byte, 0, tmp, j1, testNameUTF8Byte.Length);
            j1 = j1 + testNameUTF8Byte.Length;

            Buffer.BlockCopy(Overallstatus, 0, tmp, j1, Overallstatus.Length);
            j1 = j1 + Overallstatus.Length;

            Buffer.BlockCopy(numOfSection, 0, tmp, j1, numOfSection.Length);
            j1 = j1 + numOfSection.Length;

            Buffer.BlockCopy(tmpSctOff, 0, tmp, j1, tmpSctOff.Length);

            return tmp;
        }
        /// <summary>
        /// Reads the layout field by field with no bounds checks; a short array throws from
        /// Buffer.BlockCopy.
        /// </summary>
        private FileHeader ByteToFileHeader(byte[] header)
        {
            var fileHeader = new FileHeader();

            var j2 = 0;

            fileHeader.Version = header[0];
            j2++;

            var magicKey = new byte[4];
            Buffer.BlockCopy(header, j2, magicKey, 0, 4);
            fileHeader.MagicKey = BitConverter.ToUInt32(magicKey, 0);
            j2 += magicKey.Length;


            var instanceNameLenght = new byte[4];
            Buffer.BlockCopy(header, j2, instanceNameLenght, 0, 4);
            fileHeader.InstanceNameLenght = BitConverter.ToInt32(instanceNameLenght, 0);
            j2 += instanceNameLenght.Length;

            var fileHeaderFind = new byte[fileHeader.InstanceNameLenght];
            Buffer.BlockCopy(header, j2, fileHeaderFind, 0, fileHeader.InstanceNameLenght);
            fileHeader.InstanceName = System.Text.Encoding.ASCII.GetString(fileHeaderFind);
            j2 += fileHeaderFind.Length;



            var fileHeaderLenght = new byte[4];
            Buffer.BlockCopy(header, j2, fileHeaderLenght, 0, 4);
            fileHeader.SsidLenght = BitConverter.ToInt32(fileHeaderLenght, 0);
            j2 += fileHeaderLenght.Length;

            var fileHeaderHashCode = new byte[fileHeader.SsidLenght];
            Buffer.BlockCopy(header, j2, fileHeaderHashCode, 0, fileHeader.SsidLenght);
            fileHeader.Ssid = System.Text.Encoding.ASCII.GetString(fileHeaderHashCode);
            j2 += fileHeaderHashCode.Length;


            var fileHeaderLenghtTestName = new byte[4];
            Buffer.BlockCopy(header, j2, fileHeaderLenghtTestName, 0, 4);
            fileHeader.TestNameLenght = BitConverter.ToInt32(fileHeaderLenghtTestName, 0);
            j2 += fileHeaderLenghtTestName.Length;

            var fileHeaderTestName = new byte[fileHeader.TestNameLenght];
            Buffer.BlockCopy(header, j2, fileHeaderTestName, 0, fileHeader.TestNameLenght);
            fileHeader.TestName = System.Text.Encoding.ASCII.GetString(fileHeaderTestName);
            j2 += fileHeaderTestName.Length;

            byte[] offsetsByte1 = new byte[1];
            Buffer.BlockCopy(header, j2, offsetsByte1, 0, 1);
            fileHeader.Overallstatus = offsetsByte1[0];
            j2 = j2 + offsetsByte1.Length;

            offsetsByte1 = new byte[4];
            Buffer.BlockCopy(header, j2, offsetsByte1, 0, 4);
            fileHeader.NumOfSection = BitConverter.ToInt32(offsetsByte1, 0);
            j2= j2 + offsetsByte1.Length;



            fileHeader.SectionOffsets = new long[fileHeader.NumOfSection];

            for (int i = 0; i < fileHeader.NumOfSection; i++)
            {
                byte[] offsetsByte = new byte[8];
                Buffer.BlockCopy(header, j2, offsetsByte, 0, 8);
                fileHeader.SectionOffsets[i] = BitConverter.ToInt64(offsetsByte, 0);
                j2 = j2 + offsetsByte.Length;
            }

            // The number of bytes consumed, which is where the first section starts.
            fileHeader.HeaderLenght = j2;
            return fileHeader;

        }
        /// <summary>
        /// Layout: 8-byte section length, 2-byte application type, 8-byte session ssid, 8-byte
        /// recent transaction id, a 2-byte result of which only the first byte is copied, a 4-byte
        /// context count and 8 bytes per context offset. Three contexts give a 56-byte header;
        /// input that is too short gives null with a message.
        /// </summary>
        private SectionHeader ByteToSectionHeader(byte[] header, out string errorLocal)
        {
            errorLocal = string.Empty;

            SectionHeader section = new SectionHeader();
            int indexFile = 0;


            try
            {
                var sectionHeaderSizeByte = new byte[8];
                if (header.Length < indexFile + sectionHeaderSizeByte.Length)
                {
                    errorLocal = "Invalid offset in section header ";
                    return null;
                }
                System.Buffer.BlockCopy(header, indexFile, sectionHeaderSizeByte, 0, 8);
                section.SectionLenght = BitConverter.ToInt64(sectionHeaderSizeByte, 0);
                indexFile = indexFile + sectionHeaderSizeByte.Length;

                var appTypeSizeByte = new byte[2];
                if (header.Length < indexFile + appTypeSizeByte.Length)
                {
                    errorLocal = "Invalid offset in section header ";
                    return null;
                }
                Buffer.BlockCopy(header, indexFile, appTypeSizeByte, 0, appTypeSizeByte.Length);
                section.Apptype = (ApplicationType)System.BitConverter.ToUInt16(appTypeSizeByte, 0);
                indexFile = indexFile + appTypeSizeByte.Length;

                var sessionSsidByte = new byte[8];
                if (header.Length < indexFile + sessionSsidByte.Length)
                {
                    errorLocal = "Invalid offset in section header ";
                    return null;
                }
                Buffer.BlockCopy(header, indexFile, sessionSsidByte, 0, sessionSsidByte.Length);
                section.SessionSsid = System.BitConverter.ToInt64(sessionSsidByte, 0);
                indexFile = indexFile + sessionSsidByte.Length;


                var RecentTransactionIdSize = new byte[8];
                if (header.Length < indexFile + RecentTransactionIdSize.Length)
                {
                    errorLocal = "Invalid offset in section header ";
                    return null;
                }
                Buffer.BlockCopy(header, indexFile, RecentTransactionIdSize, 0, 8);
                section.RecentTransactionId = BitConverter.ToInt64(RecentTransactionIdSize, 0);
                indexFile = indexFile + RecentTransactionIdSize.Length;




                var systemDataSize = new byte[2];
                if (header.Length < indexFile + systemDataSize.Length)
                {
                    errorLocal = "Invalid offset in section header ";
                    return null;
                }
                Buffer.BlockCopy(header, indexFile, systemDataSize, 0, 1);
                section.SectionResult = systemDataSize[0];
                indexFile = indexFile + systemDataSize.Length;

                var numberofContextSize = new byte[4];
                if (header.Length < indexFile + numberofContextSize.Length)
                {
                    errorLocal = "Invalid offset in section header ";
                    return null;
                }
                Buffer.BlockCopy(header, indexFile, numberofContextSize, 0, 4);
                section.NumberofContext = BitConverter.ToInt32(numberofContextSize, 0);
                indexFile = indexFile + numberofContextSize.Length;

                section.ContextsOffsets = new long[section.NumberofContext];
                int numberSectionContexts = 0;
                for (int j = 0; j < section.NumberofContext; j++)
                {
                    var systemData = new byte[8];
                    if (header.Length < indexFile + systemData.Length)
                    {
                        errorLocal = "Invalid offset in section header ";
                        return null;
                    }
                    Buffer.BlockCopy(header, indexFile, systemData, 0, 8);
                    section.ContextsOffsets[numberSectionContexts] = BitConverter.ToInt64(systemData, 0);
                    indexFile = indexFile + systemData.Length;
                    numberSectionContexts++;
                }
                section.HeaderLenght = indexFile;
                return section;
            }
            catch (Exception ex)
            {
                errorLocal = ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Reads the length at offset from the given stream and returns the whole length-prefixed
        /// block, or null when the length is zero or negative.
        /// </summary>
        private byte[] ReadSectionHeaderFromFile(FileStream fileWriter, SectionHeader header, long offset)
        {
            var fi = new System.IO.FileInfo(header.SectionTempFileName);
            var frameSizeBytes = new byte[8];
            fileWriter.Seek((int)offset, SeekOrigin.Begin);
            fileWriter.Read(frameSizeBytes, 0, frameSizeBytes.Length);
            var headerSize = BitConverter.ToInt64(frameSizeBytes, 0);
            if (headerSize <= 0)
                return null;
            fileWriter.Seek((int)offset, SeekOrigin.Begin);
            fileWriter.Position = offset;
            var containerContextHeader = new Byte[headerSize];
            fileWriter.Read(containerContextHeader, 0, containerContextHeader.Length);
            return containerContextHeader;

        }
        /// <summary>
        /// Reads the section length at offset and checks it is positive, below the file length and
        /// below uint.MaxValue. It then reads the header fields one by one to learn the context
        /// count, so it knows the header length, 32 + 8 per context. Finally it rereads exactly
        /// that many bytes from offset, header only.
        /// </summary>
        private byte[] ReadBreafSectionHeaderFromFile(SectionHeader sectionHeader, long offset, out string error)
        {

            var fi = new System.IO.FileInfo(sectionHeader.SectionTempFileName);
            error = string.Empty;
            byte[] containerContextHeader = null;
            using (var fileWriter = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                try
                {
                    // read frame size
                    var bright = new byte[8];
                    fileWriter.Seek((int)offset, SeekOrigin.Begin);
                    fileWriter.Read(bright, 0, bright.Length);
                    var headerSize = BitConverter.ToInt64(bright, 0);
                    if (headerSize >= fileWriter.Length)
                    {
                        error = "Section size exceeded file size " + headerSize.ToString();
                        return containerContextHeader;
                    }
                    if (headerSize <= 0)
                    {
                        error = "Negative section lenght = " + headerSize.ToString();
                        return containerContextHeader;
                    }
                    if (headerSize >= UInt32.MaxValue)
                    {
                        error = "Section size exceeded uint.MaxValue " + UInt32.MaxValue.ToString() + " Size of section = " + headerSize;
                        return containerContextHeader;
                    }

                    int indexFile = 0;

                    sectionHeader.SectionLenght = headerSize;
                    indexFile = indexFile + bright.Length;

                    var bright1 = new byte[2];

                    fileWriter.Read(bright1, 0, bright1.Length);
                    sectionHeader.Apptype = (ApplicationType)System.BitConverter.ToUInt16(bright1, 0);
                    indexFile = indexFile + bright1.Length;

                    var bright2 = new byte[8];
                    fileWriter.Read(bright2, 0, bright2.Length);
                    sectionHeader.SessionSsid = System.BitConverter.ToInt64(bright2, 0);
                    indexFile = indexFile + bright2.Length;

                    var bright3 = new byte[8];
                    fileWriter.Read(bright3, 0, bright3.Length);
                    sectionHeader.RecentTransactionId = System.BitConverter.ToInt64(bright3, 0);
                    indexFile = indexFile + bright3.Length;

                    var bright5 = new byte[2];
                    fileWriter.Read(bright5, 0, bright5.Length);
                    sectionHeader.SectionResult = bright5[0];
                    indexFile = indexFile + bright5.Length;

                    var brigh6 = new byte[4];
                    fileWriter.Read(brigh6, 0, brigh6.Length);
                    sectionHeader.NumberofContext = System.BitConverter.ToInt32(brigh6, 0);
                    indexFile = indexFile + brigh6.Length;

                    sectionHeader.ContextsOffsets = new long[sectionHeader.NumberofContext];
                    for (int j = 0; j < sectionHeader.NumberofContext; j++)
                    {
                        var bright4 = new byte[8];
                        fileWriter.Read(bright4, 0, bright4.Length);
                        sectionHeader.ContextsOffsets[j] = System.BitConverter.ToInt64(bright4, 0);
                        indexFile = indexFile + bright4.Length;
                    }
                    sectionHeader.HeaderLenght = indexFile;
                    fileWriter.Seek((int)offset, SeekOrigin.Begin);
                    fileWriter.Position = offset;
                    containerContextHeader = new Byte[sectionHeader.HeaderLenght];
                    fileWriter.Read(containerContextHeader, 0, containerContextHeader.Length);
                    return containerContextHeader;
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                    return null;
                }
                finally
                {
                    fileWriter.Close();
                }
            }

        }
        /// <summary>
        /// Writes the layout ByteToSectionHeader reads. It also updates the header itself:
        /// HeaderLenght becomes 32 + 8 per context, and SectionLenght becomes at least that, so a
        /// new section with length 0 gets 32.
        /// </summary>
        private byte[] SectionHeaderToByte(SectionHeader header, long offset)
        {


            byte[] tmp;

            byte[] sectionlength1 = BitConverter.GetBytes(header.SectionLenght);
            byte[] appType1 = BitConverter.GetBytes(Convert.ToUInt16(header.Apptype));
            byte[] sessionSsid = BitConverter.GetBytes(header.SessionSsid);
            byte[] messageseed = BitConverter.GetBytes(header.RecentTransactionId);

            // The result is written as a 2-byte short; readers keep only its first byte.
            byte[] sectionResult = BitConverter.GetBytes((short)header.SectionResult);

            byte[] numberofContext = BitConverter.GetBytes(header.NumberofContext);


            int i = 0;
            byte[] sectionOffset = new byte[header.NumberofContext * 8];
            for (int j = 0; j < header.NumberofContext; j++)
            {

                tmp = new byte[8];

                tmp = BitConverter.GetBytes(header.ContextsOffsets[j]);
                Buffer.BlockCopy(tmp, 0, sectionOffset, i, tmp.Length);
                i = i + tmp.Length;

            }


            tmp = new byte[sectionlength1.Length + appType1.Length + sessionSsid.Length + messageseed.Length + sectionResult.Length + numberofContext.Length + sectionOffset.Length];

            header.SectionLenght = Math.Max(header.SectionLenght, tmp.Length);
            header.HeaderLenght = tmp.Length;
            sectionlength1 = BitConverter.GetBytes(header.SectionLenght);

            int startIndex = 0;
            Buffer.BlockCopy(sectionlength1, 0, tmp, startIndex, sectionlength1.Length);
            startIndex = startIndex + sectionlength1.Length;

            
            Buffer.BlockCopy(appType1, 0, tmp, startIndex, appType1.Length);
            startIndex = startIndex + appType1.Length;

            Buffer.BlockCopy(sessionSsid, 0, tmp, startIndex, sessionSsid.Length);
            startIndex = startIndex + sessionSsid.Length;
            
            Buffer.BlockCopy(messageseed, 0, tmp, startIndex, messageseed.Length);
            startIndex = startIndex + messageseed.Length;
            
            Buffer.BlockCopy(sectionResult, 0, tmp, startIndex, sectionResult.Length);
            startIndex = startIndex + sectionResult.Length;

            
             Buffer.BlockCopy(numberofContext, 0, tmp, startIndex, numberofContext.Length);
             startIndex = startIndex + numberofContext.Length;

            
             Buffer.BlockCopy(sectionOffset, 0, tmp, startIndex, sectionOffset.Length);

            return tmp;

        }
        /// <summary>
        /// Writes 8-byte length, 2-byte type, 8-byte transaction id, 2-byte result, 4-byte frame
        /// count, the stored UriLenght value and the UTF-8 URI. HeaderLenght is set to the total
        /// length.
        /// </summary>
        private byte[] ContextHeaderToByte(ContextHeader header)
        {


            byte[] tmp;

            byte[] FrameIDSize = BitConverter.GetBytes(header.ContextLenght);
            byte[] FrameTransactionIDSize = BitConverter.GetBytes((UInt16)header.Contexttype);
            byte[] FrameLenguageCodeSize = BitConverter.GetBytes(header.ContextTID);
            byte[] FrameLenguageIDSize = BitConverter.GetBytes((short)header.ContextResult);

            byte[] frameTransactionIdSize = BitConverter.GetBytes(header.NumberofFrames);


            byte[] frameIDSize = BitConverter.GetBytes(header.UriLenght);
            byte[] frameResultSize = Encoding.UTF8.GetBytes(header.UriName);


            tmp = new byte[FrameIDSize.Length + FrameTransactionIDSize.Length + FrameLenguageCodeSize.Length + FrameLenguageIDSize.Length +
                                  frameTransactionIdSize.Length + frameIDSize.Length + frameResultSize.Length];

            int startIndex = 0;
            header.HeaderLenght = tmp.Length;
            Buffer.BlockCopy(FrameIDSize, 0, tmp, startIndex, FrameIDSize.Length);
            startIndex = startIndex + FrameIDSize.Length;


            Buffer.BlockCopy(FrameTransactionIDSize, 0, tmp, startIndex, FrameTransactionIDSize.Length);
            startIndex = startIndex + FrameTransactionIDSize.Length;


            Buffer.BlockCopy(FrameLenguageCodeSize, 0, tmp, startIndex, FrameLenguageCodeSize.Length);
            startIndex = startIndex + FrameLenguageCodeSize.Length;


            Buffer.BlockCopy(FrameLenguageIDSize, 0, tmp, startIndex, FrameLenguageIDSize.Length);
            startIndex = startIndex + FrameLenguageIDSize.Length;


            Buffer.BlockCopy(frameTransactionIdSize, 0, tmp, startIndex, frameTransactionIdSize.Length);
            startIndex = startIndex + frameTransactionIdSize.Length;


            Buffer.BlockCopy(frameIDSize, 0, tmp, startIndex, frameIDSize.Length);
            startIndex = startIndex + frameIDSize.Length;


            Buffer.BlockCopy(frameResultSize, 0, tmp, startIndex, frameResultSize.Length);
            return tmp;

        }
        
        /// <summary>
        /// Every Write* method opens its own handle, seeks to the root's shared cursor, writes and
        /// stores the new position, so successive calls append one after another.
        /// </summary>
        private  void WriteTrackerFrameHeader(byte[] header)
        {
            // executing assembly(i.e. Core driver dll) should have WriteControl or ReadAndWrite Access to file!!!
            var fi = new FileInfo(FullPathToFile);
            // to make sure that concurrent threads will be able to write safe, each thread gets a new instance of file writer
            //before writing data.
            using (var fileWriter = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fileWriter.Seek((int)FileNodeRoot.Data.CurrentPositionTrackerFile, SeekOrigin.Begin);
                fileWriter.Write(header, 0, header.Length);
                FileNodeRoot.Data.CurrentPositionTrackerFile = fileWriter.Position;
            }
        }
        private  void WriteTrackerFileHeader(byte[] header)
        {
            // executing assembly(i.e. Core driver dll) should have WriteControl or ReadAndWrite Access to file!!!
            var fi = new FileInfo(FullPathToFile);
            // to make sure that concurrent threads will be able to write safe, each thread gets a new instance of file writer
            //before writing data.
            using (var fileWriter = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                // The file header always goes at offset 0, and the cursor moves to the end of the
                // header, so the next section header is written right after it.
                fileWriter.Seek(0, SeekOrigin.Begin);
                fileWriter.Write(header, 0, header.Length);
                FileNodeRoot.Data.CurrentPositionTrackerFile = fileWriter.Position;
            }
        }
        private  void WriteTrackerSectionHeader(byte[] header)
        {
            // executing assembly(i.e. Core driver dll) should have WriteControl or ReadAndWrite Access to file!!!
            var fi = new FileInfo(FullPathToFile);
            // to make sure that concurrent threads will be able to write safe, each thread gets a new instance of file writer
            //before writing data.
            using (var fileWriter = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fileWriter.Seek((int)FileNodeRoot.Data.CurrentPositionTrackerFile, SeekOrigin.Begin);
                fileWriter.Write(header, 0, header.Length);
                FileNodeRoot.Data.CurrentPositionTrackerFile = fileWriter.Position;
            }
        }
        private  void WriteTrackerContextHeader(byte[] header)
        {
            // executing assembly(i.e. Core driver dll) should have WriteControl or ReadAndWrite Access to file!!!
            var fi = new FileInfo(FullPathToFile);
            // to make sure that concurrent threads will be able to write safe, each thread gets a new instance of file writer
            //before writing data.
            using (var fileWriter = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                fileWriter.Seek((int)FileNodeRoot.Data.CurrentPositionTrackerFile, SeekOrigin.Begin);
                fileWriter.Write(header, 0, header.Length);
                FileNodeRoot.Data.CurrentPositionTrackerFile = fileWriter.Position;
            }
        }





        /// <summary>
        /// Reads the header directly from the stream, checks it, and reassembles the bytes in the
        /// layout ByteToFileHeader expects. A version lower than this instance's version, a
        /// different magic key, an empty instance or test name, or more than 10 sections return an
        /// error and no bytes. An Undefined status sets the busy message but still returns the
        /// bytes, which Close relies on.
        /// </summary>
        private string ReadHeaderFromTrackerFile( string path, out byte[] headerBytes)
       {
            headerBytes = null;
            var error = string.Empty;
            try
            {
                using (Stream reader = System.IO.File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    if (!reader.CanRead)
                    {
                        error = Strings.TrackerWriter_StreamCanNotRead;
                        return error;
                    }

                    // The version byte is compared against the instance's version field.
                    byte ver = (byte)reader.ReadByte();
                    if (ver < version)
                    {
                        error = String.Format(Strings.TrackerWriter_VersionNotEqual, ver, version);
                        return error;
                    }

                    byte[] tmp = new byte[4];
                    _ = reader.Read(tmp, 0, tmp.Length);
                    var magic = BitConverter.ToUInt32(tmp, 0);
                    if ( magic!= MagicKey)
                    {
                        error = Strings.TrackerWriter_MagicKeyNotEqual;
                        return error;
                    }


                    byte[] instanceNameByteLenght = new byte[4];
                    _ = reader.Read(instanceNameByteLenght, 0, instanceNameByteLenght.Length);
                    var instanceNameLenght = BitConverter.ToUInt32(instanceNameByteLenght, 0);
                    // A zero instance name length is rejected here; the ssid length is not
                    // checked.
                    if (instanceNameLenght == 0)
                    {
                        error = Strings.TrackerWriter_MissingInstanceName;
                        return error;
                    }
                    byte[] instanceNameByte = new byte[instanceNameLenght];
                    _ = reader.Read(instanceNameByte, 0, instanceNameByte.Length);

                    byte[] ssidNameByteLenght = new byte[4];
                    _ = reader.Read(ssidNameByteLenght, 0, ssidNameByteLenght.Length);
                    var ssidLenght = BitConverter.ToUInt32(ssidNameByteLenght, 0);
                    byte[] ssidNameByte = new byte[ssidLenght];
                    _ = reader.Read(ssidNameByte, 0, ssidNameByte.Length);

                   
                    byte[] testNameByteLenght = new byte[4];
                    _ = reader.Read(testNameByteLenght, 0, testNameByteLenght.Length);
                    var testNameLenght = BitConverter.ToUInt32(testNameByteLenght, 0);
                    if (testNameLenght==0)
                    {
                        error = Strings.TrackerWriter_MissingTestName;
                        return error;
                    }
                    byte[] testNameByte = new byte[testNameLenght];
                    _ = reader.Read(testNameByte, 0, testNameByte.Length);

                    byte[] overallstatusByte = new byte[1];
                    _ = reader.Read(overallstatusByte, 0, overallstatusByte.Length);

                    // The busy error is kept, but reading continues so the caller still gets the
                    // header.
                    if (overallstatusByte[0] == (byte)ContextResult.Undefined)
                    {
                        error = "File  is busy. File status is " + ContextResult.Undefined.ToString();
                    }

                    byte[] numbersection = new byte[4];
                    _ = reader.Read(numbersection, 0, numbersection.Length);
                    Int32 numbersectionInt = BitConverter.ToInt32(numbersection, 0);

                    if (numbersectionInt > 10)
                    {
                        error = Strings.WrongNumbersSection + numbersectionInt.ToString();
                        return error;
                    }

                    byte[] SectionOffsetsByte = new byte[numbersectionInt * sizeof(long)];
                    int index = 0;
                    var sectionOffsets = new long[numbersectionInt];

                    for (int i = 0; i < numbersectionInt; i++)
                    {
                        byte[] SectionOffsetByte = new byte[8];
                        _ = reader.Read(SectionOffsetByte, 0, SectionOffsetByte.Length);
                        sectionOffsets[i] = BitConverter.ToInt64(SectionOffsetByte, 0);
                        Buffer.BlockCopy(SectionOffsetByte, 0, SectionOffsetsByte, index, SectionOffsetByte.Length);
                        index = index + SectionOffsetByte.Length;
                    }
                    // The reassembled bytes follow the file's own order, so ByteToFileHeader can
                    // parse them as one block.
                    headerBytes = new byte[
                      1 + tmp.Length + instanceNameByteLenght.Length + instanceNameLenght
                      + ssidNameByteLenght.Length + ssidLenght + testNameByteLenght.Length + testNameLenght
                      + overallstatusByte.Length
                      + numbersection.Length + SectionOffsetsByte.Length];

                    int ind = 0;
                    headerBytes[ind] = ver;
                    ind ++;

                    Buffer.BlockCopy(tmp, 0, headerBytes, ind, tmp.Length);
                    ind = ind + tmp.Length;

                    Buffer.BlockCopy(instanceNameByteLenght, 0, headerBytes, ind, instanceNameByteLenght.Length);
                    ind = ind + instanceNameByteLenght.Length;

                    Buffer.BlockCopy(instanceNameByte, 0, headerBytes, ind, instanceNameByte.Length);
                    ind = ind + instanceNameByte.Length;

                    Buffer.BlockCopy(ssidNameByteLenght, 0, headerBytes, ind, ssidNameByteLenght.Length);
                    ind = ind + ssidNameByteLenght.Length;

                    Buffer.BlockCopy(ssidNameByte, 0, headerBytes, ind, ssidNameByte.Length);
                    ind = ind + ssidNameByte.Length;

                    Buffer.BlockCopy(testNameByteLenght, 0, headerBytes, ind, testNameByteLenght.Length);
                    ind = ind + testNameByteLenght.Length;

                    Buffer.BlockCopy(testNameByte, 0, headerBytes, ind, testNameByte.Length);
                    ind = ind + testNameByte.Length;

                    Buffer.BlockCopy(overallstatusByte, 0, headerBytes, ind, overallstatusByte.Length);
                    ind = ind + overallstatusByte.Length;

                    Buffer.BlockCopy(numbersection, 0, headerBytes, ind, numbersection.Length);
                    ind = ind + numbersection.Length;

                    Buffer.BlockCopy(SectionOffsetsByte, 0, headerBytes, ind, SectionOffsetsByte.Length);

                    return error;
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

        }

       
        /// <summary>
        /// Takes the last TrackerSection whose type equals CurrentSectionAppType and returns its
        /// first context with exactly this URI, or null when no section or context matches.
        /// </summary>
        private TrackerContext FindContextFromUri(string uriName)
        {
            TrackerSection tr = null;
            foreach (var section in Sections)
            {
                if (section.SectionType == CurrentSectionAppType)
                {
                    tr = section;
                }
            }
            IList<TrackerContext> traceSlice = null;
            if (tr != null)
            {
                tr.GetContextSlice(0, tr.ContextSize, out traceSlice);

                foreach (TrackerContext trackerContext in traceSlice)
                {
                    if (trackerContext.ContextUri == uriName)
                    {
                        return trackerContext;
                    }
                }
            }
            return null;

        }
        #endregion

    }
}
