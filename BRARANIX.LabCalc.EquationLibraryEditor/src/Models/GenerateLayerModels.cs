/*
 * Sorts file paths into LayerModel entries for display. Paths under a CalculationLibrary folder
 * inside the LabCalc Data folder get the Standard, Patches or Custom type from their subfolder,
 * and any other path becomes Arbitrary. GetLayeredModel does the classifying, and GetModel
 * confirms that a library path sits under the Data folder of the current LabCalc root.
 */
#pragma warning disable 1591
namespace BRARANIX.LabCalc.Equation.Library.UI.Models
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using BRARANIX.LabCalc.Environment;
    using BRARANIX.LabCalc.Equation.Library.UI.Properties;

    public class GenerateLayerModels
    {
        /// <summary>
        /// Holds data constant.
        /// </summary>
        public const string Data = "Data";

        /// <summary>
        /// The standard
        /// </summary>
        public const string Standard = "Standard";

        /// <summary>
        /// The patches constant.
        /// </summary>
        public const string Patches = "Patches";

        /// <summary>
        /// The custom constant.
        /// </summary>
        public const string Custom = "Custom";

        /// <summary>
        /// The arbitrary constant.
        /// </summary>
        public const string Arbitrary = "Arbitrary";

        /// <summary>
        /// The standard identification constant.
        /// </summary>
        private static readonly string StandardTypeIdentifier = string.Join(Path.DirectorySeparatorChar.ToString(), "", "CalculationLibrary", "Standard", "");

        /// <summary>
        /// The patches identification constant.
        /// </summary>
        private static readonly string PatchesTypeIdentifier = string.Join(Path.DirectorySeparatorChar.ToString(), "", "CalculationLibrary", "Patches", "");

        /// <summary>
        /// The custom identification constant.
        /// </summary>
        private static readonly string CustomTypeIdentifier = string.Join(Path.DirectorySeparatorChar.ToString(), "", "CalculationLibrary", "Custom", "");

        /// <summary>
        /// Gets the layered model. Splits paths. 
        /// </summary>
        /// <param name="paths">The paths.</param>
        public static List<LayerModel> GetLayeredModel(IEnumerable<string> paths)
        {
            var layerModel = new List<LayerModel>();

            // The output keeps the input order of the paths that are kept.
            foreach (var path in paths)
            {
                // Null and empty paths are skipped.
                if (!string.IsNullOrEmpty(path))
                {
                    // Both tests are plain, case-sensitive substring tests, so Data matches
                    // anywhere in the path. A path that passes them but lies in none of the three
                    // type folders is dropped rather than listed as Arbitrary.
                    if (path.Contains("CalculationLibrary") && path.Contains(Data))
                    {
                        // The identifiers carry a separator on each side, e.g.
                        // \CalculationLibrary\Standard\ on Windows, so only a whole folder name
                        // matches, not StandardOld.
                        if (path.Contains(StandardTypeIdentifier))
                        {
                            // GetModel can return null, and a null model is not added to the list.
                            var model = GetModel(path, Standard);
                            if (model != null)
                            {
                                layerModel.Add(model);
                            }
                        }
                        else if (path.Contains(PatchesTypeIdentifier))
                        {
                            var model = GetModel(path, Patches);
                            if (model != null)
                            {
                                layerModel.Add(model);
                            }
                        }
                        else if (path.Contains(CustomTypeIdentifier))
                        {
                            var model = GetModel(path, Custom);
                            if (model != null)
                            {
                                layerModel.Add(model);
                            }
                        }
                    }
                    else
                    {
                        // Arbitrary entries are kept with no further check.
                        layerModel.Add(new LayerModel { Path = path, Type = Arbitrary, FileName = Path.GetFileName(path) });
                    }
                }
            }

            return layerModel;
        }

        /// <summary>
        /// Gets the model of the path.
        /// </summary>
        /// <param name="channelPath">The path.</param>
        /// <param name="type">The layer type.</param>
        private static LayerModel GetModel(string channelPath, string type)
        {
            // Only the last folder name of the LabCalc root is used, e.g. a root ending in LabCalc
            // gives LabCalc\Data as the required fragment. With a root of no segments the fragment
            // is just Data.
            var lcAttempt = Deployment.PathToRootFolderLabCalc.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            string lcFolderName = string.Empty;

            if (lcAttempt.Length != 0)
            {
                lcFolderName = lcAttempt.GetValue(lcAttempt.Length - 1) as string;
            }

            var dataFolder = Path.Combine(lcFolderName, "Data");

            // A library path outside that Data folder gives null, which GetLayeredModel leaves
            // out.
            if (!channelPath.Contains(dataFolder))
            {
                return null;
            }

            var fileName = Path.GetFileName(channelPath);
            var path = channelPath;

            return new LayerModel { Type = type, FileName = fileName, Path = path };
        }
    }
}
