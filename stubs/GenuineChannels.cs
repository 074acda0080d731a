// Stand-in for the maker's remoting library (Belikov.GenuineChannels), which no package
// registry serves. It is written from the viewer's calls alone and holds only what they use.
namespace Belikov.GenuineChannels
{
	using System;
	using System.IO;

	public class GenuineUtility
	{
		/// <summary>
		/// Copies the source from its current position to its end into the destination.
		/// </summary>
		public static void CopyStreamToStream(Stream from, Stream to)
		{
			byte[] buffer = new byte[16384];
			int read;
			while ((read = from.Read(buffer, 0, buffer.Length)) > 0)
				to.Write(buffer, 0, read);
		}

		/// <summary>
		/// The value as an Int32, or defaultValue when it is not one.
		/// </summary>
		public static int SafeConvertToInt32(object value, int defaultValue)
		{
			try
			{
				return Convert.ToInt32(value);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}
	}
}

namespace Belikov.GenuineChannels.Logbook
{
	/// <summary>
	/// The category of a log record, as the Category column stores it.
	/// </summary>
	public enum LogCategory
	{
		Connection = 0,
		ChannelEvent = 1,
		Message = 2,
		SecuritySession = 3,
		RemoteHost = 4,
		Invocation = 5,
		BroadcastInvocation = 6,
		MethodExecution = 7,
		Transport = 8,
		DebugRecord = 10,
		Environment = 11,
		DebugSuccess = 12
	}

	/// <summary>
	/// The kind of a record within its category, as the SubCategory column stores it.
	/// </summary>
	public enum LogMessageType
	{
	}
}

namespace Belikov.GenuineChannels.Connection
{
	/// <summary>
	/// The type of a connection, as the SspConnectionType column stores it.
	/// </summary>
	public enum GenuineConnectionType
	{
	}
}

namespace Belikov.GenuineChannels.Security
{
	/// <summary>
	/// A named context in which Security Sessions are created.
	/// </summary>
	public class SecuritySessionContext
	{
		private string _name;

		public SecuritySessionContext(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
		}
	}

	public class SecuritySessionServices
	{
		/// <summary>
		/// The context used when no other is named.
		/// </summary>
		public static readonly SecuritySessionContext DefaultContext = new SecuritySessionContext("DefaultContext");
	}
}
