namespace BRARANIX.LabCalc.Environment.Localization
{
    /// <summary>
    /// Класс-обертка для XML документации пространства имен
    /// </summary>
    class NamespaceDoc { }
}
