namespace BRARANIX.LabCalc.TestData.DataModel
{
    /// <summary>
    /// Indexed access to the values of a channel as int.
    /// </summary>
    public interface IndexInteger
    {
        int this[int index] { get; set; }
    }

    /// <summary>
    /// Indexed access to the values of a channel as double.
    /// </summary>
    public interface IndexDouble
    {
        double this[int index] { get; set; }
    }

    /// <summary>
    /// Indexed access to the values of a channel as bool.
    /// </summary>
    public interface IndexBool
    {
        bool this[int index] { get; set; }
    }
}
