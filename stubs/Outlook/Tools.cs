// Stand-in for the VSTO runtime's Outlook form region types (Microsoft.Office.Tools.Outlook): only the
// members the add-in calls, plus the two calls by which the host says a region is shown and closed.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OutlookInterop = Microsoft.Office.Interop.Outlook;

namespace Microsoft.Office.Tools.Outlook
{
    public enum FormRegionType { Separate, Adjoining }
    public enum FormRegionKindConstants { WindowsForms }

    public delegate void FormRegionInitializingEventHandler(object sender, FormRegionInitializingEventArgs e);

    public class FormRegionInitializingEventArgs : CancelEventArgs
    {
        public FormRegionInitializingEventArgs(object outlookItem, OutlookInterop.OlFormRegionMode formRegionMode, OutlookInterop.OlFormRegionSize formRegionSize, bool cancel)
            : base(cancel)
        {
            // The mode and size arguments are dropped, so unlike the VSTO class these args expose
            // no FormRegionMode or FormRegionSize.
            OutlookItem = outlookItem;
        }

        public object OutlookItem { get; }
    }

    public class FormRegionManifest
    {
        public string FormRegionName { get; set; }
        public FormRegionType FormRegionType { get; set; }
    }

    public class Factory
    {
        public FormRegionManifest CreateFormRegionManifest()
        {
            return new FormRegionManifest();
        }

        public FormRegionInitializingEventArgs CreateFormRegionInitializingEventArgs(object outlookItem, OutlookInterop.OlFormRegionMode formRegionMode, OutlookInterop.OlFormRegionSize formRegionSize, bool cancel)
        {
            return new FormRegionInitializingEventArgs(outlookItem, formRegionMode, formRegionSize, cancel);
        }
    }

    public interface IFormRegion
    {
        OutlookInterop.FormRegion OutlookFormRegion { get; }
        void RaiseFormRegionShowing();
        void RaiseFormRegionClosed();
    }

    public interface IFormRegionFactory
    {
        FormRegionManifest Manifest { get; }
        FormRegionKindConstants Kind { get; }
        IFormRegion CreateFormRegion(OutlookInterop.FormRegion formRegion);
        byte[] GetFormRegionStorage(object outlookItem, OutlookInterop.OlFormRegionMode formRegionMode, OutlookInterop.OlFormRegionSize formRegionSize);
        bool IsDisplayedForItem(object outlookItem, OutlookInterop.OlFormRegionMode formRegionMode, OutlookInterop.OlFormRegionSize formRegionSize);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class FormRegionMessageClassAttribute : Attribute
    {
        public FormRegionMessageClassAttribute(string messageClass)
        {
            MessageClass = messageClass;
        }

        public string MessageClass { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FormRegionNameAttribute : Attribute
    {
        public FormRegionNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class FormRegionBase : UserControl, IFormRegion
    {
        public FormRegionBase(Factory factory, OutlookInterop.FormRegion formRegion)
        {
            OutlookFormRegion = formRegion;
        }

        public event EventHandler FormRegionShowing;
        public event EventHandler FormRegionClosed;

        public OutlookInterop.FormRegion OutlookFormRegion { get; }
        public IFormRegionFactory Factory { get; set; }

        public void RaiseFormRegionShowing()
        {
            FormRegionShowing?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseFormRegionClosed()
        {
            FormRegionClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    /// <summary>
    /// The base of an add-in's ThisAddIn class: the host creates it with its factory and application,
    /// then raises Startup.
    /// </summary>
    public class OutlookAddInBase
    {
        public OutlookAddInBase(Factory factory, OutlookInterop.Application application)
        {
            Application = application;
        }

        /// <summary>
        /// Only Startup is offered; the VSTO add-in base also has a Shutdown event, which has no
        /// counterpart here.
        /// </summary>
        public event EventHandler Startup;

        public OutlookInterop.Application Application { get; }

        public void RaiseStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }
    }
}
