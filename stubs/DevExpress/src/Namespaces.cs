// Stands in for the DevExpress namespaces that the project imports (using directives) but takes no type from; written from the project's callers.
namespace DevExpress.XtraBars.Alerter { internal static class N { } }
namespace DevExpress.Utils.Controls { internal static class N { } }
namespace DevExpress.XtraEditors.DXErrorProvider { internal static class N { } }
namespace DevExpress.Utils.Drawing { internal static class N { } }
namespace DevExpress.Data.Filtering { internal static class N { } }
namespace DevExpress.Data.Mask { internal static class N { } }
namespace DevExpress.XtraEditors.Mask { internal static class N { } }
namespace DevExpress.XtraBars.TabForm { internal static class N { } }
namespace DevExpress.XtraEditors.ViewInfo { internal static class N { } }
namespace DevExpress.XtraTreeList.ViewInfo { internal static class N { } }
namespace DevExpress.XtraBars.Docking2010.Views.Widget { internal static class N { } }
namespace DevExpress.XtraBars.Docking2010.Views.WindowsUI { internal static class N { } }
