/*
 * Test helper that installs a Core whose logger, unit provider and calculation tracker can be
 * swapped in by property name. All setters go through SetCoreProperty, which on first use builds a
 * Core through its non-public parameterless constructor and places it in Core's static state. It
 * then assigns the requested public property by reflection. s_core is static and so is shared
 * across tests, and SetApplicationSettingsInstance replaces it, so properties set before that call
 * stay on the earlier object.
 */
using BRARANIX.LabCalc.Calculation.Tracker;
using BRARANIX.LabCalc.Environment.Logging;
using BRARANIX.LabCalc.Environment.Settings;
using BRARANIX.LabCalc.TestData.Transformation.UnitProvider;
using System;

namespace BRARANIX.LabCalc.Environment
{
    public static class StubCoreInitializer
    {
        /// <summary>
        /// Null until the first setter or SetApplicationSettingsInstance call. Nothing here resets
        /// it, so a later test reuses whatever an earlier test built.
        /// </summary>
        private static Core s_core;
        public static void SetLogger(Logger logger)
        {
            SetCoreProperty(nameof(Core.Logger), logger);
        }
        public static void SetUnitProvider(IUnitProvider provider)
        {
            SetCoreProperty(nameof(Core.UnitProvider), provider);
        }
        public static Core SetApplicationSettingsInstance(string instance)
        {
            Core.Instance = null;
            // Core.Instance is cleared before Initialize runs. A null instance name is passed as
            // an empty string after the "-i" option.
            return s_core = Core.Initialize(new ApplicationSettings(new string[] { "-i", instance ?? "" }, true));
        }
        public static void SetCalculationTrackerProvider(CalculationTrackerBase provider)
        {
            SetCoreProperty(nameof(Core.Tracker), provider);
        }
        public static void SetCoreProperty(string propertyName, object value)
        {
            if (s_core == null)
            {
                s_core = (Core)typeof(Core).GetConstructor(
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic,
                    null,
                    Type.EmptyTypes,
                    null).Invoke(null);
                // Stored in Core's own private static field "instance", so code that reads
                // Core's static state sees the stub.
                typeof(Core).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(
                    null, 
                    s_core);
            }
            // A name that is not a public property of Core makes GetProperty return null, and this
            // line then throws NullReferenceException.
            typeof(Core).GetProperty(propertyName).SetValue(s_core, value, null);
        }
    }
}
