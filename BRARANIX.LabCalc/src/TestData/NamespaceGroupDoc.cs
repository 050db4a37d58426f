namespace BRARANIX.LabCalc.TestData
{
    /// <summary>
    /// Проект состоит из пакета DataModel, в котором определены типы конкретных данных.
    /// <para/>
    /// Например, Scalar и его наслединки (DoubleScalar, StringScalar,...),
    /// Array (DoubleArray, StringArray,...).
    /// <para/>
    /// Пакет Cache служит для хранения множественных данных, например, 
    /// <list type="bullet">
    /// <item>
    /// <description><see cref="ValueStorage"/> данных типа <see cref="Value"/></description>
    /// </item>
    /// <item>
    /// <description><see cref="MeasureStorage"/> данных типа <see cref="Measure"/></description>
    /// </item>
    /// </list>
    /// </summary>
    internal class NamespaceGroupDoc
    {
    }
}
