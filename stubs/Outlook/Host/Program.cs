// Stand-in for Outlook as the host of the add-in: it loads the add-in assembly the way Outlook and the
// VSTO runtime do (in a domain of its own whose configuration is the add-in's .dll.config), creates its
// ThisAddIn with the application and a factory, raises Startup, finds the form region factories by
// their FormRegionMessageClass("IPM.Note") attribute, and shows a mailbox of sample mails.
//   OutlookHost [--addin PATH-TO-ADDIN.dll] [--mailbox FOLDER]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public static class Program
    {
        private const string AddInDomain = "Outlook add-in";

        [STAThread]
        public static int Main(string[] args)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string addIn = Path.Combine(baseDir, "../../../../../../AMS360OutlookAddin/bin/Debug/net48/Telverel.AMS360OutlookAddin.dll");
            string mailbox = Path.Combine(baseDir, "Mailbox");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--addin") addIn = args[i + 1];
                else if (args[i] == "--mailbox") mailbox = args[i + 1];
            }
            addIn = Path.GetFullPath(addIn);

            if (AppDomain.CurrentDomain.FriendlyName != AddInDomain)
            {
                var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(addIn), ConfigurationFile = addIn + ".config" };
                AppDomain domain = AppDomain.CreateDomain(AddInDomain, null, setup);
                return domain.ExecuteAssembly(Assembly.GetExecutingAssembly().Location, new[] { "--addin", addIn, "--mailbox", Path.GetFullPath(mailbox) });
            }

            Application.EnableVisualStyles();
            var application = new Outlook.Application();
            var factory = new Factory();
            Assembly assembly = Assembly.LoadFrom(addIn);
            Type addInType = assembly.GetTypes().Single(t => t.IsSubclassOf(typeof(OutlookAddInBase)));
            var thisAddIn = (OutlookAddInBase)Activator.CreateInstance(addInType, factory, application);
            thisAddIn.RaiseStartup();

            List<IFormRegionFactory> factories = assembly.GetTypes()
                .Where(t => typeof(IFormRegionFactory).IsAssignableFrom(t) && t.GetCustomAttributes<FormRegionMessageClassAttribute>().Any(a => a.MessageClass == "IPM.Note"))
                .Select(t => (IFormRegionFactory)Activator.CreateInstance(t))
                .ToList();
            //As Outlook does: an exception that an add-in's event handler leaves is shown; Ignore goes on, Abort quits
            Application.ThreadException += (sender, e) => { if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort) Application.Exit(); };
            Application.Run(new MailboxForm(application, factories, mailbox));
            return 0;
        }
    }
}
