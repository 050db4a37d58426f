/*
 * Registers a file extension in the Windows registry by pointing the extension key at a program
 * identifier, then filling that identifier's key with a description, an icon and an open command;
 * it can also check whether an extension key exists. KeyHiveSmall picks the hive: ClassesRoot is
 * written at its top level, while CurrentUser and LocalMachine write under Software\Classes.
 */
using System;
using Microsoft.Win32;



namespace BRARANIX.LabCalc.Environment.Utilities
{
	// !!! Изменение регистров требует прав администратора !!! 

 public class FileExtentionController
	{
		// Create an association for the file extension in the OS
	 public static void CreateAssociation(string progId, string extension, string description, string application, string icon, 
			KeyHiveSmall hive = KeyHiveSmall.CurrentUser)
		{
			RegistryKey key = null;

			// Each branch first sets the extension's default value to progId, then creates or
			// opens the progId key that the later steps fill.
			switch (hive)
			{
				case KeyHiveSmall.ClassesRoot:
					Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(extension).SetValue(String.Empty, progId);
					key = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(progId);
					break;
				case KeyHiveSmall.CurrentUser:
					Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + extension).SetValue(String.Empty, progId);
					key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Classes\" + progId);
					break;
				case KeyHiveSmall.LocalMachine:
					Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Classes\" + extension).SetValue(String.Empty, progId);
					key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Classes\" + progId);
					break;
			}

			if (key != null)
			{
				// A null argument leaves its value unwritten, so a call can update only part of an
				// existing association.
				if (description != null)
					key.SetValue(String.Empty, description);
				if (icon != null)
				{
					key.CreateSubKey("DefaultIcon").SetValue(String.Empty, icon, RegistryValueKind.ExpandString);
					key.CreateSubKey(@"Shell\Open").SetValue("icon", icon, RegistryValueKind.ExpandString);
				}
				// The command is stored as "application" "%1", so the shell passes the opened file
				// as one quoted argument; ExpandString lets %VAR% references in these paths
				// expand.
				if (application != null)
					key.CreateSubKey(@"Shell\Open\command").SetValue(String.Empty, "\"" + application + "\" \"%1\"", RegistryValueKind.ExpandString);
			}

			key.Flush();
			key.Close();
		}

        public static bool TestAssociation(string extension, KeyHiveSmall hive)
        {
            bool retVal = false;
            switch (hive)
			{
				case KeyHiveSmall.ClassesRoot:
                    // Only the existence of the extension key is tested, not which progId it
                    // names.
                    retVal = (Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension) != null);
					break;
				case KeyHiveSmall.CurrentUser:
                    retVal = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + extension) != null;
					break;
				case KeyHiveSmall.LocalMachine:
                    retVal = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Classes\" + extension) != null;
					break;
			}
            return retVal;
        }


	}

}
