/*
 * Pins down DataSetHelper's checks. A valid number is a non-negative value of an integral type.
 * IsNotNull refuses null and DBNull but accepts an empty string. A valid string must be a
 * non-empty string. GetInt32 returns the default for DBNull, non-numeric text or text out of Int32
 * range.
 */
using System;
using System.Data;
using GenuineLogViewer.Parsing;
using Xunit;

public class DataSetHelperTests
{
	[Fact]
	public void NumbersMustBeIntegralAndNotNegative()
	{
		Assert.True(DataSetHelper.IsValidNumber(0));
		Assert.True(DataSetHelper.IsValidNumber(7L));
		Assert.True(DataSetHelper.IsValidNumber((short) 3));
		Assert.True(DataSetHelper.IsValidNumber((byte) 3));
		Assert.False(DataSetHelper.IsValidNumber(-1));
		// 1.0 is refused although its value is whole, so the value's type decides and not its
		// size.
		Assert.False(DataSetHelper.IsValidNumber(1.0));
		Assert.False(DataSetHelper.IsValidNumber("1"));
		Assert.False(DataSetHelper.IsValidNumber(DBNull.Value));
		Assert.False(DataSetHelper.IsValidNumber(null));
	}

	[Fact]
	public void NullsAndEmptyStringsAreRefused()
	{
		Assert.False(DataSetHelper.IsNotNull(null));
		Assert.False(DataSetHelper.IsNotNull(DBNull.Value));
		Assert.True(DataSetHelper.IsNotNull(""));
		Assert.True(DataSetHelper.IsValidString("a"));
		Assert.False(DataSetHelper.IsValidString(""));
		Assert.False(DataSetHelper.IsValidString(DBNull.Value));
		Assert.False(DataSetHelper.IsValidString(5));
	}

	[Fact]
	public void GetInt32FallsBackToTheDefault()
	{
		DataTable table = new DataTable();
		table.Columns.Add("Id", typeof(string));
		DataRow row = table.Rows.Add("12");
		DataRow empty = table.Rows.Add(DBNull.Value);
		DataRow text = table.Rows.Add("abc");
		// 99999999999 is above Int32.MaxValue (2147483647), so conversion fails and the default -1
		// comes back.
		DataRow huge = table.Rows.Add("99999999999");

		Assert.Equal(12, DataSetHelper.GetInt32(row, "Id", -1));
		Assert.Equal(-1, DataSetHelper.GetInt32(empty, "Id", -1));
		Assert.Equal(-1, DataSetHelper.GetInt32(text, "Id", -1));
		Assert.Equal(-1, DataSetHelper.GetInt32(huge, "Id", -1));
	}
}
