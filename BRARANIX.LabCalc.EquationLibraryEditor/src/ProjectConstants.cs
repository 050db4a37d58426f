using BRARANIX.LabCalc.Equation;

namespace BRARANIX.LabCalc.Equation.Library.UI
{
    /// <summary> Константы проекта </summary>
    internal static class ProjectConstants
    {
        /// <summary> Класс, содержащий константы ключей в файле <see cref="Workspace.xml"/> </summary>
        internal static class XmlKeys
        {
            /// <summary>
            /// These key names are written to and read from the workspace XML. Renaming one means
            /// positions and sizes saved under the old name are no longer found.
            /// </summary>
            internal static string WatchBox { get; } = "WatchBox";
            internal static string WatchBoxLocation { get; } = "WatchBoxLocation";
            internal static string WatchBoxSize { get; } = "WatchBoxSize";
            /// <summary>
            /// The location and size are stored as separate X, Y, width and height keys, not as a
            /// single composite value.
            /// </summary>
            internal static string WatchBoxLocationX { get; } = "WatchBoxLocationX";
            internal static string WatchBoxLocationY { get; } = "WatchBoxLocationY";
            internal static string WatchBoxSizeWidth { get; } = "WatchBoxSizeWidth";
            internal static string WatchBoxSizeHeight { get; } = "WatchBoxSizeHeight";
        }

        /// <summary> Задает отображение данных в компоненте "<see cref="System.Windows.Forms.Label"/>" (Желтая надпись) относительно имени запрашиваемого свойства </summary>
        internal static string TextWithColonTextFormat { get; set; } = "{0} :";

        /// <summary> Задает путь относительно Xml-файла <see cref="Data\NoInstance\Configuration\Shared\CustomFormsWorkspace.xml"/>. Путь задан относительно и работает только во время разработки </summary>
        internal static string PathToWorkspace { get; set; } = "..\\..\\Data\\NoInstance\\Configuration\\Shared\\CustomFormsWorkspace.xml";
    }
}
