/*
 * Lets tests build or replace the Core singleton and inject its logger, unit provider and
 * calculation tracker through reflection. The three injection setters all pass through
 * SetCoreProperty, which writes to the core cached in s_core. SetApplicationSettingsInstance
 * instead caches a freshly initialized core, so injections made after it apply to the returned
 * core.
 */
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
using System;
using System.Reflection;

namespace BRARANIX.LabCalc.Environment
{
    public static class StubCoreInitializer
    {
        /// <summary>
        /// Core that receives every injection; it stays null until SetCoreProperty or
        /// SetApplicationSettingsInstance creates one.
        /// </summary>
        private static Core s_core;

        public static void SetLogger(Logger logger) =>
            SetCoreProperty("Logger", logger);


        public static void SetUnitProvider(IUnitProvider provider) =>
            SetCoreProperty("UnitProvider", provider);

        public static Core SetApplicationSettingsInstance(string instance)
        {
            Core.Instance = null;
            // A null instance becomes an empty string after the -i switch, and the result is
            // cached so later setters change this core.
            return s_core = Core.Initialize(
                new ApplicationSettings(new string[] { "-i", instance ?? string.Empty }, true)
            );
        }

        public static void SetCalculationTrackerProvider(BRARANIX.LabCalc.Calculation.Tracker.CalculationTrackerBase provider) =>
            SetCoreProperty("Tracker", provider);

        public static void SetCoreProperty(string propertyName, object value)
        {
            if (s_core == null)
            {
                // With no core yet, the non-public parameterless constructor builds one, and it is
                // stored in the private static instance field so readers of the singleton see the
                // object the setters change.
                s_core = (Core)typeof(Core)
                    .GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { }, null)
                    .Invoke(null);

                typeof(Core)
                    .GetField("instance", BindingFlags.NonPublic | BindingFlags.Static)
                    .SetValue(null, s_core);
            }

            // The property must be public; for an unmatched name, GetProperty returns null and
            // this call throws.
            typeof(Core)
                .GetProperty(propertyName)
                .SetValue(s_core, value, null);
        }
    }
}
