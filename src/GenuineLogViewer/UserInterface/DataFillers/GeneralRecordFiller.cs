/*
 * Builds the property grid contents and a detail text for whatever item is selected in the log
 * viewer: a record, message, security session, remote host, connection, invocation or broadcast
 * invocation. Each public GenerateDataFor* method looks up one row in
 * FormMain.CurrentLogDataStorage and takes its detail text from one column of that row. It then
 * calls GeneratePropertiesFor* helpers, each of which looks up a related row by id and appends one
 * named group of properties to a shared PropertyValueContainer. A helper returns without adding
 * anything when its id fails the DataSetHelper checks or no row is found, so a group appears only
 * when its data exists. The order of the helper calls sets the order in which groups are added to
 * the container.
 */
using System;

namespace GenuineLogViewer.UserInterface.DataFillers
{
	public class GeneralRecordFiller
	{
		/// <summary>
		/// Values compared with the record row's Category column to choose extra groups: 1 adds
		/// channel event properties, 10 and 12 add debug record properties, and 11 adds environment
		/// (version) properties.
		/// </summary>
		private const int ChannelEventCategory = 1;
		private const int DebugRecordCategory = 10;
		private const int VersionInformationCategory = 11;
		private const int DebugSuccessCategory = 12;

		/// <summary>
		/// Private constructor: the class is used only through its static methods.
		/// </summary>
		private GeneralRecordFiller()
		{}

		/// <summary>
		/// Fills the grid for one log record. The detail text is the record's exception, or a fixed
		/// note when there is none. Groups are then appended in a fixed order: record, channel
		/// event, security session, connection, message, debug, environment and remote host.
		/// Example: a record with Category 12, a valid ConnectionId and no session, message or host
		/// ids gets the Record, Connection and Debug records groups.
		/// </summary>
		public static void GenerateDataForGeneralRecord(object recordId, out PropertyGridStuff.PropertyValueContainer propertyValueContainer, out string detailDescription)
		{
			PropertyGridStuff.PropertyValueContainer result = new PropertyGridStuff.PropertyValueContainer();
			// Assigned before any validation, so every early return still leaves both out
			// parameters set: an empty container and an empty description.
			propertyValueContainer = result;
			detailDescription = String.Empty;

			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(recordId))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindRecordByRecordId(recordId);

			if (dr == null)
				return;

