/*
 * Exposes a synchronous COM object through which a client connects to a user instance and then
 * creates, deletes, lists, re-parents and reads or writes properties of a three-level tree of
 * Test, Section and Channel nodes addressed by URI strings. Connect builds the per-connection
 * SsidContext kept in _context, and the data members require it through InstanceMustBePresent. The
 * tree methods take the lock returned by InstanceData.Lock(), parse URIs with UriHandler and reach
 * TestValue, SectionValue and ChannelValue objects through GetOrCreate calls. Batch methods mostly
 * report per-item failures as parallel arrays of indices and messages instead of throwing. Connect
 * and each tree method add their elapsed time to a per-context total, and Disconnect writes those
 * totals to the trace before releasing the context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text.RegularExpressions;

using BRARANIX.LabCalc.Environment.Localizaton;
using BRARANIX.LabCalc.Environment.Utilities;
using BRARANIX.LabCalc.TestData;
using BRARANIX.LabCalc.TestData.Cache;

namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    /// <summary>
    /// Легковесная обертка над TestData.Cache предоставляющая интерфейс COM для доступа к данным ресурсоемких тестов  .
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7661AAE4-A394-4131-8A2A-C2A33C827F21")]
    [ComVisible(true)]
    [ProgId("BRARANIX.LabCalc.TestData.Cache.COM.TestDataAccessor")]
    public class TestDataAccessor : ReferenceCountedObject, ITestDataAccessor
    {
        /// <summary>
        /// Per-connection state, where null means no connection is open. Connect sets it only when
        /// the new context reports no error, and Disconnect clears it. Every other member reaches
        /// the instance data, the logging and the timing totals through this one reference.
        /// </summary>
        SsidContext _context;
        
        /// <summary>
        /// Valid only while connected, because it reads through _context without a null check of
        /// its own.
        /// </summary>
        internal BRARANIX.LabCalc.Environment.Core _core
        {
            get { return _context._core; }
        }
        
        /// <summary>
        /// The instance data behind this connection. Its Lock() object is what the tree operations
        /// lock on. It is read through _context, so it is valid only while connected.
        /// </summary>
        public InstanceValue InstanceData
        {
            get { return _context.InstanceData; }
        }

        // ---------------------------------------------------------------------

        public TestDataAccessor()
        {
            // Starts disconnected, so a client must call Connect before any member that calls
            // InstanceMustBePresent.
            _context = null;
        }

        /// <summary>
        /// Only drops the reference. It does not call Disconnect, so LeaveInstance and the timing
        /// trace run only when a client calls Disconnect itself.
        /// </summary>
        ~TestDataAccessor()
        {
            _context = null;
        }

        // ---------------------------------------------------------------------
        // Внутренние служебные медоты

        void InstanceMustBePresent()
        {
            // Shared guard for the data members. Like most public members it calls
            // ExeCOMServer.Instance.NowInUse first. A call made while disconnected, or on a
            // context without instance data, then reaches the COM caller as an
            // ApplicationException rather than a null dereference deeper in the method.
            ExeCOMServer.Instance.NowInUse();
            if (_context == null || _context.InstanceData == null)
            {
                throw new ApplicationException(Strings.Cache_There_is_no_connection_to_the_Instance_at_the_moment);
            }
        }

        /// <summary>
        /// Logs through the context when one is open. Before Connect or after Disconnect the
        /// message is simply dropped.
        /// </summary>
        void Info(string msg)
        {
            if (_context != null)
            {
                _context.Info(msg);
            }
        }

        /// <summary>
        /// Logs the message as an error when connected and returns it unchanged. This lets callers
        /// write errors.Add(Error(msg)) or throw new LabCalcException(Error(msg), ...) as a single
        /// expression.
        /// </summary>
        string Error(string msg)
        {
            if (_context != null)
            {
                _context.Error(msg);
            }
            return msg;
        }
        
        // ---------------------------------------------------------------------
        // Весь интерфейс является синхронным. И нет никаких проверок того, что
        // вызовы идут из одного и того же потока

        public string Connection
        {
            // Unlike the data members this needs no connection. It returns an empty string instead
            // of throwing when _context is null, and Disconnect relies on that when it logs the
            // connection string.
            get
            {
                ExeCOMServer.Instance.NowInUse();
                if(_context == null)
                {
                    return String.Empty;
                }
                return _context._connectionString;
            }
        }

        /// <summary>
        /// Максимальный размер массива данных, который должен иметь смысл передвать через COM
        /// </summary>
        public long MaximumChunkSize
        {
            get
            {
                // Requires an open connection. The value comes from the context, and every read is
                // also logged.
                InstanceMustBePresent();

                Info(string.Format("TestDataAccessor.MaximumChunkSize = {0}", _context.MaximumChunkSize));

                return _context.MaximumChunkSize;
            }
        }

        /// <summary>
        /// Подключает к экземпляру Instance пользователя
        /// </summary>
        /// <param name="connectionString">Строка подключения</param>
        /// <returns>Пустая строка, если подключение успешно. Строка ошибки, если подключение не удалось</returns>
        [return: MarshalAs(UnmanagedType.BStr)]
        public string Connect([In, MarshalAs(UnmanagedType.BStr)]string connectionString)
        {
            ExeCOMServer.Instance.NowInUse();
            // t0 starts the timing that is added to total_Connect, whether or not the connection
            // succeeds.
            DateTime t0 = DateTime.Now;

            // A second Connect without Disconnect is refused with a returned message. The current
            // context stays in place and is not replaced.
            if (_context != null)
            {
                return Error(Strings.Cache_Connect_For_the_previous_one_the_method_Disconnect_was_not_called);
            }

            // The new context is built in a local so that a failed attempt never replaces
            // _context. After a failure _context stays null and the client may call Connect again.
            SsidContext local = new SsidContext(connectionString);
            if (!local.IsError)
            {
                local.Info("TestDataAccessor.Connect ( " + connectionString + " )");
                // The log location reported here comes from the core of Manager's unique context,
                // not from this connection's own context.
                local.Info(string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.Cache_Global_cache_log_can_be_found_here, Manager.Instance.GetUniqueContext()._core.Logger.LogLocation));
                _context = local;
            }

            // The time is charged to the local context, so on a failed attempt it is recorded on
            // an object that is then dropped.
            local.total_Connect += (DateTime.Now - t0);

            // The context's _error string is the entire result. COM callers check it instead of
            // receiving an exception.
            return local._error;
        }

        public void Disconnect()
        {
            ExeCOMServer.Instance.NowInUse();
            
            // Disconnect with no open connection is a silent no-op, so a second call simply
            // returns.
            if(_context == null)
            {
                return;
            }

            // Leaving the instance, tracing the totals and tearing down the context all run under
            // the instance lock, so they do not interleave with other code that locks the same
            // object.
            lock(InstanceData.Lock())
            {
                // -----------------------------------------------------------------
                // Информационные сообщения
                
                InstanceData.LeaveInstance(_context);

                // Must run before _context is cleared, because Info, Connection and the traces
                // below all read _context.
                Info("TestDataAccessor.Disconnect ( " + Connection + " )");

                // Each total is the TimeSpan summed over every call on this connection, printed in
                // seconds with four decimals. For example, 1.5 seconds is printed as 1.5000.
                SsidHelper.TraceInfo(_context, "total_Connect          = " + _context.total_Connect.TotalSeconds.ToString("F4"));
                SsidHelper.TraceInfo(_context, "total_CreateChildren   = " + _context.total_CreateChildren.TotalSeconds.ToString("F4"));
                SsidHelper.TraceInfo(_context, "total_Delete           = " + _context.total_Delete.TotalSeconds.ToString("F4"));
                SsidHelper.TraceInfo(_context, "total_ListChildren     = " + _context.total_ListChildren.TotalSeconds.ToString("F4"));
                SsidHelper.TraceInfo(_context, "total_SetFathers       = " + _context.total_SetFathers.TotalSeconds.ToString("F4"));
                SsidHelper.TraceInfo(_context, "total_MoveChannel      = " + _context.total_MoveChannel.TotalSeconds.ToString("F4"));
                SsidHelper.TraceInfo(_context, "total_SetProperties    = " + _context.total_SetProperties.TotalSeconds.ToString("F4"));
                SsidHelper.TraceInfo(_context, "total_GetProperties    = " + _context.total_GetProperties.TotalSeconds.ToString("F4"));
                SsidHelper.TraceInfo(_context, "total_GetPropertyNames = " + _context.total_GetPropertyNames.TotalSeconds.ToString("F4"));
                SsidHelper.TraceInfo(_context, "total_SetValue (property) = " + _context.total_SetValue.TotalSeconds.ToString("F4"));
                SsidHelper.TraceInfo(_context, "total_GetValue (property) = " + _context.total_GetValue.TotalSeconds.ToString("F4"));

                // -----------------------------------------------------------------

                _context.Disconnect();
                // Clearing the field returns the accessor to the not-connected state, in which
                // Connect is accepted again.
                _context = null;
            }
        }
        
        /// <summary>
        /// Creates one child of the requested kind under parentUri for each name, through
        /// GetOrCreate calls rather than plain creation. A failure for a single name goes into the
        /// parallel out arrays, with its index and message at the same position. Only a failure
        /// while checking or resolving the parent is thrown, as a LabCalcException.
        /// </summary>
        public void CreateChildren([In, MarshalAs(UnmanagedType.BStr)] string parentUri,
                                   [In, MarshalAs(UnmanagedType.I4)] Entity entityType,
                                   [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] names,
                                   [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] out int[] failedIndices,
                                   [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] errorMessagesForFailedIndices)
        {
            DateTime t0 = DateTime.Now;
            InstanceMustBePresent();

            int count = 0;
            // count serves only the trace line below. A null names array is treated the same as an
            // empty one.
            if (names != null)
            {
                count = names.Length;
            }

            if (string.IsNullOrWhiteSpace(parentUri))
            {
                // A null, empty or whitespace parent URI is normalised to the empty string before
                // UriHandler parses it.
                parentUri = string.Empty;
            }

            SsidHelper.TraceInfo(_context, string.Format("TestDataAccessor.CreateChildren ( {0}, {1}, count = {2} )", parentUri, entityType, count));
            
            // All work on the tree runs under the instance lock. The early returns below release
            // it by leaving the lock block.
            lock(InstanceData.Lock())
            {
                List<int> indices = new List<int>();
                List<string> errors = new List<string>();

                try
                {
                    // Parsing happens inside the outer try. A parent URI that UriHandler rejects
                    // therefore lands in the outer catch and is rethrown as a LabCalcException,
                    // instead of being reported per name.
                    UriHandler parent = new UriHandler(parentUri);

                    // -----------------------------------------------------------------

                    if (names == null || names.Length < 1)
                    {
                        // Empty input still returns empty arrays rather than null, so the COM
                        // caller always gets two arrays back.
                        failedIndices = new int[0];
                        errorMessagesForFailedIndices = new string[0];
                        _context.total_CreateChildren += (DateTime.Now - t0);
                        return;
                    }

                    // -----------------------------------------------------------------
                    // Проверяем, что тип создаваемых узлов соответствует типу уже
                    // имеющегося родительского узла 

                    Entity childType = parent.ChildType();
                    // && binds tighter than ||, so this rejects the batch when the requested kind
                    // differs from parent.ChildType() or when it is not Test, Section or Channel.
                    // For example, asking for Channel under a parent whose child type is Section
                    // fails every name.
                    if (childType != entityType
                        || entityType != Entity.Test
                           && entityType != Entity.Section
                           && entityType != Entity.Channel)
                    {
                        // A whole-batch rejection still fills both out arrays. Every index from 0
                        // to n-1 appears with the same message, so for three names failedIndices
                        // is {0, 1, 2}.
                        failedIndices = new int[names.Length];
                        errorMessagesForFailedIndices = new string[names.Length];
                        
                        string globalErrorMessage = string.Format(Strings.Cannot_create_child_of_the_type_inside_parrent, entityType.ToString(), parent.EntityType.ToString());
                        // The shared message is logged once, although it is repeated for each
                        // index.
                        Error(globalErrorMessage);
                        
                        for (int i = 0; i < names.Length; i++)
                        {
                            failedIndices[i] = i;
                            errorMessagesForFailedIndices[i] = globalErrorMessage;
                        }
                        _context.total_CreateChildren += (DateTime.Now - t0);
                        return;
                    }

                    // -----------------------------------------------------------------
                    // Если в родительском URI были явно указаны те узлы объектов, до
                    // которых мы добирались через специальные методы, то неплохо бы 
                    // убедиться, что эти объекты уже созданы и доступны - на всякий случай
                    // в родительском URI могли быть указаны объекты Channel, Section {, Test},
                    // но того объекта Test, который был в пути, еще не существует. 

                    TestValue parentTest = null;
                    // The Test and Section named in the parent path are resolved before the loop,
                    // creating them if needed, so each iteration can attach to them directly. When
                    // the path has no node of a kind, its URI is empty and the matching variable
                    // stays null.
                    SectionValue parentSection = null;

                    UriHandler parentTestUri = UriHandler.Create(parent.GetEntityUri(Entity.Test));
                    if (!parentTestUri.IsEmpty)
                    {
                        parentTest = InstanceData.GetOrCreateTestValue(_context, parentTestUri);
                    }
                    UriHandler parentSectionUri = UriHandler.Create(parent.GetEntityUri(Entity.Section));
                    if (!parentSectionUri.IsEmpty)
                    {
                        // The section is looked up inside the test that was resolved just above.
                        parentSection = parentTest.GetOrCreateSection(_context, parentSectionUri);
                    }

                    // -----------------------------------------------------------------
                    // Обходим все имена создаваемых объектов

                    // Создаем объекты

                    for (int i = 0; i < names.Length; i++)
                    {
                        // Each name has its own try. A bad name adds its index and message, and
                        // the loop moves on to the next name.
                        try
                        {
                            string args = names[i];

                            // The child URI is built by appending the name to the parent, and the
                            // child's kind is read back from the result.
                            UriHandler child = parent.AddChild(args);
                            // A Test child is attached through InstanceData itself, so it does not
                            // need the parentTest resolved above.
                            if (child.EntityType == Entity.Test)
                            {
                                // Тест находится или создается

                                InstanceData.GetOrCreateTestValue(_context, child);

                                continue;
                            }
                            else if (child.EntityType == Entity.Section)
                            {
                                // A Section child needs the test from the parent path. Without it,
                                // the exception is caught below and becomes this name's failure.
                                if (parentTest == null)
                                {
                                    throw new LabCalcException(string.Format(Strings.Something_wrong_Root_Test_is_empty_Cannot_create_children_, args), ConsoleExitCode.Error);
                                }
                                parentTest.GetOrCreateSection(_context, child);

                                continue;
                            }
                            else if (child.EntityType == Entity.Channel)
                            {
                                // A Channel child needs the section from the parent path. Without
                                // it, the throw is caught below and recorded for this index only.
                                if (parentSection == null)
                                {
                                    throw new LabCalcException(Error(string.Format(Strings.Something_wrong_Root_Section_is_empty_Cannot_create_children, args)), ConsoleExitCode.Error);
                                }
                                parentSection.GetOrCreateChannel(_context, child);

                                continue;
                            }
                            else
                            {
                                // Any other kind records a failure for this index without
                                // throwing.
                                string erMsg = string.Format(Strings.Something_wrong_Cannot_create_child_of_the_with_type_Parent, parent.EntityType.ToString(), entityType.ToString(), parent.ToString());
                                Error(erMsg);
                                indices.Add(i);
                                errors.Add(erMsg);
                            }
                        }
                        catch (Exception exc)
                        {
                            // The full exception text goes to the log, while the caller receives
                            // only exc.Message.
                            Error(exc.ToString());
                            indices.Add(i);
                            errors.Add(exc.Message);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // The time is charged before rethrowing, as on every other exit from this
                    // method.
                    _context.total_CreateChildren += (DateTime.Now - t0);
                    // Only setup failures reach this point, because per-name failures are caught
                    // inside the loop. The out parameters need not be assigned here, since the
                    // method leaves by throwing.
                    throw new LabCalcException(Error(String.Format(Strings.Cannot_CreateChildren, exc.Message)), ConsoleExitCode.Error);
                }

                // -----------------------------------------------------------------
                
                failedIndices = indices.ToArray();
                // Both arrays have equal length and matching order, so
                // errorMessagesForFailedIndices[k] explains names[failedIndices[k]].
                errorMessagesForFailedIndices = errors.ToArray();

                SsidHelper.TraceInfo(_context, "end TestDataAccessor.CreateChildren");
                _context.total_CreateChildren += (DateTime.Now - t0); 
            }
        }

        // ---------------------------------------------------------------------

        public void Delete([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] fullUris,
                           [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] out int[] failedIndices, 
                           [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] errorMessagesForFailedIndices)
        {
            // Deletes each URI according to its kind: channels through their section, sections
            // through their test, and tests through the instance data. Failures are collected per
            // item instead of being thrown. A null or empty array yields empty out arrays.
            DateTime t0 = DateTime.Now;
            InstanceMustBePresent();

            int count = 0;
            if (fullUris != null)
            {
                count = fullUris.Length;
            }
            // count serves only the trace; a null array is logged as count = 0.
            SsidHelper.TraceInfo(_context, string.Format("TestDataAccessor.Delete ( count = {0} )", count));

            lock (InstanceData.Lock())
            {
                List<int> indicesFailed = new List<int>();
                List<string> errorsForIndices = new List<string>();

                if (fullUris != null && fullUris.Length > 0)
                {
                    for (int i = 0; i < fullUris.Length; i++)
                    {
                        try
                        {
                            // Each URI is parsed inside its own try, so a URI that fails to parse
                            // fails only its own index.
                            UriHandler fullUri = new UriHandler(fullUris[i]);
                            // -------------------------------------------------------------

                            if (fullUri.IsEmpty)
                            {
                                // An empty URI is recorded as a failure for this index, with the
                                // message logged through Error.
                                string erMsg = Strings.Cache_Cannot_delete_Entity_with_empty_uri;

                                indicesFailed.Add(i);
                                errorsForIndices.Add(Error(erMsg));
                            }

                            // -------------------------------------------------------------

                            if (fullUri.EntityType == Entity.Channel)
                            {
                                // The section and test are taken from the channel URI's parents.
                                // Both are reached through GetOrCreate calls before DeleteChannel
                                // runs on the section.
                                UriHandler sectionUri = fullUri.Parent;
                                UriHandler testUri = sectionUri.Parent;

                                InstanceData.GetOrCreateTestValue(_context, testUri)
                                            .GetOrCreateSection(_context, sectionUri)
                                            .DeleteChannel(_context, fullUri);

                                // Channel and section deletes return no status of their own, so
                                // only an exception marks them as failed.
                                continue;
                            }

                            // -------------------------------------------------------------

                            if (fullUri.EntityType == Entity.Section)
                            {
                                UriHandler testUri = fullUri.Parent;

                                // DeleteSection receives the URI as a string, through the explicit
                                // conversion from UriHandler.
                                InstanceData.GetOrCreateTestValue(_context, testUri).DeleteSection(_context, (string)fullUri);

                                continue;
                            }

                            // -------------------------------------------------------------

                            if (fullUri.EntityType == Entity.Test)
                            {
                                // Test deletion reports through the text it returns. A non-blank
                                // string counts as a failure, while a blank or null string means
                                // success.
                                string erMsg = InstanceData.DeleteTest(_context, fullUri);

                                if (!string.IsNullOrWhiteSpace(erMsg))
                                {
                                    indicesFailed.Add(i);
                                    errorsForIndices.Add(Error(erMsg));
                                }
                            }

                            // -------------------------------------------------------------

                        }
                        catch (Exception exc)
                        {
                            Error(exc.ToString());

                            indicesFailed.Add(i);
                            errorsForIndices.Add(exc.Message);
                        }
                    }
                }

                // Indices are recorded in input order. For example, if items 1 and 3 of four fail,
                // failedIndices is {1, 3}.
                failedIndices = indicesFailed.ToArray();
                errorMessagesForFailedIndices = errorsForIndices.ToArray();

                SsidHelper.TraceInfo(_context, "end TestDataAccessor.Delete");
                _context.total_Delete += (DateTime.Now - t0);
            }
        }

        // ---------------------------------------------------------------------

        public void ListChildren([In, MarshalAs(UnmanagedType.BStr)] string parentUri,
                                 [In, MarshalAs(UnmanagedType.BStr)] string nameRegExp,
                                 [In, MarshalAs(UnmanagedType.I4)] Entity entityType,
                                 [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] uris)
        {
            // Returns the URIs of children of one kind under parentUri whose names match
            // nameRegExp. Tests are discovered on disk, while sections and channels come from the
            // in-memory lists of the parent test or section.
            DateTime t0 = DateTime.Now;
            InstanceMustBePresent();

            lock (InstanceData.Lock())
            {
                // Set first so that the early return from the Test branch's catch hands back an
                // empty array.
                uris = new string[0];
                List<string> rslt = new List<string>();

                UriHandler parent = new UriHandler(parentUri);

                // The pattern is case-insensitive and unanchored, so "ch" matches both "Ch1" and
                // "Patch"; use ^ and $ to match whole names. A null or invalid pattern throws
                // here, before any result is built.
                Regex namesPattern = new Regex(nameRegExp, RegexOptions.IgnoreCase);

                // -----------------------------------------------------------------

                Entity childType = parent.ChildType();

                // проверяем родительский узел

                if (childType != entityType
                    || entityType != Entity.Test
                       && entityType != Entity.Section
                       && entityType != Entity.Channel)
                {
                    // Unlike CreateChildren, a wrong kind is thrown here, because this method has
                    // no per-item arrays to report into.
                    string erMsg = string.Format(Strings.Cannot_to_list_child_of_the_type_inside_parrent, entityType.ToString(), parent.EntityType.ToString());

                    _context.total_ListChildren += (DateTime.Now - t0);
                    throw new LabCalcException(Error(erMsg), ConsoleExitCode.Error);
                }

                // -----------------------------------------------------------------

                TestValue parentTest = null;
                SectionValue parentSection = null;

                // The parent test and section are resolved through GetOrCreate calls, as in
                // CreateChildren. They are needed only by the Section and Channel branches below.
                UriHandler parentTestUri = UriHandler.Create(parent.GetEntityUri(Entity.Test));
                if (!parentTestUri.IsEmpty)
                {
                    parentTest = InstanceData.GetOrCreateTestValue(_context, parentTestUri);
                }
                UriHandler parentSectionUri = UriHandler.Create(parent.GetEntityUri(Entity.Section));
                if (!parentSectionUri.IsEmpty)
                {
                    parentSection = parentTest.GetOrCreateSection(_context, parentSectionUri);
                }

                // -----------------------------------------------------------------

                if (entityType == Entity.Test)
                {
                    try
                    {
                        // Every subfolder of CalculationResults in the instance folder is a
                        // candidate test, and that subfolder's TestData folder is the test's
                        // folder.
                        DirectoryInfo d = new DirectoryInfo(Path.Combine(InstanceData._instanceFolder, "CalculationResults"));

                        // Выбираем все файлы - Structure.dat и создаем по ним тесты. 

                        foreach (DirectoryInfo f in d.GetDirectories())
                        {
                            string folder = Path.Combine(f.FullName, "TestData");

                            // A test already known for this folder is reused. Only otherwise is
                            // its Structure.dat loaded, and a null load result skips the folder.
                            TestValue testItem = InstanceData.FindTestByFolder(_context, folder);

                            if (testItem == null)
                            {
                                string d2s = Path.Combine(folder, "Structure.dat");
                                testItem = TestValue.LoadFromFile(_context, d2s);
                            }

                            if (testItem != null)
                            {
                                if(namesPattern.Match(testItem.Name).Success)
                                {
                                    rslt.Add(testItem.Uri);
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any error during the scan, such as a missing CalculationResults folder,
                        // is only logged. The call then returns an empty array rather than the
                        // matches found so far.
                        _context.Error(exc.Message);

                        _context.total_ListChildren += (DateTime.Now - t0);

                        return;
                    }
                }

                // -----------------------------------------------------------------

                if (entityType == Entity.Section)
                {
                    // Sections are listed only from the test named in parentUri; without one, the
                    // call throws.
                    if (parentTest == null)
                    {
                        throw new LabCalcException(Error(Strings.Something_wrong_Root_Test_is_empty_Cannot_to_list_sections), ConsoleExitCode.Error);
                    }
                    foreach (SectionValue v in parentTest._sections)
                    {
                        if (namesPattern.Match(v.Name).Success)
                        {
                            rslt.Add(v.Uri);
                        }
                    }
                }

                // -----------------------------------------------------------------

                if (entityType == Entity.Channel)
                {
                    // Channels are listed only from the section named in parentUri; without one,
                    // the call throws.
                    if (parentSection == null)
                    {
                        throw new LabCalcException(Error(Strings.Something_wrong_Root_Section_is_empty_Cannot_to_list_channels), ConsoleExitCode.Error);
                    }
                    foreach (ChannelValue v in parentSection._channels)
                    {
                        if (namesPattern.Match(v.Name).Success)
                        {
                            rslt.Add(v.Uri);
                        }
                    }
                }

                // -----------------------------------------------------------------

                uris = rslt.ToArray();
                // Time is added on this normal exit and in the Test branch's catch.
                _context.total_ListChildren += (DateTime.Now - t0);
            }
        }

        // ---------------------------------------------------------------------

        public void SetFathers([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] childUris,
                               [In, MarshalAs(UnmanagedType.BStr)]string fatherUri,
                               [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] out int[] failedIndices,
                               [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] errorMessagesForFailedIndices)
        {
            // Moves each child under the node at fatherUri. A channel is moved into the father's
            // section. A section has all its channels moved into the father's section and is then
            // deleted from its test. Results come back as parallel failure arrays.
            DateTime t0 = DateTime.Now;
            InstanceMustBePresent();

            lock (InstanceData.Lock())
            {
                // -----------------------------------------------------------------

                if (childUris == null || childUris.Length < 1)
                {
                    // A null or empty child list returns empty arrays at once.
                    failedIndices = new int[0];
                    errorMessagesForFailedIndices = new string[0];
                    _context.total_SetFathers += (DateTime.Now - t0);
                    return;
                }

                UriHandler fatherUri1 = UriHandler.Create(fatherUri);

                if (fatherUri1.IsEmpty)
                {
                    // An empty father URI fails every child with one shared message, in the same
                    // way as CreateChildren's whole-batch rejection.
                    failedIndices = new int[childUris.Length];
                    errorMessagesForFailedIndices = new string[childUris.Length];

                    string globalErrorMessage = string.Format(Strings.Cannot_to_set_the_father_as, fatherUri);
                    Error(globalErrorMessage);

                    for (int i = 0; i < childUris.Length; i++)
                    {
                        failedIndices[i] = i;
                        errorMessagesForFailedIndices[i] = globalErrorMessage;
                    }
                    _context.total_SetFathers += (DateTime.Now - t0);
                    return;
                }

                // -----------------------------------------------------------------

                List<int> indicesFailed = new List<int>();
                List<string> errorsForIndices = new List<string>();

                // -----------------------------------------------------------------
                // Если в родительском URI были явно указаны те узлы объектов, до
                // которых мы добирались через специальные методы, то неплохо бы 
                // убедиться, что эти объекты уже созданы и доступны - на всякий случай
                // в родительском URI могли быть указаны объекты Channel, Section {, Test},
                // но того объекта Test, который был в пути, еще не существует. 

                TestValue fatherUri1_Test = null;
                SectionValue fatherUri1_Section = null;

                // The father's test and section are resolved once, before the loop.
                // fatherUri1_Section stays null when the father URI names only a test.
                UriHandler testUri1_1 = UriHandler.Create(fatherUri1.GetEntityUri(Entity.Test));
                if (!testUri1_1.IsEmpty)
                {
                    fatherUri1_Test = InstanceData.GetOrCreateTestValue(_context, testUri1_1);
                }
                UriHandler sectionUri1_1 = UriHandler.Create(fatherUri1.GetEntityUri(Entity.Section));
                if (!sectionUri1_1.IsEmpty)
                {
                    fatherUri1_Section = fatherUri1_Test.GetOrCreateSection(_context, sectionUri1_1);
                }

                // -----------------------------------------------------------------

                for (int i = 0; i < childUris.Length; i++)
                {
                    try
                    {
                        // Blank child URIs are skipped silently and add no failure entry.
                        UriHandler childUri1 = UriHandler.Create(childUris[i]);
                        if (childUri1.IsEmpty)
                        {
                            continue;
                        }

                        // The child must be of the kind the father holds. For example, a channel
                        // URI given with a test as the father is refused at this point.
                        if (fatherUri1.ChildType() != childUri1.EntityType)
                        {
                            indicesFailed.Add(i);

                            string erMsg = string.Format(Strings.Cannot_create_child_inside_parrent, childUri1, fatherUri1);

                            errorsForIndices.Add(Error(erMsg));
                            continue;
                        }

                        // -------------------------------------------------------------
                        // Если в держащем URI (узле-"потомке") были явно указаны те узлы объектов, до
                        // которых мы добирались через специальные методы, то нужно
                        // убедиться, что эти объекты уже созданы и доступны

                        TestValue childUri1_Test = null;
                        SectionValue childUri1_Section = null;

                        // The child's own test and section are resolved through GetOrCreate calls.
                        // They serve as the source of the move.
                        UriHandler testUri1_2 = UriHandler.Create(childUri1.GetEntityUri(Entity.Test));
                        if (!testUri1_2.IsEmpty)
                        {
                            childUri1_Test = InstanceData.GetOrCreateTestValue(_context, testUri1_2);
                        }
                        UriHandler sectionUri1_2 = UriHandler.Create(childUri1.GetEntityUri(Entity.Section));
                        if (!sectionUri1_2.IsEmpty)
                        {
                            childUri1_Section = childUri1_Test.GetOrCreateSection(_context, sectionUri1_2);
                        }

                        // -------------------------------------------------------------

                        // Если нашли, что потомок - это Channel
                        if (childUri1.EntityType == Entity.Channel)
                        {
                            // Compares the two SectionValue references. A channel already in the
                            // target section is only traced as a warning and is not counted as a
                            // failure.
                            if (fatherUri1_Section == childUri1_Section)
                            {
                                SsidHelper.TraceInfo(_context, "        WARNING: Cannot move Channel to oneself " + childUri1.ToString() + ".");
                                continue;
                            }

                            DateTime mt0 = DateTime.Now;
                            // MoveChannel reports through its returned string. The time around it
                            // also goes to total_MoveChannel, on top of the SetFathers total.
                            string erMsg = MoveChannel(_context, childUri1, childUri1_Section, fatherUri1_Section);
                            _context.total_MoveChannel += (DateTime.Now - mt0);

                            if (!string.IsNullOrWhiteSpace(erMsg))
                            {
                                indicesFailed.Add(i);
                                errorsForIndices.Add(Error(erMsg));
                            }

                            continue;
                        }

                        // Если выяснилось, что потомок - это Section
                        if (childUri1.EntityType == Entity.Section)
                        {
                            // Если у папаши вдруг не существует Section, то она
                            // создается внутри его Test с именем переносимой секции

                            if (fatherUri1_Section == null)
                            {
                                // The new section takes the child section's name under the
                                // father's test. It stays in fatherUri1_Section for the rest of
                                // the loop, so later sections in the same call merge their
                                // channels into it.
                                sectionUri1_1 = testUri1_1.AddChild(childUri1_Section.Name);
                                if (!sectionUri1_1.IsEmpty)
                                {
                                    fatherUri1_Section = fatherUri1_Test.GetOrCreateSection(_context, sectionUri1_1);
                                }
                            }


                            // A missing source section or test fails this child alone, and the
                            // loop moves on.
                            if (childUri1_Section == null)
                            {
                                string erMsg = string.Format(Strings.Target_section_does_not_exist_urichildSection, sectionUri1_2);

                                indicesFailed.Add(i);
                                errorsForIndices.Add(Error(erMsg));
                                continue;
                            }

                            if (childUri1_Test == null)
                            {
                                string erMsg = string.Format(Strings.Target_Test_does_not_exist, testUri1_2);

                                indicesFailed.Add(i);
                                errorsForIndices.Add(Error(erMsg));
                                continue;
                            }

                            if (fatherUri1_Section == childUri1_Section)
                            {
                                // A section re-parented into itself is traced as a warning and
                                // left untouched.
                                SsidHelper.TraceInfo(_context, "        WARNING: Cannot move Section to oneself " + childUri1_Section.Uri + ".");
                                continue;
                            }

                            // Выбираем набор каналов для текущей секции - если их не выбрать, то перечислять 
                            // будет нечего после того, как мы подчистим список
                            bool channelMoveFailed = false;
                            // Moving stops at the first failure. For example, with channels a, b
                            // and c where b fails, a is already in the father's section, b and c
                            // stay behind, and one failure is recorded for this child.
                            foreach (ChannelValue childChannel in new List<ChannelValue>(childUri1_Section._channels))
                            {
                                UriHandler childChannelUri1 = UriHandler.Create(childChannel.Uri);

                                // Обрабатываем один каналу
                                DateTime mt0 = DateTime.Now;
                                string erMsg = MoveChannel(_context, childChannelUri1, childUri1_Section, fatherUri1_Section);
                                _context.total_MoveChannel += (DateTime.Now - mt0);

                                if (!string.IsNullOrWhiteSpace(erMsg))
                                {
                                    indicesFailed.Add(i);
                                    errorsForIndices.Add(Error(erMsg));
                                    channelMoveFailed = true;
                                    break;
                                }
                            }

                            // The source section is deleted only when all of its channels were
                            // moved, so channels left behind after a failed move are kept.
                            if (!channelMoveFailed)
                            {
                                childUri1_Test.DeleteSection(_context, (string)sectionUri1_2);
                            }
                            continue;
                        }

                        // Any other child kind throws at this point. The catch below turns the
                        // exception into a failure for this index, and the loop continues.
                        _context.total_SetFathers += (DateTime.Now - t0);
                        throw new NotImplementedException(Strings.Type_is_not_Channel_or_Section);
                    }
                    catch (Exception exc)
                    {
                        indicesFailed.Add(i);
                        // In this loop only exc.Message is logged and returned, not the full
                        // exception text.
                        errorsForIndices.Add(Error(exc.Message));
                    }
                }

                failedIndices = indicesFailed.ToArray();
                errorMessagesForFailedIndices = errorsForIndices.ToArray();
                // Time is added again on this final exit.
                _context.total_SetFathers += (DateTime.Now - t0);
            }
        }

        /// <summary>
        /// Moves one channel from childSection to rootSection. It creates a channel of the same
        /// name in the target, gives it a new vector holding the old vector's Data, and deletes the
        /// source. Returns an empty string on success or when there is nothing to do, and an error
        /// message otherwise. The body works through the field this._context throughout.
        /// </summary>
        string MoveChannel(SsidContext _context, UriHandler uriMovedItem, SectionValue childSection, SectionValue rootSection)
        {
            ExeCOMServer.Instance.NowInUse();
            // Missing sections are returned as messages rather than thrown, and the caller adds
            // them to its failure arrays.
            if (childSection == null)
            {
                return string.Format(Strings.Cannot_get_section_from_uri, uriMovedItem);
            }

            if (rootSection == null)
            {
                return Strings.The_tagret_section_for_moving_the_channal_is_null;
            }

            // ---------------------------------------------------------

            SsidHelper.TraceInfo(this._context, string.Format("TestDataAccessor.MoveChannel ({0}) {1}->{2}", uriMovedItem, childSection.Name, rootSection.Name));

            // ---------------------------------------------------------

            if (rootSection == childSection)
            {
                SsidHelper.TraceInfo(this._context, "        WARNING: Cannot move Channel to oneself..");
                return string.Empty;
            }

            // -----------------------------------------------------------------
            // Если Section прицепивается к себе и мы ничего не делаем то выходим 

            if (childSection.Uri.Equals(rootSection.Uri, StringComparison.OrdinalIgnoreCase))
            {
                // Besides the identity check above, two different section objects with the same
                // URI, compared case-insensitively, are also treated as a no-op.
                return string.Empty;
            }

            // -----------------------------------------------------------------

            UriHandler testUri2 = UriHandler.Create(rootSection.Uri).AddChild(uriMovedItem.Name);
            // testUri2 is the target section's URI with the channel's name appended. For example,
            // moving ch1 into section S2 targets S2's URI plus ch1, and a child already there is
            // refused so that nothing is overwritten.
            if (rootSection.ExistsChild(testUri2))
            {
                return string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.Cannot_move_the_channel_already_exists_one_inside, uriMovedItem.Name, rootSection.Uri);
            }

            // -----------------------------------------------------------------

            ChannelValue oldChannel = childSection.GetOrCreateChannel(this._context, uriMovedItem);
            // The source channel is obtained and its vector read before anything is created in the
            // target.
            VectorValue oldVector = oldChannel.GetVector(this._context);

            ChannelValue newChannel = rootSection.GetOrCreateChannel(this._context, testUri2);
            VectorValue newVector = new VectorValue(this._context, (string)testUri2);
            newVector.Data = oldVector.Data;

            // The target receives its vector before the source is deleted. If any earlier step
            // throws, the exception reaches the caller's catch and the source channel is left in
            // place.
            newChannel.SetVector(this._context, newVector);
            childSection.DeleteChannel(this._context, uriMovedItem);
            return string.Empty;
        }

        /// <summary>
        /// Writes a batch of property values to one Test, Section or Channel by dispatching to that
        /// node's SetProperties, which fills the failure arrays. A null or empty batch changes
        /// nothing and returns empty arrays.
        /// </summary>
        public void SetProperties([In, MarshalAs(UnmanagedType.BStr)] string entityUri,
                                  [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_DISPATCH)] IPropertyValue[] newPropertyValues,
                                  [In,MarshalAs(UnmanagedType.I4)] SetMode arraySetMode,
                                  [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)] out int[] failedIndices,
                                  [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] errorMessagesForFailedIndices)
        {
            if (string.IsNullOrWhiteSpace(entityUri))
            {
                // A blank URI is normalised to the empty string before parsing.
                entityUri = string.Empty; 
            }

            DateTime t0 = DateTime.Now;
            InstanceMustBePresent();

            // The out arrays start out empty, so that a failure caught below still hands back
            // valid arrays. A failure caught below marks every property as failed.
            failedIndices = new int[0];
            errorMessagesForFailedIndices = new string[0];

            lock (InstanceData.Lock())
            {
                SsidHelper.TraceInfo(_context, "TestDataAccessor.SetProperties (" + entityUri + ") " + arraySetMode.ToString());

                if (newPropertyValues != null && newPropertyValues.Length > 0)
                {
                    // -----------------------------------------------------------------
                    for (int i = 0; i < newPropertyValues.Length; i++)
                    {
                        // Each name is traced inside its own try, because reading Name calls
                        // through the COM interface. A failure here is only logged and does not
                        // stop the write.
                        try
                        {
                            IPropertyValue propertyValue = newPropertyValues[i];
                            SsidHelper.TraceInfo(_context, string.Format("        [{0}] '{1}'", i, propertyValue.Name));
                        }
                        catch (Exception exc)
                        {
                            SsidHelper.TraceError(_context, exc.ToString());
                        }
                    }
                    // -----------------------------------------------------------------

                    try
                    {
                        // Parsing sits inside the try, so a URI that fails to parse fails every
                        // property through the catch below.
                        UriHandler entity = new UriHandler(entityUri);

                        // -------------------------------------------------------------

                        if (entity.EntityType == Entity.Channel)
                        {
                            UriHandler section = entity.Parent;
                            UriHandler test = section.Parent;

                            SectionValue sectionValu = InstanceData.GetOrCreateTestValue(_context, test).GetOrCreateSection(_context, section);

                            // For a channel, its section and test come from the URI's parents and
                            // are resolved through GetOrCreate calls. The section is also passed
                            // to the channel's SetProperties.
                            sectionValu.GetOrCreateChannel(_context, entity).SetProperties(_context, entity, sectionValu, newPropertyValues, arraySetMode, out failedIndices, out errorMessagesForFailedIndices);

                            // Each known kind returns right away. The end trace below therefore
                            // runs only for another kind, after an exception, or for an empty
                            // batch.
                            _context.total_SetProperties += (DateTime.Now - t0);
                            return;
                        }

                        // -------------------------------------------------------------

                        if (entity.EntityType == Entity.Section)
                        {
                            UriHandler testUri = entity.Parent;

                            TestValue testValu = InstanceData.GetOrCreateTestValue(_context, testUri);
                            SectionValue sectionValu = testValu.GetOrCreateSection(_context, entity);

                            // Sections and tests are written through static SetProperties methods
                            // that receive the resolved objects. A section call also receives its
                            // test.
                            SectionValue.SetProperties(_context, testValu, sectionValu, newPropertyValues, arraySetMode, out failedIndices, out errorMessagesForFailedIndices);

                            _context.total_SetProperties += (DateTime.Now - t0);
                            return;
                        }

                        // -------------------------------------------------------------

                        if (entity.EntityType == Entity.Test)
                        {
                            TestValue testValu = InstanceData.GetOrCreateTestValue(_context, entity);

                            TestValue.SetProperties(_context, testValu, newPropertyValues, arraySetMode, out failedIndices, out errorMessagesForFailedIndices);

                            _context.total_SetProperties += (DateTime.Now - t0);
                            return;
                        }

                        // -------------------------------------------------------------

                        failedIndices = new int[newPropertyValues.Length];
                        // Any other kind fails every property, each with its own message naming
                        // the property. For example, three properties give failedIndices {0, 1,
                        // 2}.
                        errorMessagesForFailedIndices = new string[newPropertyValues.Length];

                        for (int i = 0; i < newPropertyValues.Length; i++)
                        {
                            string msg = string.Format(BRARANIX.LabCalc.Environment.Localizaton.Strings.Entity_type_does_not_have_property, entity.EntityType, newPropertyValues[i].Name);

                            failedIndices[i] = i;
                            errorMessagesForFailedIndices[i] = Error(msg);
                        }
                    }
                    catch (Exception exc)
                    {
                        Error(exc.ToString());
                        // Arrays already filled by a callee that threw partway are replaced here.
                        failedIndices = new int[newPropertyValues.Length];
                        errorMessagesForFailedIndices = new string[newPropertyValues.Length];
                        for (int i = 0; i < newPropertyValues.Length; i++)
                        {
                            failedIndices[i] = i;
                            errorMessagesForFailedIndices[i] = exc.Message;
                        }
                    }
                }

                // -----------------------------------------------------------------

                SsidHelper.TraceInfo(_context, "end TestDataAccessor.SetProperties");
                _context.total_SetProperties += (DateTime.Now - t0);
            }
        }

        /// <summary>
        /// Reads the properties of the node named by entityUri, filtered by propertyKindsToFilter.
        /// Dispatch is by Test, Section or Channel. Errors are logged and never thrown to the COM
        /// caller.
        /// </summary>
        public void GetProperties([In, MarshalAs(UnmanagedType.BStr)] string entityUri, 
                                  [In, MarshalAs(UnmanagedType.I4)] PropertyKind propertyKindsToFilter, 
                                  [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_DISPATCH)] out IPropertyValue[] propertyValues)
        {
            DateTime t0 = DateTime.Now;
            InstanceMustBePresent();

            // Preset so that another kind, or a caught exception, still returns an array.
            propertyValues = new IPropertyValue[0];

            lock (InstanceData.Lock())
            {
                lock (InstanceData.Lock())
                {
                    SsidHelper.TraceInfo(_context, "TestDataAccessor.GetProperties (" + entityUri + ")");
                }

                try
                {
                    UriHandler entity = new UriHandler(entityUri);

                    // -------------------------------------------------------------

                    if (entity.EntityType == Entity.Channel)
                    {
                        UriHandler section = entity.Parent;
                        UriHandler test = section.Parent;

                        InstanceData.GetOrCreateTestValue(_context, test).GetOrCreateSection(_context, section).GetOrCreateChannel(_context, entity).GetProperties(_context, propertyKindsToFilter, entity, out propertyValues);

                        SsidHelper.TraceInfo(_context, "end TestDataAccessor.GetProperties");
                        _context.total_GetProperties += (DateTime.Now - t0);
                        return;
                    }

                    // -------------------------------------------------------------

                    if (entity.EntityType == Entity.Section)
                    {
                        UriHandler test = entity.Parent;

                        InstanceData.GetOrCreateTestValue(_context, test).GetOrCreateSection(_context, entity).GetProperties(_context, propertyKindsToFilter, out propertyValues);

                        SsidHelper.TraceInfo(_context, "end TestDataAccessor.GetProperties");
                        _context.total_GetProperties += (DateTime.Now - t0);
                        return;
                    }

                    // -------------------------------------------------------------

                    if (entity.EntityType == Entity.Test)
                    {
                        InstanceData.GetOrCreateTestValue(_context, entity).GetProperties(_context, propertyKindsToFilter, out propertyValues);

                        SsidHelper.TraceInfo(_context, "end TestDataAccessor.GetProperties");
                        _context.total_GetProperties += (DateTime.Now - t0);
                        return;
                    }

                    // -------------------------------------------------------------
                }
                catch (Exception exc)
                {
                    // The exception is only logged. The COM caller sees a normal return, with
                    // whatever propertyValues holds at that point.
                    Error(exc.ToString());
                }

                // -----------------------------------------------------------------

                SsidHelper.TraceInfo(_context, "end TestDataAccessor.GetProperties");
                _context.total_GetProperties += (DateTime.Now - t0);
            }
        }

        /// <summary>
        /// Returns the fixed name list for a node kind from TestDataConstants. The tree is not
        /// read, but InstanceMustBePresent still requires an open connection.
        /// </summary>
        public void GetPropertyNames([In, MarshalAs(UnmanagedType.I4)] Entity entityType,
                                     [In, MarshalAs(UnmanagedType.I4)] PropertyKind propertyKindsToFilter, 
                                     [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] out string[] propertyNames)
        {
            DateTime t0 = DateTime.Now;
            InstanceMustBePresent();

            lock (InstanceData.Lock())
            {
                // -----------------------------------------------------------------

                switch (entityType)
                {
                    case Entity.Test:

                        propertyNames = TestDataConstants.TestProperties;

                        _context.total_GetPropertyNames += (DateTime.Now - t0);
                        break;

                    case Entity.Section:

                        propertyNames = TestDataConstants.SectionProperties;

                        _context.total_GetPropertyNames += (DateTime.Now - t0);
                        break;

                    case Entity.Channel:

                        propertyNames = TestDataConstants.ChannelProperties;

                        _context.total_GetPropertyNames += (DateTime.Now - t0);
                        break;

                    default:

                        // Any other kind gets an empty array rather than null.
                        propertyNames = new string[0];
                        _context.total_GetPropertyNames += (DateTime.Now - t0);
                        break;
                }
            }
        }

        /// <summary>
        /// Because of ComRegisterFunction, COM registration calls this with the type being
        /// registered, and EditorBrowsable hides it from editors. The type is passed to
        /// COMHelper.RegasmRegisterLocalServer, and any exception propagates to the registering
        /// caller.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComRegisterFunction]
        public static void Register(Type t)
        {
            try
            {
                COMHelper.RegasmRegisterLocalServer(t);
            }
            catch (global::System.Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The unregistration counterpart of Register, called with the type being unregistered. It
        /// passes the type to COMHelper.RegasmUnregisterLocalServer and lets any exception
        /// propagate.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComUnregisterFunction]
        public static void Unregister(Type t)
        {
            try
            {
                COMHelper.RegasmUnregisterLocalServer(t);
            }
            catch (global::System.Exception e)
            {
                throw e;
            }
        }
    }
}
