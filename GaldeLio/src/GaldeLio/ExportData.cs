using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace GaldeLio
{
   /// <summary>
   /// Export settings for the active Revit document: target folder, a file name built from document
   /// and view, the format and a 3D-view flag.
   /// </summary>
   public class ExportData
   {
      protected UIApplication m_uiapp;
      protected Document m_activeDoc;

      protected string m_exportFileName;            // example: with IFC, MyProjectName.ifc
      protected string m_exportFolder;              // example: .\IFCExport
      protected string m_activeDocName;             // example: RacbasicSample-3D-Level 1.ifc
      protected string m_activeViewName;            // example: Level 1
      protected bool m_is3DView;
      protected ExportFormat m_exportFormat;
      protected string m_filter;
      protected string m_title;

      public UIApplication UiApp
      {
         get
         {
            return m_uiapp;
         }
      }

      public Document ActiveDocument
      {
         get
         {
            return m_activeDoc;
         }
      }


      /// <summary>
      /// Gets and sets the export file name including the file extension.
      /// This name will be used to store the export content but may not 
      /// be one of the names of the resulting file names.
      /// </summary>
      public string ExportFileName
      {
         get
         {
            return m_exportFileName;
         }
         set
         {
            m_exportFileName = value;
         }
      }

      /// <summary>
      /// Gets and sets the folder in which the export will be saved.
      /// </summary>
      public string ExportFolder
      {
         get
         {
            return m_exportFolder;
         }
         set
         {
            m_exportFolder = value;
         }
      }

      /// <summary>
      /// Gets and sets the active document name (with 
      /// extension: name + .rvt).
      /// </summary>
      public string ActiveDocName
      {
         get
         {
            return m_activeDocName;
         }
         set
         {
            m_activeDocName = value;
         }
      }

      /// <summary>
      /// Gets and sets the active view name.
      /// </summary>
      public string ActiveViewName
      {
         get
         {
            return m_activeViewName;
         }
         set
         {
            m_activeViewName = value;
         }
      }

      /// <summary>
      /// Gets and sets the flag for whether the active
      /// view is a 3D view.
      /// </summary>
      public bool Is3DView
      {
         get
         {
            return m_is3DView;
         }
         set
         {
            m_is3DView = value;
         }
      }

      /// <summary>
      /// Gets and sets the export format.
      /// </summary>
      public ExportFormat ExportFormat
      {
         get
         {
            return m_exportFormat;
         }
         set
         {
            m_exportFormat = value;
         }
      }

      /// <summary>
      /// Gets and sets the file filter.
      /// </summary>
      public string Filter
      {
         get
         {
            return m_filter;
         }
      }

      public string Title
      {
         get
         {
            return m_title;
         }
      }

      public ExportData(UIApplication uiapp, ExportFormat exportFormat)
      {
         m_uiapp = uiapp;
         // uiapp must have an active document; Initialize also reads its active view.
         m_activeDoc = uiapp.ActiveUIDocument.Document;
         m_exportFormat = exportFormat;
         m_filter = string.Empty;
         // Runs after m_exportFormat is set, because the file name extension depends on it.
         Initialize();
      }

      private void Initialize()
      {
         // The default folder is the directory of this add-in's own assembly.
         string path = System.Reflection.Assembly.GetExecutingAssembly().Location;
         m_exportFolder = System.IO.Path.GetDirectoryName(path);
         m_activeDocName = m_activeDoc.Title;
         m_activeViewName = m_activeDoc.ActiveView.Name;
         String viewTypeName = (m_activeDoc.ActiveView.ViewType).ToString();
         // Example: document "Office", view type FloorPlan, view "Level 1", DWG gives
         // "Office-FloorPlan-Level 1.dwg". Any format outside getExtension's cases gives null, so
         // construction throws here.
         m_exportFileName = m_activeDocName + "-" + viewTypeName + "-" + m_activeViewName + "." + getExtension().ToString();

         // Only ThreeD sets the flag; every other view type leaves it false.
         if (m_activeDoc.ActiveView.ViewType == ViewType.ThreeD)
         {
             m_is3DView = true;
         }
         else
         {
             m_is3DView = false;
         }
      }

      /// <summary>
      /// Maps the format to a lowercase extension without the dot; GBXML maps to xml and Civil3D to
      /// adsk.
      /// </summary>
      private string getExtension()
      {
         string extension = null;

         switch (m_exportFormat)
         {
            case ExportFormat.DWG:
               {
                  extension = "dwg";
                  break;
               }
            case ExportFormat.DXF:
               {
                  extension = "dxf";
                  break;
               }
            case ExportFormat.SAT:
               {
                  extension = "sat";
                  break;
               }
            case ExportFormat.DWF:
               {
                  extension = "dwf";
                  break;
               }
             case ExportFormat.DWFx:
               {
                  extension = "dwfx";
                  break;
               }
            case ExportFormat.GBXML:
               {
                  extension = "xml";
                  break;
               }
            case ExportFormat.FBX:
               {
                  extension = "fbx";
                  break;
               }
            case ExportFormat.DGN:
               {
                  extension = "dgn";
                  break;
               }
            case ExportFormat.Civil3D:
               {
                  extension = "adsk";
                  break;
               }

            // An empty extension leaves the file name ending in a bare dot, e.g.
            // "Office-FloorPlan-Level 1.".
            case ExportFormat.Image:
               {
                  extension = "";
                  break;
               }
         }
         return extension;
      }

      /// <summary>
      /// The exporter, virtual method.
      /// </summary>
      /// <returns>
      /// Returns true if the export operation succeeds, false otherwise.
      /// </returns>
      public virtual bool Export()
      {
         // The base version writes nothing: it only requires folder and file name to be non-null,
         // then reports success. Subclasses override it to do the export.
         if (m_exportFolder == null || m_exportFileName == null)
         {
            throw new NullReferenceException();
         }

         return true;
      }
   }

   /// <summary>
   /// Export settings that also carry a view selection for exports covering several views.
   /// </summary>
   public class ExportDataWithViews : ExportData
   {
      protected SelectViewsData m_selectViewsData;
      private ViewSet m_exportViews;
      protected bool m_currentViewOnly;

      /// <summary>
      /// Gets and sets the SelectViewsData object.
      /// </summary>
      public SelectViewsData SelectViewsData
      {
         get
         {
            return m_selectViewsData;
         }

         set
         {
            m_selectViewsData = value;
         }
      }

      /// <summary>
      /// Gets and sets the export views.
      /// </summary>
      public ViewSet ExportViews
      {
         get
         {
            return m_exportViews;
         }
         set
         {
            m_exportViews = value;
         }
      }

      /// <summary>
      /// Gets and sets whether to export the current view only.
      /// </summary>
      public bool CurrentViewOnly
      {
         get
         {
            return m_currentViewOnly;
         }
         set
         {
            m_currentViewOnly = value;
         }
      }

      public ExportDataWithViews(UIApplication uiapp, ExportFormat exportFormat)
         : base(uiapp, exportFormat)
      {
         m_selectViewsData = new SelectViewsData(uiapp);
         // Calls this class's private Initialize; the base constructor has already run its own, so
         // both run, base first.
         Initialize();
      }

      private void Initialize()
      {
         m_exportViews = new ViewSet();
      }
   }    
}
