namespace BRARANIX.LabCalc.Environment.Utilities
{
    /// <summary>
    /// Level of an equation library URI; the order is the depth in the URI (Storage/sect/ch/cond).
    /// </summary>
    public enum ELtagsInXML
    {
        Storage = 0,
        sect = 1,
        ch = 2,
        cond = 3,
    }

    /// <summary>
    /// Registry hives that file extensions are registered in.
    /// </summary>
    public enum KeyHiveSmall
    {
        ClassesRoot = 0,
        CurrentUser = 1,
        LocalMachine = 2,
        HKEY_CURRENT_USER = CurrentUser,
    }
}
