namespace BRARANIX.LabCalc.Environment.Enums
{
    /// <summary>
    /// Класс-обертка для XML документации пространства имен
    /// </summary>
    class NamespaceDoc { }
}
