namespace BRARANIX.LabCalc.Calculation.Tracker.UI
{
    /// <summary>
    /// <para>The <see cref="BRARANIX.LabCalc.Calculation.Tracker.UI" /> namespace contains the GUI of the
    /// <see href="slclnk:///BRARANIX.LabCalc.Calculation.Tracker">Tracker</see> used by the Importer, Calculator and
    /// Exporter applications.</para>
    /// <p><img style="width:900px;" src="media://fig_trackergui.png" /></p>
    /// <para>The LabCalc Tracker GUI displaying the RAM model with the Channel data used by a Calculator
    /// application. The user can display the value in the GUI (green shaded area) and if modify the values
    /// (in red shaded area) the user can choose to propagate the values to all the runtime applications. Note
    /// that you can also press the <b>Refresh</b> link (left hand bottom corner) to refresh the view.</para>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
