using System;
using System.Windows.Forms;
using System.Resources;

namespace GenuineLogViewer.UserInterface
{
	/// <summary>
	/// List of commands available in the application.
	/// It is very handy to use one source of the command names.
	/// </summary>
	public class CommandList
	{
		/// <summary>
		/// Command names used as action keys; each must be unique, because adding the same name
		/// twice throws.
		/// </summary>
		public const string LoadFile							= "File.Load";
		
		public const string Copy								= "Edit.Copy";
		
		public const string Exit								= "File.Exit";

		public const string ShowAbout							= "Help.About";

		public const string Connect								= "Logging.Connect";
		public const string EnableLogging						= "Logging.Enable";
		public const string Disconnect							= "Logging.Disconnect";

		public const string ShowCategories						= "Window.Categories";
		public const string ShowRecordProperties				= "Window.RecordProperties";
		public const string ShowRecordDetails					= "Window.RecordDetails";

		public const string ActivateContentWriter				= "Record.ActivateContentWriter";
		public const string ViewContent							= "Record.ViewContent";

		/// <summary>
		/// Spelled with the "Action." prefix, unlike the menu-based names above.
		/// </summary>
		public const string ResetCachedAssemblies				= "Action.ResetCachedAssemblies";
		
	}
}
