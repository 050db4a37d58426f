namespace BRARANIX.LabCalc.TestData
{
    /// <summary>
    /// Пакет содержит типы данных всего приложения:
    /// <list type="bullet">
    /// <item>
    /// <description><see cref="Scalar"/></description>
    /// </item>
    /// <item>
    /// <description><see cref="Array"/></description>
    /// </item>
    /// <item>
    /// <description><see cref="Value"/></description>
    /// </item>
    /// <item>
    /// <description><see cref="Measure"/></description>
    /// </item>
    /// </list>
    /// Данные по этим типам упаковываются в архив.
    /// <para/>
    /// Хранение данных по одному и тому же типу организуется с с помощью коллекций.
    /// В частности, <see cref="ValueStorage"/> и <see cref="MeasureStorage"/>.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
