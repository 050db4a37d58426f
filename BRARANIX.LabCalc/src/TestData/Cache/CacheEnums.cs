namespace BRARANIX.LabCalc.TestData.Cache
{
    using System;

    /// <summary>
    /// Kind of a test data object in the cache; the order is the depth in the URI.
    /// The names are the URI tags ("[Test]") and GetValues gives the depths: no aliases here.
    /// </summary>
    public enum Entity
    {
        Any = 0,
        Test = 1,
        Section = 2,
        Channel = 3,
    }

    /// <summary>
    /// Bit mask that classifies the properties of test data objects.
    /// </summary>
    [Flags]
    public enum PropertyKind
    {
        None = 0,
        Updatable = 1,
        ReadOnly = 2,
        Scalar = 4,
        Arrayed = 8,
        EL_OBJECT_INFORMATION = 16,
        EL_OBJECT_CHANNEL_TAG = 32,
        All = Updatable | ReadOnly | Scalar | Arrayed,
    }

    /// <summary>
    /// How SetProperties treats properties that are sent.
    /// </summary>
    public enum SetMode
    {
        Insert = 0,
        Update = 1,
        Reset = 2,
        Remove = 3,
    }
}
