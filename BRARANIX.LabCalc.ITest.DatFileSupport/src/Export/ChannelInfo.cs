namespace BRARANIX.LabCalc.ITest.DatFileSupport.Export
{
    using BRARANIX.LabCalc.Calculation;
    using BRARANIX.LabCalc.TestData.DataModel;

    /// <summary>
    /// Structure that stores the output channel id and channel object based on the selected csv file
    /// </summary>
    public struct ChannelInfo
    {
        /// <summary>
        /// Output channel Name for which unit conversion needs to be done
        /// </summary>
        public string Name;

        /// <summary>
        /// unit of the vector
        /// </summary>
        public string Unit;
        
        /// <summary>
        /// database channel
        /// </summary>
        public Channel DBChannel;

        /// <summary>
        /// output channel
        /// </summary>
        public OutputChannel CSChannel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelInfo"/> struct
        /// </summary>
        /// <param name="nameValue">name</param>
        /// <param name="unitValue">unit</param>
        /// <param name="chnlValue">channel object</param>
        /// <param name="chnlIdValue">output channel</param>
        public ChannelInfo(string nameValue, string unitValue, Channel chnlValue, OutputChannel chnlIdValue)
        {
            this.Name = nameValue;
            this.Unit = unitValue;
            this.DBChannel = chnlValue;
            this.CSChannel = chnlIdValue;
            // When an output channel is given, the database channel takes on its unit as the
            // context unit. DBChannel is then written through, so it must not be null.
            if (CSChannel != null)
            {
                this.DBChannel.ContextUnit = CSChannel.Unit;
            }
        }
    }
}
