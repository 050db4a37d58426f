namespace BRARANIX.LabCalc.Environment
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// The <see cref="BRARANIX.LabCalc.Environment" /> namespace contains the types necessary for supporting
    /// functionalities common to all assemblies and executables including settings, localization, logging and
    /// common utilities.
    /// <para>The class <see cref="BRARANIX.LabCalc.Environment.Deployment" /> is one of the most fundamental
    /// pieces, and it is responsible for correctly locating all assemblies, services, settings, and all other
    /// resources related to LabCalc.</para>
    /// <para>All LabCalc <b>Assemblies and Executables</b> must declare a
    /// <see cref="BRARANIX.LabCalc.Environment.Deployment"/> with a unique <see cref="BRARANIX.LabCalc.Environment.Deployment.AssemblyName">AssemblyName</see> prior to any use of
    /// <see cref="BRARANIX.LabCalc.Environment.Core"/> or the <see cref="BRARANIX.LabCalc.Environment.Localizaton">Localization class</see>.</para>
    /// <p><img style="width:900px;" src="media://fig_localization.png" /></p>
    /// <para style="text-align:center; font-style:italic;">Figure 1: LabCalc localization</para>
    /// <p>Note that there is only one (<i>private</i>) default English language localization file (which is
    /// also the default when languages other than English are non-existing).</p>
    /// <p><img style="width:900px;" src="media://fig_core_class.png" /></p>
    /// <para style="text-align:center; font-style:italic;">Figure 2: Core providing global access to default
    /// implementations of Unit provider, Logger and Cache</para>
    /// <p><img style="width:900px;" src="media://fig_logger_class.png" /></p>
    /// <para style="text-align:center; font-style:italic;">Figure 3: Logger</para>
    /// <para>Sometimes cross-application communication becomes necessary. This is achieved by remoting. An
    /// example is shown in <em>figure 4</em>, where a calculator application requests an export in the DAT
    /// format with Serial number S300 from the exporter application.</para>
    /// <p><img style="width:900px;" src="media://fig_remoting.png" /></p>
    /// <para style="text-align:center; font-style:italic;">Figure 4: Remoting</para></summary>
    internal class NamespaceDoc
    {
    }
}
