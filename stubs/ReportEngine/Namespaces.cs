// Stand-in for the report engine that 006 imports: namespaces 006 imports that hold nothing it uses.
// Empty namespaces leave no trace in an assembly, so BrateVan.csproj compiles this file too.
namespace DevExpress.XtraPrinting.Drawing { }
namespace DevExpress.XtraEditors { }
namespace DevExpress.XtraEditors.Repository { }
namespace DevExpress.XtraBars { }
namespace DevExpress.XtraPrinting.Preview { }
namespace DevExpress.XtraPrintingLinks { }
