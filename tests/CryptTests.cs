using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CryptTests
{
	[Fact]
	public void StoredValueReadsBackWhileTheRawEntryHidesKeyAndValue()
	{
		string prefs = Path.GetTempFileName();
		// The stub reloads whenever this path changes, so the test starts from the empty temp
		// file.
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Crypt.SetString("name", "Armin");
		Assert.Equal("Armin", Crypt.GetString("name"));
		Assert.False(PlayerPrefs.HasKey("name"));
		Assert.DoesNotContain("Armin", File.ReadAllText(prefs));
	}
}
