/*
 * Extracts a zip archive into a folder named after an instance under a root path and reports the
 * outcome as a string: empty on success, otherwise an error text. Every entry is checked before
 * anything is written, so a single entry that resolves outside the target folder stops the whole
 * extraction.
 */
using System;
using System.IO;
using BRARANIX.LabCalc.Environment.Localizaton;
using Ionic.Zip;

namespace BRARANIX.LabCalc.Environment.Utilities
{
    public class Zip
    {
        public string UnZipFile(string InstanceName, string zipFilename, string RootPathToExtract, bool createTargetFolder,
            bool replaceTargetFiles)
        {
            string errorMessage = string.Empty;
            try
            {
                // The target is the folder InstanceName in RootPathToExtract; it is only created
                // when createTargetFolder is set.
                string extractFolder = Path.Combine(RootPathToExtract, InstanceName);
                if (createTargetFolder && !Directory.Exists(extractFolder))
                {
                    Directory.CreateDirectory(extractFolder);
                }
                // Existing files are kept unless replaceTargetFiles is set, in which case they are
                // overwritten without prompting.
                ExtractExistingFileAction existingFileAction = ExtractExistingFileAction.DoNotOverwrite;
                if (replaceTargetFiles)
                {
                    existingFileAction = ExtractExistingFileAction.OverwriteSilently;
                }
                if (!File.Exists(zipFilename))
                {
                    errorMessage = Strings.ZipFileNoFound;
                    return errorMessage;
                }
                using (ZipFile zip = ZipFile.Read(zipFilename))
                {
                    string baseFolder = Path.GetFullPath(extractFolder);
                    // The trailing separator keeps a sibling folder such as "inst2" from passing
                    // the prefix test meant for "inst".
                    if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        baseFolder += Path.DirectorySeparatorChar;
                    }
                    foreach (ZipEntry entry in zip.Entries)
                    {
                        string targetPath = Path.GetFullPath(Path.Combine(baseFolder, entry.FileName));
                        // An entry such as "../x.txt" resolves into the root rather than the
                        // target folder and fails this check; the thrown IOException then becomes
                        // the returned message.
                        if (!targetPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new IOException(string.Format("The archive entry '{0}' points outside of the folder '{1}'.", entry.FileName, extractFolder));
                        }
                    }
                    zip.ExtractAll(extractFolder, existingFileAction);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from reading, checking or extracting are returned as their message
                // instead of propagating.
                errorMessage = ex.Message;
            }
            return errorMessage;
        }
    }
}
