// Stand-in of the Revit API (RevitAPIUI.dll): the UI session, commands, the ribbon and external events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    /// <summary>
    /// This stub carries only Application; Revit's ExternalCommandData also gives the active View
    /// and the JournalData map.
    /// </summary>
    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        internal static UIApplication Current;

        public UIApplication(Application application)
        {
            Application = application;
            application.UI = this;
            Current = this;
        }

        public Application Application { get; }
        public UIDocument ActiveUIDocument { get; private set; }

        public event EventHandler<DialogBoxShowingEventArgs> DialogBoxShowing;

        public UIDocument OpenAndActivateDocument(string fileName)
        {
            return ActiveUIDocument = new UIDocument(this, Application.OpenDocumentFile(fileName));
        }

        /// <summary>Shows a task dialog: with no user here, the answer is what a DialogBoxShowing handler overrides, else Cancel.</summary>
        internal int ShowDialog(string dialogId, string message)
        {
            var args = new TaskDialogShowingEventArgs(dialogId, message);
            DialogBoxShowing?.Invoke(this, args);
            return args.Result;
        }
    }

    public class UIDocument
    {
        internal UIDocument(UIApplication app, Document doc) { Application = app; Document = doc; }
        public UIApplication Application { get; }
        public Document Document { get; }

        /// <summary>With no user here, the placement is one instance of the type (one click, then Esc).</summary>
        public void PromptForFamilyInstancePlacement(FamilySymbol familySymbol)
        {
            if (Document.IsModifiable) throw new InvalidOperationException("The placement cannot start while a transaction is open.");
            Document.Place(familySymbol);
        }
    }

    public class UIControlledApplication
    {
        private readonly UIApplication m_uiapp;
        private readonly List<RibbonPanel> m_panels = new List<RibbonPanel>();

        public UIControlledApplication(UIApplication uiapp)
        {
            m_uiapp = uiapp;
            ControlledApplication = new ControlledApplication(uiapp.Application);
        }

        public ControlledApplication ControlledApplication { get; }

        public event EventHandler<DialogBoxShowingEventArgs> DialogBoxShowing { add { m_uiapp.DialogBoxShowing += value; } remove { m_uiapp.DialogBoxShowing -= value; } }

        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            if (m_panels.Any(p => p.Name == panelName)) throw new ArgumentException("A ribbon panel named " + panelName + " already exists.");
            var panel = new RibbonPanel(panelName);
            m_panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels() { return m_panels.ToList(); }
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> m_items = new List<RibbonItem>();
        internal RibbonPanel(string name) { Name = name; }
        public string Name { get; }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            RibbonItem item = Create(itemData);
            m_items.Add(item);
            return item;
        }

        /// <summary>
        /// Nothing is stored here, so GetItems lists no separator, whereas Revit draws a separator
        /// line on the panel.
        /// </summary>
        public void AddSeparator() { }

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2)
        {
            var items = new List<RibbonItem> { Create(item1), Create(item2) };
            m_items.AddRange(items);
            return items;
        }

        public IList<RibbonItem> GetItems() { return m_items.ToList(); }

        private RibbonItem Create(RibbonItemData d)
        {
            if (m_items.Any(i => i.Name == d.Name)) throw new ArgumentException("An item named " + d.Name + " is already on the panel.");
            var b = d as PushButtonData;
            return b == null ? new RibbonItem(d) : new PushButton(b);
        }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name) { Name = name; }
        public string Name { get; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
    }

    /// <summary>The images are WPF ImageSources; they are kept as objects so that this class loads where WPF is missing.</summary>
    public abstract class ButtonData : RibbonItemData
    {
        private object m_image, m_largeImage;
        protected ButtonData(string name, string text) : base(name) { Text = text; }
        public System.Windows.Media.ImageSource Image { get { return (System.Windows.Media.ImageSource)m_image; } set { m_image = value; } }
        public System.Windows.Media.ImageSource LargeImage { get { return (System.Windows.Media.ImageSource)m_largeImage; } set { m_largeImage = value; } }
    }

    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
    }

    public class RibbonItem
    {
        internal RibbonItem(RibbonItemData d) { Name = d.Name; ItemText = d.Text; ToolTip = d.ToolTip; }
        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData d) : base(d) { AssemblyName = d.AssemblyName; ClassName = d.ClassName; }
        public string AssemblyName { get; }
        public string ClassName { get; }
    }

    public enum ExternalEventRequest { Accepted, Pending, Denied, TimedOut }

    /// <summary>Raise posts the handler to the UI thread's message loop (as Revit runs it when idle, after the
    /// current handler returns); with no message loop it runs at once. A raise while one is pending is not queued.</summary>
    public class ExternalEvent : IDisposable
    {
        private IExternalEventHandler m_handler;
        private ExternalEvent(IExternalEventHandler handler) { m_handler = handler; }

        public static ExternalEvent Create(IExternalEventHandler handler)
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            return new ExternalEvent(handler);
        }

        public bool IsPending { get; private set; }

        public ExternalEventRequest Raise()
        {
            if (m_handler == null) return ExternalEventRequest.Denied;
            if (IsPending) return ExternalEventRequest.Pending;
            IsPending = true;
            SynchronizationContext ctx = SynchronizationContext.Current;
            if (ctx != null) ctx.Post(_ => Run(), null);
            else Run();
            return ExternalEventRequest.Accepted;
        }

        private void Run()
        {
            IsPending = false;
            m_handler?.Execute(UIApplication.Current);
        }

        public void Dispose() { m_handler = null; }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class DialogBoxShowingEventArgs : EventArgs
    {
        internal int Result = (int)TaskDialogResult.Cancel;
        /// <summary>
        /// Here the code is always taken and true is always returned, whereas Revit returns false
        /// when the result cannot be overridden.
        /// </summary>
        public bool OverrideResult(int resultCode)
        {
            Result = resultCode;
            return true;
        }
    }

    public class TaskDialogShowingEventArgs : DialogBoxShowingEventArgs
    {
        internal TaskDialogShowingEventArgs(string dialogId, string message) { DialogId = dialogId; Message = message; }
        public string DialogId { get; }
        public string Message { get; }
    }
}
