/*
 * Lets the user pick, through a file dialog, any assembly the runtime cannot find, and caches the
 * choice by requested name. Initialize hooks the handler, so it must be called before such loads.
 * ResetCacheOfResolvedAssemblies empties the cache, so the next failure prompts again. The last
 * chosen folder is stored in preferences and reused as the dialog's start folder.
 */
namespace GenuineLogViewer.UserInterface.StreamViewers
{
	using System;
	using System.Windows.Forms;
    using System.Collections;
	using System.Data;
	using System.Reflection;
    using System.IO;
    using GenuineLogViewer.Preferences;
	using System.Resources;
		
	public class AssemblyResolver
	{
       public static void Initialize()
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Names beginning with GenuineLogViewer are declined at once, so no dialog appears for
            // them.
            if(args.Name.StartsWith("GenuineLogViewer"))
                return null;

            // The key is the full requested name, so a repeated request for it reuses the earlier
            // pick without prompting.
            if(_resolvedAssemblies.Contains(args.Name))
                return _resolvedAssemblies[args.Name] as Assembly;

            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                {
                    fileDialog.Title = "Resolve " + args.Name;
                    fileDialog.AddExtension = true;
                    fileDialog.DefaultExt = ".dll";
                    fileDialog.RestoreDirectory = true;
                    fileDialog.Filter = "DLL and EXE files (*.DLL;*.EXE)|*.DLL;*.EXE|All files (*.*)|*.*";
                    fileDialog.InitialDirectory = ThePreferences.GetValue("/FormMain/ResolveAssembly/InitialDirectory");
                }
                if(fileDialog.ShowDialog(FormMain.MainWindow) == DialogResult.Cancel)
                {
                    fileDialog.Dispose();
                    return null;
                }
                // The folder is saved before loading, so a failed load still keeps it for the next
                // prompt.
                ThePreferences.SetValue("/FormMain/ResolveAssembly/InitialDirectory", Path.GetDirectoryName(fileDialog.FileName));

                Assembly assembly = Assembly.LoadFile(fileDialog.FileName);
                fileDialog.Dispose();
                _resolvedAssemblies[args.Name] = assembly;
                return assembly;
            }
            catch(Exception err)
            {
                // Any failure, including a bad file, is shown and the request declined.
                UIHelper.ShowErrorMessageBox("Can not resolve a reference to \"{0}\" due to the error \"{1}\"", args.Name, err.Message);
                return null;
            }
        }
        public static void ResetCacheOfResolvedAssemblies()
        {
            _resolvedAssemblies.Clear();
        }

        static Hashtable _resolvedAssemblies = new Hashtable();
     }

}
