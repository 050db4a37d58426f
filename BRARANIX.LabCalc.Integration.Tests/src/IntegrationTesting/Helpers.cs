/*
 * Points a named configuration instance at the dummy unit provider by writing its assembly file
 * name and full type name into that instance's environment config INI file.
 */
using BRARANIX.LabCalc.Environment;
using BRARANIX.LabCalc.Environment.Settings;

namespace IntegrationTesting
{
    public static class Helpers
    {
        private const string environmentConfigIni =
            "BRARANIX.LabCalc.EnvironmentConfig.ini";

        private const string unitProviderAssemblyKey = @"UnitProvider\Assembly";
        private const string unitProviderTypeKey = @"UnitProvider\Type";

        public static void SetUnitProviderDummyForInstance(string instanceName)
        {
            // The INI file is looked up inside the folder that Deployment resolves for the
            // instance name.
            var pathToConfigurationInstanceFolder = Deployment.GetPathToConfiguratonEnvironmentFolder(instanceName);
            var instanceConfig = new IniFileAccessor(System.IO.Path.Combine(pathToConfigurationInstanceFolder, environmentConfigIni));
            instanceConfig.WriteKey(unitProviderAssemblyKey, "BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy.dll");
            instanceConfig.WriteKey(unitProviderTypeKey, "BRARANIX.LabCalc.TestData.Transformation.UnitProviderDummy.UnitProvider");
        }
    }
}
