// Stand-in for the COM coclasses of the test data cache server (folder 016). There is no COM here:
// compiled into BRARANIX.LabCalc; the cache issue makes these reach the running Cache process.
namespace BRARANIX.LabCalc.TestData.Cache
{
    using System;
    using BRARANIX.LabCalc.TestData.DataModel;

    public class TestDataAccessorCOMobject
    {
    }

    [Serializable]
    public class PropertyValueCOMobject
    {
    }
}
