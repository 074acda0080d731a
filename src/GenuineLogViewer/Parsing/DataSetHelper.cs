namespace GenuineLogViewer.Parsing
{
	using System;
	using System.Data;

	/// <summary>
	/// Checks and reads of cell values taken from the log's tables.
	/// </summary>
	public class DataSetHelper
	{
		/// <summary>
		/// True for a value that is neither null nor DBNull.
		/// </summary>
		public static bool IsNotNull(object value)
		{
			return value != null && !(value is DBNull);
		}

		/// <summary>
		/// True for an integral number of any integer type that is zero or more.
		/// </summary>
		public static bool IsValidNumber(object value)
		{
			if (value is sbyte || value is short || value is int || value is long)
				return Convert.ToInt64(value) >= 0;
			return value is byte || value is ushort || value is uint || value is ulong;
		}

		/// <summary>
		/// True for a string that is not empty.
		/// </summary>
		public static bool IsValidString(object value)
		{
			string text = value as string;
			return text != null && text.Length > 0;
		}

		/// <summary>
		/// The cell as an Int32, or defaultValue when it is empty or cannot be read as one.
		/// </summary>
		public static int GetInt32(DataRow dataRow, string columnName, int defaultValue)
		{
			object value = dataRow[columnName];
			if (!IsNotNull(value))
				return defaultValue;
			try
			{
				return Convert.ToInt32(value);
			}
			catch (FormatException)
			{
				return defaultValue;
			}
			catch (InvalidCastException)
			{
				return defaultValue;
			}
			catch (OverflowException)
			{
				return defaultValue;
			}
		}
	}
}
