/*
 * Sketches call sequences for IEquationAccessor in three examples. The first connects to an XML
 * file, sets properties, creates sections, then saves and disconnects. The second lists the
 * conditions under a channel and picks properties by name. The third connects three files, patches
 * the first with the other two, then calls Flatten with a new file path.
 */
using BRARANIX.LabCalc.TestData.Cache;
using System;
using System.Linq;

namespace BRARANIX.LabCalc.Equation.Library.Storage
{
    class ExampleCoarseGrainedAPI
    {
        void CreationalExample()
        {
            IEquationAccessor my = null;
            my.Connect("D:\\LabCalc\\Data\\_Instance_\\CalculationSets\\_CalcSetDefinitionName_\\XML\\_CalcSetDefinitionName_.xml", createIfNotExisting: true);
            int[] indices;
            string[] uris;
            ChangedURICollection colllector;
            // Addition
            my.SetProperties("", new EquationPropertyValue[] { new EquationPropertyValue { Name = "Author", IsArray = false, Value = "You and me" } }, out indices, out uris, out colllector);
            // The two sections are created under the empty URI before the next call addresses one
            // of them by path.
            my.CreateChildren("", EquationEntity.Section, new string[] { "ModeResults", "Input" }, out indices, out uris, out colllector);
            // "/[sect]ModeResults" is the path of a section created in the line above, so the
            // order of these calls matters.
            my.SetProperties("/[sect]ModeResults", new EquationPropertyValue[] { new EquationPropertyValue { Name = "scv", IsArray = false, Value = "Input:SCV_Modes" } }, out indices, out uris, out colllector);

            //Saving to disk
            my.Save();
            my.Disconnect();
        }

        void ReadingExample()
        {
            // Reading from local file
            IEquationAccessor my = null;
            my.Connect("D:\\LabCalc\\Data\\_Instance_\\CalculationSets\\_CalcSetDefinitionName_\\XML\\_CalcSetDefinitionName_.xml", createIfNotExisting: false); // Type This for Read-Only connection

            string[] uris;
            my.ListChildren("/[sect]Conditional/[ch]EqualsConditionArrayEquals", "", EquationEntity.Condition, out uris);

            for (int i = 0; i < uris.Length; i++)
            {
                EquationPropertyValue[] properties;
                // The two PropertyKind flags are combined with a bitwise OR.
                my.GetProperties(uris[i], PropertyKind.Updatable | PropertyKind.Scalar, out properties);
                // Array.Find returns null when no property has that name.
                var conditionStatementProp = Array.Find(properties, p => p.Name == "condition");
                var conditionExpressionProp = Array.Find(properties, p => p.Name == "expression");
            }
        }

        void EquationAccessorAddingExample()
        {
            // Perfet for fast tasks
            IEquationAccessor my = null;
            my.Connect("D:\\LabCalc\\Data\\_Instance_\\FormulaLibrary\\Standard\\MyStandardInSingleFile.xml", false);
            IEquationAccessor patched = null;
            patched.Connect("D:\\LabCalc\\Data\\_Instance_\\FormulaLibrary\\Patch\\myPatch\\myPatchInSingleFile.xml", false);

            IEquationAccessor custom = null;
            custom.Connect("D:\\LabCalc\\Data\\_Instance_\\FormulaLibrary\\Custom\\myCustomInSingleFile.xml", false);

            // The standard file is patched first with the patch file and then with the custom
            // file; Flatten is called after both.
            my.Patch(patched, true);
            my.Patch(custom, true);


            // Mix
            my.Flatten("D:\\LabCalc\\Data\\MyNew_Instance_\\FormulaLibrary\\Standard\\MyBig(Standard+Patch+Custom)InSingleFile.xml", true);
        }

    }
}
