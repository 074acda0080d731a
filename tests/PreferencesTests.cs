/*
 * Checks that ThePreferences gives back stored values and column widths; each run uses a new GUID
 * path, so no earlier run's data can affect it.
 */
using System;
using GenuineLogViewer.Preferences;
using Xunit;

public class PreferencesTests
{
	[Fact]
	public void ValuesAndColumnWidthsAreReadBackFromTheFile()
	{
		// A fresh GUID key has no stored value yet, so the value starts as null and the width as
		// 0.
		string path = "/PreferencesTests/" + Guid.NewGuid();
		Assert.Null(ThePreferences.GetValue(path));
		Assert.Equal(0, ThePreferences.GetColumnWidth("Form " + path, "Transport Name"));

		// The second SetValue must replace the first; the assertion below expects "second".
		ThePreferences.SetValue(path, "first");
		ThePreferences.SetValue(path, "second");
		ThePreferences.SetColumnWidth("Form " + path, "Transport Name", 123);
		ThePreferences.SetColumnWidth("Form " + path, "Author", 45);

		Assert.Equal("second", ThePreferences.GetValue(path));
		Assert.Equal(123, ThePreferences.GetColumnWidth("Form " + path, "Transport Name"));
		Assert.Equal(45, ThePreferences.GetColumnWidth("Form " + path, "Author"));
	}
}
