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
        NULL = Null,
        Unknown = Null,
        Integer = Int32,
        Int = Int32,
        BOOL = Boolean,
        INT = Int32,
        DOUBLE = Double,
        STRING = String,
        Empty = Null,
        Integer32 = Int32,
        Float64 = Double,
        Float = Double,
        ST_UNDEF = Null,
        SInt32 = Int32,
        string_ = String,
        Scalar = Double,
        DT_INVALID = Null,
        DT_STRING = String,
        Date = 5,
        None = Null,
        TEXT = String
    }
}
