namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    /// Element type of a vector. The order is the widening order VectorMath relies on:
    /// Boolean &lt; Int32 &lt; Double &lt; String; Null means "not known yet".
    /// </summary>
    public enum DataType
    {
        Null = 0,
        Boolean = 1,
        Int32 = 2,
        Double = 3,
        String = 4,
        Date = 5,
    }
}
