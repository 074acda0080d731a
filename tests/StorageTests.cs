/*
 * Loads the sample log into LogStorage and checks that each lookup finds its row by its key, that
 * a missing key gives null or an empty result, and that the indexer returns a record's Content as
 * a stream. It also checks that a file that is not XML, or is XML without the expected structure,
 * makes loading throw.
 */
using System;
using System.IO;
using System.Xml;
using GenuineLogViewer.LogDataStorage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StorageTests
{
	public static LogStorage LoadExample()
	{
		LogStorage storage = new LogStorage();
		storage.LoadFromFile("ExampleLog.xml");
		return storage;
	}

	[Fact]
	public void LoadedLogIsFoundByEveryKeyAndGivesBackRecordContent()
	{
		LogStorage storage = LoadExample();

		Assert.Equal("tcp", storage.FindRecordByRecordId(1)["Transport Name"]);
		Assert.Equal("GetQuote", storage.FindMessageRowBySeqNo(1)["MethodName"]);
		Assert.Equal(TimeSpan.FromSeconds(30), storage.FindMessageRowBySeqNo(1)["SspTimeout"]);
		Assert.Equal("Compression", storage.FindSecuritySessionRowById(1)["Type"]);
		Assert.Equal("tcp://quotes", storage.FindHostInformationByLocalHostUniqueId(1)["Uri"]);
		Assert.Equal("Persistent", storage.FindConnectionByConnectionId(1)["ConnectionTypeText"]);
		Assert.Equal(false, storage.FindInvocationByRequestMessageSeqNo(1)["IsPerformed"]);
		Assert.Equal("NewsDispatcher", storage.FindDispatcherInvocationByInvocationId(1)["DispatcherName"]);
		Assert.Equal("GeneralConnectionClosed", storage.FindChannelEventByRecordId(2)["EventTypeText"]);
		Assert.Equal("4", storage.FindDispatcherTableDispatcherSettingByInvocationId(1)[0]["Val"]);
		// No record has id 99, so the lookup returns null rather than throwing.
		Assert.Null(storage.FindRecordByRecordId(99));
		Assert.Empty(storage.FindDispatcherTableDispatcherSettingByInvocationId(2));

		byte[] content = (byte[]) storage.FindRecordByRecordId(1)["Content"];
		// The indexer should give the same bytes as the record's Content column; record 3 has no
		// stream, so it gives null.
		Stream stream = storage[1];
		byte[] read = new byte[stream.Length];
		stream.Read(read, 0, read.Length);
		Assert.Equal(content, read);
		Assert.Null(storage[3]);
	}

	[Fact]
	public void FileThatIsNotALogThrows()
	{
		string text = Path.GetTempFileName();
		File.WriteAllText(text, "not a log");
		Assert.ThrowsAny<XmlException>(() => new LogStorage().LoadFromFile(text));
		// This is well-formed XML, but it is not in the log's layout, so loading it must still
		// fail with an XmlException.
		File.WriteAllText(text, "<Project><TableRecord><RecordId>1</RecordId></TableRecord></Project>");
		Assert.ThrowsAny<XmlException>(() => new LogStorage().LoadFromFile(text));
	}
}
