/*
 * Static helpers for formatted message boxes, for separator items used in menus and toolbars, and
 * for saving a log record's binary content to a file. SaveContentToDisk takes the record's stream
 * from FormMain.CurrentLogDataStorage and asks for a file name, starting in the folder remembered
 * in preferences. It stores the chosen folder back, then copies the stream from its beginning into
 * the new file.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using GenuineLogViewer.Preferences;
using System.IO;
using GenuineLogViewer;
using System.Data;
using Crownwood.Magic.Menus;
using Belikov.GenuineChannels;
using UtilityLibrary.CommandBars;

namespace GenuineLogViewer.UserInterface
{
	/// <summary>
	/// The class.
	/// </summary>
	public class UIHelper
	{
		public UIHelper ()
		{
		}

		#region Messages
		public static void ShowErrorMessageBox (string errorMessage, params object[] parameters) 
		{
			// The message is a format string, so literal braces must be doubled, and a placeholder
			// with no matching parameter throws.
			string message = string.Format (errorMessage, parameters);
			System.Windows.Forms.MessageBox.Show (message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void ShowInfoMessageBox (string message, params object[] parameters) 
		{
			string message2 = string.Format (message, parameters);
			System.Windows.Forms.MessageBox.Show (message2, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		#endregion

		#region Actions

		#region Separators for menus
		public static MenuCommand CrownwoodMenuSeparator 
		{
			get 
			{
				// A new instance is built on each read, so no separator object is shared between
				// menus.
				return new MenuCommand ("-");
			}
		}

		public static ToolBarItem VSNetToolBarSeparator 
		{
			get 
			{
				// As with the menu separator, each read yields a fresh toolbar item.
				ToolBarItem result = new ToolBarItem ();
				result.Style = ToolBarItemStyle.ButtonGroupSeparator;
				return result;
			}
		}
		#endregion
		#endregion

		public static void SaveContentToDisk (int recordId) 
		{
			Stream stream = FormMain.CurrentLogDataStorage [recordId];
			// A record with no stored content returns quietly, without showing a dialog.
			if (stream == null) return;

			SaveFileDialog saveFileDialog = new SaveFileDialog ();
			saveFileDialog.AddExtension = true;
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.Filter = "Memory dump files (*.dump)|*.dump|All files (*.*)|*.*";
			saveFileDialog.DefaultExt = ".dump";
			saveFileDialog.CheckPathExists = true;
			saveFileDialog.RestoreDirectory = true;
			saveFileDialog.Title = "Save the binary dump to file. Size: " + stream.Length.ToString ();
			saveFileDialog.InitialDirectory = ThePreferences.GetValue (@"/UIHelper/SaveContentToDisk/InitialDirectory");

			// Cancelling leaves both the file system and the remembered folder untouched.
			if (saveFileDialog.ShowDialog (FormMain.MainWindow)  != DialogResult.OK) return;

			string fileName = saveFileDialog.FileName;
			// The folder is remembered before the file is written, so it is kept even if the copy
			// fails.
			ThePreferences.SetValue (@"/UIHelper/SaveContentToDisk/InitialDirectory", 
				Path.GetDirectoryName (fileName));

			// Rewinding makes the copy start at the first byte regardless of earlier reads of the
			// shared stream.
			stream.Position = 0;
			// FileMode.Create truncates an existing file; the dialog has already asked before
			// overwriting it. The using block closes the file even if the copy throws.
			FileStream fsFile = new FileStream (fileName, FileMode.Create, FileAccess.Write, FileShare.None);
			using (fsFile) GenuineUtility.CopyStreamToStream (stream, fsFile);
		}
	}
}
