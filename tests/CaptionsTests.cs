/*
 * Tests how CaptionsDataProvider loads caption JSON, from strings or from a resource file, and
 * picks a caption by time. The data format maps start seconds to text. The starttimes format maps
 * start seconds to ids, and textdata maps those ids to text. The loaded data is static, so each
 * test loads its own first.
 */
using System;
using System.Globalization;
using System.IO;
using Dorlara;
using Xunit;

// The project's registries are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CaptionsTests {
	const string Intro = "{\"intro\": {\"data\": {\"4.5\": \"third\", \"0.5\": \"first\", \"2\": \"second\"}}}";

	[Fact]
	public void DataFormatShowsTheCaptionStartedLast() {
		CultureInfo culture = CultureInfo.CurrentCulture;
		// A culture with a comma decimal separator still reads the dot-formatted time keys.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try {
			CaptionsDataProvider.LoadCaptionsDataFromJson("en", Intro);
		} finally {
			// Restored even if loading throws, since CurrentCulture is per-thread state that later
			// tests would inherit.
			CultureInfo.CurrentCulture = culture;
		}
		CaptionsDataProvider provider = CaptionsDataProvider.getDataProvider("intro");

		// Time 0.0 lies before the earliest start, 0.5, yet the earliest caption is still
		// expected.
		Assert.Equal("first", provider.GetCaptionsForTime(0.0f));
		Assert.Equal("second", provider.GetCaptionsForTime(2.0f));
		Assert.Equal("second", provider.GetCaptionsForTime(3.0f));
		Assert.Equal("third", provider.GetCaptionsForTime(10.0f));
		Assert.Equal("first", provider.GetCaptionsData()[1]);
		Assert.Equal(3, provider.GetCaptionsData().Count);
	}

	[Fact]
	public void StartTimesFormatTakesARepeatedFileFromTheLaterDocument() {
		// The second document's "a" is expected to replace the first document's whole entry, so
		// 5.0 gives "new", while "b" from the first document stays.
		CaptionsDataProvider.LoadCaptionsDataFromJson("en",
			"{\"a\": {\"starttimes\": {\"0\": \"1\", \"3\": \"2\"}, \"textdata\": {\"1\": \"old one\", \"2\": \"old two\"}},"
			+ " \"b\": {\"starttimes\": {\"1\": \"4\"}, \"textdata\": {\"4\": \"kept\"}}}",
			"{\"a\": {\"starttimes\": {\"0\": \"2\"}, \"textdata\": {\"2\": \"new\"}}}");

		Assert.Equal("new", CaptionsDataProvider.getDataProvider("a").GetCaptionsForTime(5.0f));
		Assert.Equal("kept", CaptionsDataProvider.getDataProvider("b").GetCaptionsForTime(1.0f));
	}

	[Fact]
	public void LoadCaptionsDataReadsAResourceAndKeepsTheDataWhenThereIsNone() {
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "captions");
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "test.json"), Intro);

		CaptionsDataProvider.LoadCaptionsData("captions/test");
		Assert.Equal("third", CaptionsDataProvider.getDataProvider("intro").GetCaptionsForTime(5.0f));

		var loaded = CaptionsDataProvider.CaptionsData;
		// No captions/missing.* file exists, so Resources.Load gives null; the loaded data is kept
		// while CurrentLocalization still takes the new path.
		CaptionsDataProvider.LoadCaptionsData("captions/missing");
		Assert.Same(loaded, CaptionsDataProvider.CaptionsData);
		Assert.Equal("captions/missing", CaptionsDataProvider.CurrentLocalization);
	}

	[Fact]
	public void UnknownFileGivesNothing() {
		CaptionsDataProvider.LoadCaptionsDataFromJson("en", Intro);
		CaptionsDataProvider provider = CaptionsDataProvider.getDataProvider("outro");

		Assert.Equal(string.Empty, provider.GetCaptionsForTime(1.0f));
		Assert.Empty(provider.GetCaptionsData());
	}
}
