/*
 * Holds a log's tables in a DataSet whose schema is read from an embedded resource when the object
 * is built, so every new instance starts with the same empty tables. Each property fetches one of
 * those tables by name.
 */
namespace GenuineLogViewer.LogDataStorage
{
	using System;
	using System.Data;
	using System.IO;

	/// <summary>
	/// The tables of a log, with the schema embedded as LogInformation.xsd.
	/// </summary>
	public class LogInformation : DataSet
	{
		public LogInformation()
		{
			// The schema must be read here, before any property is used, because until then Tables
			// holds none of the named tables.
			using (Stream schema = typeof(LogInformation).Assembly.GetManifestResourceStream("LogInformation.xsd"))
				ReadXmlSchema(schema);
		}

		/// <summary>
		/// Each lookup is by name on every call, and a name the schema lacks gives null rather than
		/// an exception.
		/// </summary>
		public DataTable TableRecord { get { return Tables["TableRecord"]; } }
		public DataTable TableMessage { get { return Tables["TableMessage"]; } }
		public DataTable TableSecuritySession { get { return Tables["TableSecuritySession"]; } }
		public DataTable TableHostInformation { get { return Tables["TableHostInformation"]; } }
		public DataTable TableConnection { get { return Tables["TableConnection"]; } }
		public DataTable TableConnectionParameter { get { return Tables["TableConnectionParameter"]; } }
		public DataTable TableVersionInformation { get { return Tables["TableVersionInformation"]; } }
		public DataTable TableInvocation { get { return Tables["TableInvocation"]; } }
		public DataTable TableDispatcherInvocation { get { return Tables["TableDispatcherInvocation"]; } }
		public DataTable TableDispatcherSetting { get { return Tables["TableDispatcherSetting"]; } }
		public DataTable TableChannelEvent { get { return Tables["TableChannelEvent"]; } }
	}
}
