namespace BRARANIX.LabCalc.Calculation.Tracker
{
    using System.Runtime.CompilerServices;
    
    /// <summary>
    /// <para>The <see cref="BRARANIX.LabCalc.Calculation.Tracker" /> namespace contains the types necessary for supporting tracker functionalities
    /// including assemblies and GUI. The GUI allows the updating of the local RAM and exporting of date to
    /// DAT, ASCII, etc. file formats.</para>
    /// </summary>
    /// <p><img style="width:900px;" src="media://fig_dataflow.png" /></p>
    /// <para>The LabCalc framework offers a tracking solution that enables sharing of calculation data at
    /// runtime. Underlying the tracker solution is a custom Windows messaging solution that is available for all
    /// programming languages.</para>
    /// <para>For a more comprehensive description see section
    /// <see href="CalculationTracker20.htm#CalculationTracker_Architecture">Architecture</see>.</para>
    /// <p><img style="width:900px;" src="media://fig_trackergui.png" /></p>
    /// <para>The LabCalc tracker GUI displaying the RAM model with the Channel data used by a Calculator
    /// application. The user can display the value in the GUI (green shaded area) and if modify the values
    /// (in red shaded area) the user can choose to propagate the values to all the runtime applications. Note
    /// that you can also press the Refresh link (left hand bottom corner) to refresh the view.</para>
    internal class NamespaceDoc
    {
    }
}