			// With no exception stored, a fixed sentence is used, so a found record never has a
			// blank detail pane.
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["Exception"]))
				detailDescription = dr["Exception"].ToString();
			else
				detailDescription = "No exception is associated with this record.";

			Belikov.GenuineChannels.Logbook.LogCategory category = (Belikov.GenuineChannels.Logbook.LogCategory) Convert.ToInt32(dr["Category"]);
			Belikov.GenuineChannels.Logbook.LogMessageType subCategory = (Belikov.GenuineChannels.Logbook.LogMessageType) Convert.ToInt32(dr["SubCategory"]);

			// base properties
			GeneratePropertiesForRecord("Record", dr["RecordId"], result);

			// channel event properties
			if (Convert.ToInt32(dr["Category"]) == ChannelEventCategory)
				GeneratePropertiesForChannelEvent("Channel Event", dr["RecordId"], result);

			// security session properties
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["SecuritySessionId"]))
				GeneratePropertiesForSecuritySession("Security Session", dr["SecuritySessionId"], result);
			
			// connection properties
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["ConnectionId"]))
				GeneratePropertiesForConnection("Connection", dr["ConnectionId"], result);

			// message properties
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["MessageSeqNo"]))
				GeneratePropertiesForMessage("Message", dr["MessageSeqNo"], result);

			// debug record properties
			if (Convert.ToInt32(dr["Category"]) == DebugRecordCategory ||
				Convert.ToInt32(dr["Category"]) == DebugSuccessCategory)
				GeneratePropertiesForDebugRecord("Debug records", dr["RecordId"], result);

			// version information
			if (Convert.ToInt32(dr["Category"]) == VersionInformationCategory)
				GeneratePropertiesForVersionInformation("Environment", dr["RecordId"], result);

			// remote host information
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["LocalHostUniqueId"]))
				GeneratePropertiesForHostInformation("Remote Host", dr["LocalHostUniqueId"], result);
		}

		/// <summary>
		/// Fills the grid for one message row found by its sequence number. Unlike the record view,
		/// the detail text stays empty when MessageText is null. Both an invocation-level and a
		/// connection-level session may be shown, each under its own category name. These are
		/// followed by the connection, message and remote host groups.
		/// </summary>
		public static void GenerateDataForMessage(object messageSeqNo, out PropertyGridStuff.PropertyValueContainer propertyValueContainer, out string detailDescription)
		{
			PropertyGridStuff.PropertyValueContainer result = new PropertyGridStuff.PropertyValueContainer();
			propertyValueContainer = result;
			detailDescription = String.Empty;

			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(messageSeqNo))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindMessageRowBySeqNo(messageSeqNo);

			if (dr == null)
				return;

			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["MessageText"]))
				detailDescription = dr["MessageText"].ToString();

			// security session properties
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["ILSecuritySessionId"]))
				GeneratePropertiesForSecuritySession("Invocation Level Security Session", dr["ILSecuritySessionId"], result);
		
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["CLSecuritySessionId"]))
				GeneratePropertiesForSecuritySession("Connection Level Security Session", dr["CLSecuritySessionId"], result);

			// connection properties
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["ConnectionId"]))
				GeneratePropertiesForConnection("Connection", dr["ConnectionId"], result);

			// message properties
			// I've placed it here to override Size property
			GeneratePropertiesForMessage("Message", messageSeqNo, result);

			// remote host information
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["LocalHostUniqueId"]))
				GeneratePropertiesForHostInformation("Remote Host", dr["LocalHostUniqueId"], result);
		}

		/// <summary>
		/// Detail text comes from the session's Description. The session group is then built from
		/// the id read back from the found row, followed by the remote host when the row links to
		/// one.
		/// </summary>
		public static void GenerateDataForSecuritySession(object securitySessionId, out PropertyGridStuff.PropertyValueContainer propertyValueContainer, out string detailDescription)
		{
			PropertyGridStuff.PropertyValueContainer result = new PropertyGridStuff.PropertyValueContainer();
			propertyValueContainer = result;
			detailDescription = String.Empty;

			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(securitySessionId))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindSecuritySessionRowById(securitySessionId);

			if (dr == null)
				return;

			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["Description"]))
				detailDescription = dr["Description"].ToString();

			// security session properties
			// I've placed it here to override some *-named properties
			GeneratePropertiesForSecuritySession("Security Session", dr["SecuritySessionId"], result);

			// remote host information
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["LocalHostUniqueId"]))
				GeneratePropertiesForHostInformation("Remote Host", dr["LocalHostUniqueId"], result);
		}

		/// <summary>
		/// Once the row is found, the host group is built from the row's own LocalHostUniqueId, and
		/// GeneratePropertiesForHostInformation repeats the lookup with it.
		/// </summary>
		public static void GenerateDataForRemoteHost(object localHostUniqueId, out PropertyGridStuff.PropertyValueContainer propertyValueContainer, out string detailDescription)
		{
			PropertyGridStuff.PropertyValueContainer result = new PropertyGridStuff.PropertyValueContainer();
			propertyValueContainer = result;
			detailDescription = String.Empty;

			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(localHostUniqueId))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindHostInformationByLocalHostUniqueId(localHostUniqueId);

			if (dr == null)
				return;

			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["Description"]))
				detailDescription = dr["Description"].ToString();

			// remote host information
			GeneratePropertiesForHostInformation("Remote Host", dr["LocalHostUniqueId"], result);
		}

		/// <summary>
		/// Adds the connection parameters first, then the connection-level session named by the
		/// row's clssId, then the connection itself and its remote host. The caller's connectionId,
		/// not the row's column, goes to the parameter helper. That helper accepts only a boxed
		/// Int32, so an id boxed as another type leaves the parameters group empty even when the
		/// row is found.
		/// </summary>
		public static void GenerateDataForConnection(object connectionId, out PropertyGridStuff.PropertyValueContainer propertyValueContainer, out string detailDescription)
		{
			PropertyGridStuff.PropertyValueContainer result = new PropertyGridStuff.PropertyValueContainer();
			propertyValueContainer = result;
			detailDescription = String.Empty;

			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(connectionId))
				return;
			
			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindConnectionByConnectionId(connectionId);

			if (dr == null)
				return;

			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["Description"]))
				detailDescription = dr["Description"].ToString();

			// collect connection parameters
			GeneratePropertiesForConnectionParameters("Connection Parameters", connectionId, result);
			
			// connection level security session
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["clssId"]))
				GeneratePropertiesForSecuritySession("Connection Level Security Session", dr["clssId"], result);

			// connection properties
			GeneratePropertiesForConnection("Connection", connectionId, result);
			
			// remote host information
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["LocalHostUniqueId"]))
				GeneratePropertiesForHostInformation("Remote Host", dr["LocalHostUniqueId"], result);
		}

		/// <summary>
		/// Shows both ends of a remote call. For the request and response sequence numbers stored
		/// in the invocation row, it adds that message's sessions, connection, message and remote
		/// host. Each category name is prefixed with Request Message or Response Message so the two
		/// sides stay apart in the grid. Either side is skipped when its sequence number fails
		/// IsValidNumber.
		/// </summary>
		public static void GenerateDataForInvocation(object requestMessageSeqNo, out PropertyGridStuff.PropertyValueContainer propertyValueContainer, out string detailDescription)
		{
			PropertyGridStuff.PropertyValueContainer result = new PropertyGridStuff.PropertyValueContainer();
			propertyValueContainer = result;
			detailDescription = String.Empty;

			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(requestMessageSeqNo))
				return;
			
			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindInvocationByRequestMessageSeqNo(requestMessageSeqNo);

			if (dr == null)
				return;

			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["Description"]))
				detailDescription = dr["Description"].ToString();

			// request message stuff
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["RequestMessageSeqNo"]))
			{
				// The message row is null when the log does not hold the request message; its groups
				// are then left out.
				System.Data.DataRow drm = FormMain.CurrentLogDataStorage.FindMessageRowBySeqNo(dr["RequestMessageSeqNo"]);
				
				// security session properties
				if (drm != null && GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(drm["ILSecuritySessionId"]))
					GeneratePropertiesForSecuritySession("Request Message Invocation Level Security Session", drm["ILSecuritySessionId"], result);
				
				if (drm != null && GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(drm["CLSecuritySessionId"]))
					GeneratePropertiesForSecuritySession("Request Message Connection Level Security Session", drm["CLSecuritySessionId"], result);

				// connection properties
				if (drm != null && GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(drm["ConnectionId"]))
					GeneratePropertiesForConnection("Request Message Connection", drm["ConnectionId"], result);

				// message properties
				GeneratePropertiesForMessage("Request Message", dr["RequestMessageSeqNo"], result);

				// remote host information
				if (drm != null && GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(drm["LocalHostUniqueId"]))
					GeneratePropertiesForHostInformation("Request Message Remote Host", drm["LocalHostUniqueId"], result);
			}

			// response message stuff
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["ResponseMessageSeqNo"]))
			{
				// Same lookup as on the request side; a missing response message leaves its groups
				// out.
				System.Data.DataRow drm = FormMain.CurrentLogDataStorage.FindMessageRowBySeqNo(dr["ResponseMessageSeqNo"]);

				// security session properties
				if (drm != null && GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(drm["ILSecuritySessionId"]))
					GeneratePropertiesForSecuritySession("Response Message Invocation Level Security Session", drm["ILSecuritySessionId"], result);
				
				if (drm != null && GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(drm["CLSecuritySessionId"]))
					GeneratePropertiesForSecuritySession("Response Message Connection Level Security Session", drm["CLSecuritySessionId"], result);

				// connection properties
				if (drm != null && GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(drm["ConnectionId"]))
					GeneratePropertiesForConnection("Response Message Connection", drm["ConnectionId"], result);

				// message properties
				GeneratePropertiesForMessage("Response Message", dr["ResponseMessageSeqNo"], result);

				// remote host information
				if (drm != null && GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(drm["LocalHostUniqueId"]))
					GeneratePropertiesForHostInformation("Response Message Remote Host", drm["LocalHostUniqueId"], result);
			}
		}

		/// <summary>
		/// Fills the grid for a broadcast dispatcher invocation. The invocation row supplies the
		/// detail text, and the invocation summary and the dispatcher settings are then added, both
		/// keyed by the row's InvocationId.
		/// </summary>
		public static void GenerateDataForDispatcherInvocation(object invocationId, out PropertyGridStuff.PropertyValueContainer propertyValueContainer, out string detailDescription)
		{
			PropertyGridStuff.PropertyValueContainer result = new PropertyGridStuff.PropertyValueContainer();
			propertyValueContainer = result;
			detailDescription = String.Empty;

			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(invocationId))
				return;
			
			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindDispatcherInvocationByInvocationId(invocationId);

			if (dr == null)
				return;

			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["Description"]))
				detailDescription = dr["Description"].ToString();

			// Summary first, then settings; each helper repeats its own lookup by the same
			// InvocationId.
			GeneratePropertiesForDispatcherInvocation("Broadcast Invocation", dr["InvocationId"], result);
			GeneratePropertiesForDispatcherSettings("Dispatcher Settings", dr["InvocationId"], result);
		}

		/// <summary>
		/// Adds the six base fields of a log record, passing the column values as they stand. The
		/// row is indexed without a null check, so recordId must name an existing record, as it
		/// does when GenerateDataForGeneralRecord calls this after its own lookup.
		/// </summary>
		public static void GeneratePropertiesForRecord(string categoryName, object recordId, PropertyGridStuff.PropertyValueContainer propertyValueContainer)
		{
			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(recordId))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindRecordByRecordId(recordId);

			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Seq no", "The sequence number of the selected record.", dr["RecordId"]));
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Category", "The category of the log record.", dr["CategoryText"]));
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Time", "The time moment when the record has been created.", dr["DateTime"]));
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Alerter", "The alerter which put down this record.", dr["Author"]));
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Thread ID", "The identifier of the thread where the record has been written.", dr["ThreadId"]));
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Thread Name", "The name of the thread where the record has been written.", dr["ThreadName"]));
		}

		/// <summary>
		/// Adds up to three numbers and four strings attached to a debug record. A number is shown
		/// when IsNotNull accepts it and a string only when IsValidString does, so a missing value
		/// leaves its line out. The lookup is unchecked, as in GeneratePropertiesForRecord, so the
		/// record must exist.
		/// </summary>
		public static void GeneratePropertiesForDebugRecord(string categoryName, object recordId, PropertyGridStuff.PropertyValueContainer propertyValueContainer)
		{
			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(recordId))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindRecordByRecordId(recordId);

			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["number1"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Number 1", "The first number provided with the record.", dr["number1"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["number2"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Number 2", "The second number provided with the record.", dr["number2"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["number3"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Number 3", "The third number provided with the record.", dr["number3"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["string1"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "String 1", "The first string provided with the record.", dr["string1"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["string2"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "String 2", "The second string provided with the record.", dr["string2"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["string3"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "String 3", "The third string provided with the record.", dr["string3"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["string4"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "String 4", "The fourth string provided with the record.", dr["string4"]));
		}

		/// <summary>
		/// Adds a message's identity, routing and transport details. The Seq no line is always
		/// added for a found row; every other line depends on its column passing a check.
		/// </summary>
		public static void GeneratePropertiesForMessage(string categoryName, object messageSeqNo, PropertyGridStuff.PropertyValueContainer propertyValueContainer)
		{
			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(messageSeqNo))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindMessageRowBySeqNo(messageSeqNo);

			if (dr == null)
				return;

			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Seq no", "The unique identifier of the message.", dr["MessageSeqNo"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["MessageId"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Message ID", "The request identifier of the message.", dr["MessageId"]));

			// ReplyToId is shown only when it is not DBNull and is positive: 0 hides the line,
			// while 5 shows Reply ID 5. Convert.ToInt32 throws on DBNull, so the DBNull test must
			// stay first, where the && short-circuits it.
			if (!(dr["ReplyToId"] is DBNull) && Convert.ToInt32(dr["ReplyToId"]) > 0)
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Reply ID", "The response identifier of the message.", dr["ReplyToId"]));

			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["InvocationTarget"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Target", "The target of the invocation.", dr["InvocationTarget"]));

			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["MethodName"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Method name", "The method name on the target.", dr["MethodName"]));

			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["MessageRoleText"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Role", "The role of the message", dr["MessageRoleText"]));

			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["GenuineMessageTypeText"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Type", "The transport type of the message.", dr["GenuineMessageTypeText"]));

			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["Size"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Size", "The size of the message in bytes.", dr["Size"]));

			// The remaining lines describe the Security Session Parameters requested for the
			// message, so they all appear only when SspName passes IsValidString.
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["SspName"]))
			{
				string securitySessionName = dr["SspName"] as string;
				// A name equal to the default context's name is shown as <default basic>; any
				// other name is shown unchanged.
				if (securitySessionName == Belikov.GenuineChannels.Security.SecuritySessionServices.DefaultContext.Name)
					securitySessionName = "<default basic>";

				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Security Session", "The name of the requested Security Session.", securitySessionName));
				// Added whenever SspName is valid, even if SspConnectionName is null or not a
				// string, in which case the as cast yields null.
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Connection name", "The name of the requested connection.",  dr["SspConnectionName"] as string));

				// DBNull is screened out here because the (int) unboxing on the next line needs
				// the column to hold a boxed Int32.
				if (!(dr["SspConnectionType"] is DBNull))
				{
					// with enum type, no translation needed
					Belikov.GenuineChannels.Connection.GenuineConnectionType connectionType = (Belikov.GenuineChannels.Connection.GenuineConnectionType) (int) dr["SspConnectionType"];
					// Enum.Format with "g" gives the member name when the value is defined and the
					// number otherwise.
					propertyValueContainer.AddProperty(
						new PropertyGridStuff.PropertyValue(categoryName, "Connection type", "The type of the requested connection.", Enum.Format(typeof(Belikov.GenuineChannels.Connection.GenuineConnectionType), connectionType, "g")));
				}

				if (!(dr["SspTimeout"] is DBNull))
				{
					// Unboxing requires a TimeSpan column. TimeSpan.MinValue is shown as <not
					// specified>; any other value uses TimeSpan's ToString, for example 00:00:30
					// for thirty seconds.
					TimeSpan timeout = (TimeSpan) dr["SspTimeout"];
					propertyValueContainer.AddProperty(
						new PropertyGridStuff.PropertyValue(categoryName, "Invocation timeout", "It's not the actual value of the invocation timeout! It is a value of timeout requested in the Security Session Parameters.",  timeout == TimeSpan.MinValue ? "<not specified>" : dr["SspTimeout"].ToString()));
				}
			}
		}

		/// <summary>
		/// Adds the connection's id, end points, lifetime, type, manager and traffic counters. The
		/// ID line is always added for a found row. Each other line is added only when its column
		/// passes IsNotNull or IsValidString, so, for example, a row whose Closed column is null
		/// gets no Closed line.
		/// </summary>
		public static void GeneratePropertiesForConnection(string categoryName, object connectionId, PropertyGridStuff.PropertyValueContainer propertyValueContainer)
		{
			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(connectionId))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindConnectionByConnectionId(connectionId);

			if (dr == null)
				return;

			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Connection ID", "The unique identifier of the connection.", dr["ConnectionId"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["LocalPhysicalAddress"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Local End Point", "The local end point of the connection.", dr["LocalPhysicalAddress"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["PhysicalAddress"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Remote End Point", "The remote end point of the connection.", dr["PhysicalAddress"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["Established"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Established", "Available from.", dr["Established"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["Closed"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Closed", "Unavailable from.", dr["Closed"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["ConnectionTypeText"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Connection Type", "The type of the established connection.", dr["ConnectionTypeText"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["ConnectionManagerType"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Connection Manager", "The name of the connection manager.", dr["ConnectionManagerType"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["BytesSent"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Bytes Sent", "The total number of bytes sent through the connection. This number does not include space taken by transport headers and labelled stream marks. Each mark and header is 6 bytes.", dr["BytesSent"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["BytesReceived"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Bytes Received", "The total number of bytes received from the connection. This number does not include space taken by transport headers and labelled stream marks. Each mark and header is 6 bytes.", dr["BytesReceived"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["PingsSent"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Pings Sent", "The total number of pings sent through the connection.", dr["PingsSent"]));
		}

		/// <summary>
		/// Adds the host's local id and, when present, the remote id, URL, URI, primary URI,
		/// first-established time and latest end points. Unlike in the connection group, the end
		/// points here are checked with IsValidString rather than IsNotNull.
		/// </summary>
		public static void GeneratePropertiesForHostInformation(string categoryName, object localHostUniqueId, PropertyGridStuff.PropertyValueContainer propertyValueContainer)
		{
			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(localHostUniqueId))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindHostInformationByLocalHostUniqueId(localHostUniqueId);

			if (dr == null)
				return;

			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Local ID", "The identifier of the local HostInformation.", dr["LocalHostUniqueId"]));
			// Remote ID is optional, while the Local ID line above is always present for a found
			// row.
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(dr["RemoteHostUniqueId"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Remote ID", "The identifier of the remote HostInformation.", dr["RemoteHostUniqueId"]));

			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["Url"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "URL", "The URL of the remote host.", dr["Url"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["Uri"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "URI", "The URI of the remote host.", dr["Uri"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["PrimaryUri"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Primary URI", "The primary URI of the remote host.", dr["PrimaryUri"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["Established"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Established", "The time when the first connection to the remote host has been established.", dr["Established"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["LocalPhysicalAddress"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Local end point", "The latest known local end point.", dr["LocalPhysicalAddress"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["PhysicalAddress"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Remote end point", "The latest known remote end point.", dr["PhysicalAddress"]));
		}

		/// <summary>
		/// Adds the session id, plus the name and type when they pass IsValidString. Callers pass
		/// distinct category names, such as the invocation-level and connection-level ones, so two
		/// sessions for one item land in separate groups.
		/// </summary>
		public static void GeneratePropertiesForSecuritySession(string categoryName, object securitySessionId, PropertyGridStuff.PropertyValueContainer propertyValueContainer)
		{
			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(securitySessionId))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindSecuritySessionRowById(securitySessionId);

			if (dr == null)
				return;

			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "ID", "The unique identifier of the Security Session.", dr["SecuritySessionId"])
				);
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["SecuritySessionName"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Name", "The name of the Key Provider created this Security Session.", dr["SecuritySessionName"]));
			if (GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["Type"]))
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, "Type", "The type of the Security Session.", dr["Type"]));
		}

		/// <summary>
		/// Looks the record up in the channel event table rather than among the general records, so
		/// a category 1 record without a channel event row adds nothing. For a found row, all three
		/// lines are added without checks.
		/// </summary>
		public static void GeneratePropertiesForChannelEvent(string categoryName, object recordId, PropertyGridStuff.PropertyValueContainer propertyValueContainer)
		{
			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(recordId))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindChannelEventByRecordId(recordId);

			if (dr == null)
				return;

			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "ID", "The identifier of the record describing the channel event.", dr["RecordId"])
				);
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Type", "The type of the channel event.", dr["EventTypeText"])
				);
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "DateTime", "The time of the channel event.", dr["DateTime"])
				);
		}

		/// <summary>
		/// Adds eight summary lines of a broadcast invocation. None of them is filtered, so DBNull
		/// values are handed to the container as they are.
		/// </summary>
		public static void GeneratePropertiesForDispatcherInvocation(string categoryName, object invocationId, PropertyGridStuff.PropertyValueContainer propertyValueContainer)
		{
			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(invocationId))
				return;

			System.Data.DataRow dr = FormMain.CurrentLogDataStorage.FindDispatcherInvocationByInvocationId(invocationId);

			if (dr == null)
				return;

			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Dispatcher Id", "The identifier of the dispatcher instance.", dr["DispatcherId"])
				);
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Dispatcher Name", "The name of the dispatcher.", dr["DispatcherName"])
				);
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Invocation Id", "The identifier of the broadcast invocation.", dr["InvocationId"])
				);
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Total Recipients", "Number of recipients left after filtering.", dr["TotalRecipients"])
				);
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Successful Responses", "The number of successful responses received.", dr["Successful"])
				);
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Failed Responses", "The number of responses containing expections or not received at all.", dr["Failed"])
				);
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Method Name", "The name of the interface's method being invoked.", dr["MethodName"])
				);
			propertyValueContainer.AddProperty(
				new PropertyGridStuff.PropertyValue(categoryName, "Filter", "The type of the broadcast filter.", dr["FilterObjectName"])
				);
		}

		/// <summary>
		/// Lists every dispatcher setting recorded for the invocation, using each row's Name as the
		/// property name and its Val as text. A null or empty result adds nothing, and ToString on
		/// a DBNull Val gives an empty string.
		/// </summary>
		public static void GeneratePropertiesForDispatcherSettings(string categoryName, object invocationId, PropertyGridStuff.PropertyValueContainer propertyValueContainer)
		{
			if (!GenuineLogViewer.Parsing.DataSetHelper.IsValidNumber(invocationId))
				return;

			System.Data.DataRowView[] dataRows = FormMain.CurrentLogDataStorage.FindDispatcherTableDispatcherSettingByInvocationId(invocationId);

			if (dataRows == null || dataRows.Length == 0)
				return;

			foreach (System.Data.DataRowView drView in dataRows)
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, drView["Name"].ToString(), "Please refer to Programming Guide for a meaning of this parameter.", drView["Val"].ToString())
					);
		}

		/// <summary>
		/// Keeps the connection parameter rows whose ConnectionId equals the given id and whose
		/// Name passes IsValidString. Val is shown when it is a valid string and replaced by an
		/// empty string otherwise. The id must be a boxed Int32 exactly; otherwise the method
		/// returns at once. Example: with rows for connections 7 and 8, an id of 7 lists only
		/// connection 7's parameters under their own names.
		/// </summary>
		public static void GeneratePropertiesForConnectionParameters(string categoryName, object connectionId, PropertyGridStuff.PropertyValueContainer propertyValueContainer)
		{
			if (!(connectionId is System.Int32))
				return;

			// Linear scan over the whole parameter table on every call; -1 is passed as GetInt32's
			// default for this comparison.
			foreach (System.Data.DataRow dr in FormMain.CurrentLogDataStorage.LogInformation.TableConnectionParameter.Rows)
			{
				if (
					GenuineLogViewer.Parsing.DataSetHelper.IsNotNull(dr["ConnectionId"]) && 
					GenuineLogViewer.Parsing.DataSetHelper.GetInt32(dr, "ConnectionId", -1) == ((int) connectionId) && 
					GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["Name"])
					)
					propertyValueContainer.AddProperty(
						new PropertyGridStuff.PropertyValue(categoryName, dr["Name"].ToString(), "Please refer to Programming Guide for detailed information.", GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["Val"]) ? dr["Val"].ToString() : String.Empty)
						);
			}
		}

		/// <summary>
		/// The id only gates the call by its type. Every row of TableVersionInformation is listed,
		/// whatever record was selected, with the row's name used as both the label and the help
		/// text.
		/// </summary>
		public static void GeneratePropertiesForVersionInformation(string categoryName, object connectionId, PropertyGridStuff.PropertyValueContainer propertyValueContainer)
		{
			if (!(connectionId is System.Int32))
				return;

			foreach (System.Data.DataRow dr in FormMain.CurrentLogDataStorage.LogInformation.TableVersionInformation.Rows)
				propertyValueContainer.AddProperty(
					new PropertyGridStuff.PropertyValue(categoryName, dr["Name"].ToString(), dr["Name"].ToString(), GenuineLogViewer.Parsing.DataSetHelper.IsValidString(dr["Val"]) ? dr["Val"].ToString() : String.Empty)
					);
		}
	}
}
