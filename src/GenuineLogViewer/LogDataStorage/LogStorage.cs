namespace GenuineLogViewer.LogDataStorage
{
	using System;
	using System.Data;
	using System.IO;
	using System.Xml;

	/// <summary>
	/// A log loaded into LogInformation, with lookups of its rows by their keys.
	/// </summary>
	public class LogStorage
	{
		private LogInformation _logInformation = new LogInformation();

		public LogInformation LogInformation
		{
			get { return _logInformation; }
		}

		/// <summary>
		/// Reads a log file, the tables written as DataSet XML, into the schema. A file that is
		/// not such XML throws. The rows are accepted, since the views list only original rows.
		/// </summary>
		public void LoadFromFile(string fileName)
		{
			using (XmlReader reader = XmlReader.Create(fileName))
			{
				reader.MoveToContent();
				if (reader.LocalName != _logInformation.DataSetName)
					throw new XmlException("The file is not a log: its root element is " + reader.LocalName + ".");
				_logInformation.ReadXml(reader, XmlReadMode.IgnoreSchema);
			}
			_logInformation.AcceptChanges();
		}

		/// <summary>
		/// The content stored with the record, or null when it has none.
		/// </summary>
		public Stream this[int recordId]
		{
			get
			{
				DataRow dataRow = FindRecordByRecordId(recordId);
				if (dataRow == null || dataRow["Content"] is DBNull)
					return null;
				return new MemoryStream((byte[]) dataRow["Content"], false);
			}
		}

		public DataRow FindRecordByRecordId(object recordId)
		{
			return _logInformation.TableRecord.Rows.Find(recordId);
		}

		public DataRow FindMessageRowBySeqNo(object messageSeqNo)
		{
			return _logInformation.TableMessage.Rows.Find(messageSeqNo);
		}

		public DataRow FindSecuritySessionRowById(object securitySessionId)
		{
			return _logInformation.TableSecuritySession.Rows.Find(securitySessionId);
		}

		public DataRow FindHostInformationByLocalHostUniqueId(object localHostUniqueId)
		{
			return _logInformation.TableHostInformation.Rows.Find(localHostUniqueId);
		}

		public DataRow FindConnectionByConnectionId(object connectionId)
		{
			return _logInformation.TableConnection.Rows.Find(connectionId);
		}

		public DataRow FindInvocationByRequestMessageSeqNo(object requestMessageSeqNo)
		{
			return _logInformation.TableInvocation.Rows.Find(requestMessageSeqNo);
		}

		public DataRow FindDispatcherInvocationByInvocationId(object invocationId)
		{
			return _logInformation.TableDispatcherInvocation.Rows.Find(invocationId);
		}

		public DataRow FindChannelEventByRecordId(object recordId)
		{
			return _logInformation.TableChannelEvent.Rows.Find(recordId);
		}

		/// <summary>
		/// The dispatcher settings stored for the invocation.
		/// </summary>
		public DataRowView[] FindDispatcherTableDispatcherSettingByInvocationId(object invocationId)
		{
			DataView dataView = new DataView(_logInformation.TableDispatcherSetting, null, "InvocationId", DataViewRowState.CurrentRows);
			return dataView.FindRows(invocationId);
		}
	}
}
