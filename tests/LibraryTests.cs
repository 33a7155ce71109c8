// The library's jobs, against the stand-in server on 127.0.0.1.
using System.Collections.Concurrent;
using System.Text;
using MelraRel.Utilities;
using Xunit;

public class LibraryTests : IDisposable
{
	/// <summary>
	/// Each test gets its own server, since xUnit builds a new instance of the class per test and
	/// Dispose shuts that server down afterwards.
	/// </summary>
	readonly GameServer server = new GameServer();
	/// <summary>
	/// Callbacks add their arguments here as arrays, so a test can wait for an answer that comes
	/// after the call has returned.
	/// </summary>
	readonly BlockingCollection<object[]> answers = new BlockingCollection<object[]>();

	/// <summary>
	/// Runs once for the class before any instance exists, so every test here shares the same fresh
	/// folder and the entries saved in it.
	/// </summary>
	static LibraryTests()
	{
		// The app's data folder is a fresh one for this run.
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "aot-lib", Guid.NewGuid().ToString()));
	}

	public void Dispose() { server.Dispose(); }

	object[] Answer()
	{
		object[] a;
		// Waits up to 5000 ms for the next callback. If none arrives, the assertion fails instead
		// of the test hanging.
		Assert.True(answers.TryTake(out a, 5000));
		return a;
	}

	[Fact]
	public void RequestsCarryTheirParametersAndCallBackWithTheCallersState()
	{
		server.Serve("/text", "hello");
		server.Serve("/file", "bytes");
		Dictionary<string, string> parameters = new Dictionary<string, string> { { "a", "1" }, { "b", "2" } };

		// The last argument comes back untouched as the callback's third parameter, which lets a
		// caller tie an answer to its request.
		HttpUtility.DownloadString(new Uri(server.url + "text"), "GET", parameters, (e, c, s) => answers.Add(new[] { e, c, s }), "state1");
		Assert.Equal(new object[] { null, "hello", "state1" }, Answer());
		// GET sends the dictionary as a query string in insertion order, so a then b gives
		// a=1&b=2.
		Assert.Equal("a=1&b=2", server.received.Last().query);

		// The answer is awaited only so the server has recorded the POST before its method and
		// form are read.
		HttpUtility.DownloadString(new Uri(server.url + "post"), "POST", parameters, (e, c, s) => answers.Add(new[] { e, c, s }));
		Answer();
		Assert.Equal("POST", server.received.Last().method);
		Assert.Equal("1", server.received.Last().form["a"]);

		// DownloadFile hands back raw bytes, and decoding them as UTF-8 turns the served text back
		// into a string.
		HttpUtility.DownloadFile(new Uri(server.url + "file"), (e, d, s) => answers.Add(new object[] { e, Encoding.UTF8.GetString(d) }));
		Assert.Equal(new object[] { null, "bytes" }, Answer());

		HttpUtility.UploadFile(new Uri(server.url + "up"), "PUT", new byte[] { 1, 2, 3 }, (e, s) => answers.Add(new[] { e, s }));
		Assert.Null(Answer()[0]);
		Assert.Equal(new byte[] { 1, 2, 3 }, server.received.Last().body);

		// A path the server does not serve gives a non-null error and a null content.
		HttpUtility.DownloadString(new Uri(server.url + "missing"), (e, c, s) => answers.Add(new object[] { e, c }));
		object[] failed = Answer();
		Assert.NotNull(failed[0]);
		Assert.Null(failed[1]);
	}

	[Fact]
	public void NetworkStatusIsOnlineOnTheExactBodyAndKeepsItsAnswerForAMinute()
	{
		// Points the status check at this server; only the exact expected body counts as online.
		Environment.SetEnvironmentVariable("MELRAREL_NCSI_URL", server.url + "ncsi.txt");
		server.Serve("/ncsi.txt", "Portal login");
		HttpUtility.NetworkStatus(ok => answers.Add(new object[] { ok }));
		// A page that answers with other text, like a login portal, reads as offline.
		Assert.Equal(false, Answer()[0]);
		server.Serve("/ncsi.txt", "Microsoft NCSI");
		// This call answers false without a new request even though the right body is now served,
		// because the server has still seen only one request and the earlier answer is reused.
		HttpUtility.NetworkStatus(ok => answers.Add(new object[] { ok }));
		Assert.Equal(false, Answer()[0]);
		Assert.Single(server.received);

		// Setting the private last-check time to 0 makes the kept answer stale, so the next call
		// asks the server again.
		typeof(HttpUtility).GetField("lastNetworkStatusCheckTime", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, 0L);
		HttpUtility.NetworkStatus(ok => answers.Add(new object[] { ok }));
		Assert.Equal(true, Answer()[0]);
	}

	[Fact]
	public void StorageSavesEntriesThatANewInstanceReadsBackWithTheirTypes()
	{
		StorageUtility store = new StorageUtility("Scores");
		// A null value is not kept: after the reload only best and done exist.
		store.Set<string>("none", null);
		store.Set("best", 42);
		store.Set("name", "rider");
		store.Set("done", true);
		store.Save();
		// Remove after Save still reaches the new instance below, which no longer has name.
		store.Remove("name");

		StorageUtility again = new StorageUtility("Scores");
		Assert.Equal(new[] { "best", "done" }, again.AllKeys.OrderBy(k => k));
		Assert.Equal(42, again.Get<int>("best"));
		Assert.True(again.Get<bool>("done"));
		Assert.True(again.Contains("best"));
		// Clear empties this instance only. A third instance still reads 42, so Clear is not
		// written back.
		again.Clear();
		Assert.Empty(again.AllKeys);
		Assert.Equal(42, new StorageUtility("Scores").Get<int>("best"));
	}

	[Fact]
	public void GeoLocationFollowsTheStoredRuleAndAnswersFalseWithoutOne()
	{
		// With no geo rule stored in the __Device entries, the lookup answers false and the device
		// is not marked trusted.
		DeviceUtility.GeoLocation(ok => answers.Add(new object[] { ok }));
		Assert.Equal(false, Answer()[0]);
		Assert.False(DeviceUtility.IsTrustDevice);

		server.Serve("/geo", "{\"ip\":\"10.1.2.3\",\"country\":\"Norway\",\"lat\":\"59.9\"}");
		StorageUtility device = new StorageUtility("__Device");
		device.Set("_geo_server", server.url + "geo");
		// The rule is a regex whose capture groups map in order onto the comma-separated keys:
		// group 1 to ip, group 2 to country, group 3 to latitude.
		device.Set("_geo_reg", "\"ip\":\"([^\"]+)\",\"country\":\"([^\"]+)\",\"lat\":\"([^\"]+)\"");
		device.Set("_geo_keys", "ip,country,latitude");
		device.Save();
		DeviceUtility.GeoLocation(ok => answers.Add(new object[] { ok }));
		Assert.Equal(true, Answer()[0]);
		Assert.Equal("10.1.2.3", DeviceUtility.IP);
		Assert.Equal("Norway", DeviceUtility.GeoCountry);
		Assert.Equal("59.9", DeviceUtility.Latitude);
		// The country is also saved under _country, so a later instance can read it.
		Assert.Equal("Norway", new StorageUtility("__Device").Get<string>("_country"));
		Assert.Contains("Windows Phone", DeviceUtility.UserAgent);
	}

	[Fact]
	public void Md5IsTheLowercaseHexOfTheUtf8Bytes()
	{
		// An MD5 digest is 16 bytes, so its lowercase hex form is 32 characters.
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", SecurityUtility.GetMD5Hash("abc"));
	}
}
