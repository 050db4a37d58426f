/*
 * Process-wide registry of InstanceValue objects, reached through the static Instance singleton,
 * with one lock guarding both the dictionary and the lazily created shared context. Clients get
 * instances from GetOrCreateInstance, which adds a reference, and give them back through
 * Disconnect, which only drops the reference. Instances leave memory later, when
 * UnloadUnusedInstances finds them idle or UnloadAll clears everything; in both cases
 * LeaveInstance is called first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using System.Security.Permissions;
using BRARANIX.LabCalc.Environment.Logging;
using System.Diagnostics;
using BRARANIX.LabCalc.Environment.Localizaton;

namespace BRARANIX.LabCalc.TestData.Cache.COM
{
    [ComVisible(false)]
    public class Manager
    {
        /// <summary>
        /// Keyed by the upper-cased instance name, so "abc" and "ABC" share one InstanceValue.
        /// </summary>
        Dictionary<string, InstanceValue> _instances = new Dictionary<string, InstanceValue>();
        object lock_instancesAccess = new object();
        SsidContext _context;

        static public Manager Instance
        {
            get
            {
                return _instance;
            }
        }

        public string GlobalInstanceName { get; set; } = "NoInstance";

        /// <summary>
        /// Private, so the static _instance is the only Manager.
        /// </summary>
        Manager()
        { }

        internal void Release()
        {
        }

        /// <summary>
        /// Reading this property may create the unique context through GetUniqueContext.
        /// </summary>
        internal BRARANIX.LabCalc.Environment.Logging.Logger Log
        {
            get { return GetUniqueContext()._core.Logger; }
        }

        public bool IsPersistantModeOnSave { get; set; }


        /// <summary>
        /// Uses double-checked creation: the outer null test skips the lock on later calls, and the
        /// inner test stops two threads that both saw null from creating two contexts. A context
        /// that reports an error throws instead of being stored, so the next call tries again.
        /// </summary>
        internal SsidContext GetUniqueContext()
        {
            if (_context == null)
            {
                lock (lock_instancesAccess)
                {
                    if (_context == null)
                    {

                        string ssid = string.Format("-i {0} -l 2", "NoInstance");
                        var context = new SsidContext(ssid);

                        if (context.IsError)
                        {
                            throw new ApplicationException(string.Format(Strings.failed_to_initialize_the_cache_context_associated_with_a_single_instance_because, "NoInstance", context._error));
                        }
                        _context = context;
                        _context.Info("Manager.GetUniqueContext ( " + ssid + " )");
                    }
                }
            }

            return _context;
        }

        /// <summary>
        /// Replaces the shared context under the lock; a context in error throws and leaves the old
        /// one in place.
        /// </summary>
        internal void SetUniqueContext(SsidContext context)
        {
            lock (lock_instancesAccess)
            {
                if (context.IsError)
                {
                    throw new Exception(context._error);
                }
                _context = context;
            }
        }


        private static Manager _instance = new Manager();


        /// <summary>
        /// Returns an existing instance or creates one, adding a reference in both cases. Any
        /// exception inside, including the one thrown for a blank name, is caught and null is
        /// returned.
        /// </summary>
        public InstanceValue GetOrCreateInstance(string name)
        {
            lock (lock_instancesAccess)
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(name))
                    {
                        throw new ApplicationException(Strings.Cache_Name_Instance_is_Empty);
                    }

                    var name2 = name.ToUpper();
                    // acquire instance value
                    if (_instances.ContainsKey(name2))
                    {
                        var _instanceValue2 = _instances[name2];
                        _instanceValue2.AddRef();
                        return _instanceValue2;
                    }
                    var _instanceValue = new InstanceValue(name);
                    _instanceValue.AddRef();
                    _instances[name2] = _instanceValue;

                    return _instanceValue;
                }
                catch (Exception)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// A null context, or one without InstanceData, is ignored.
        /// </summary>
        public void Disconnect(SsidContext context)
        {
            lock (lock_instancesAccess)
            {
                if (context != null && context.InstanceData != null)
                    // do not unload Instance on disconnect
                    // always leave it loaded until it becomes inactive
                    context.InstanceData.ReleaseRef();
            }
        }
        /// <summary>
        /// Calls LeaveInstance with a null context on each instance, then replaces the dictionary;
        /// an exception is written to the console and the dictionary is not replaced.
        /// </summary>
        internal void UnloadAll()
        {
            lock (lock_instancesAccess)
            {
                try
                {
                    foreach (var kvp in _instances)
                    {
                        kvp.Value.LeaveInstance(null);
                    }
                    _instances = new Dictionary<string, InstanceValue>();
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc.ToString());
                }
            }
            Console.WriteLine("UnloadAll(), press any key ... ");
        }

        /// <summary>
        /// Keys are gathered first and removed in a second loop because the dictionary cannot be
        /// changed while it is being enumerated. Each removed instance gets LeaveInstance with a
        /// null context before it leaves the dictionary; an exception ends the pass and is logged.
        /// </summary>
        internal void UnloadUnusedInstances()
        {
            lock (lock_instancesAccess)
            {
                try
                {
                    List<string> forRemove = new List<string>();
                    foreach (var kvp in _instances)
                    {
                        if (kvp.Value.CanUnload(Log))
                        {
                            GetUniqueContext()._core.Logger.WriteStdInfo(" Remove instance    '" + kvp.Value.Name + "'.");
                            forRemove.Add(kvp.Key);
                        }
                    }
                    foreach (string instanceName in forRemove)
                    {
                        _instances[instanceName].LeaveInstance(null);
                        _instances.Remove(instanceName);
                    }
                }
                catch (Exception exc)
                {
                    Log.WriteStdError(exc.Message);
                }
            }
        }



    }
}
