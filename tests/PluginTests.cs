// Drives the plug-in as the host does, against the site's stand-in in stubs/.
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Obsalin;
using Xunit;

public class PluginTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts its own server process and
	/// kills it in Dispose.
	/// </summary>
	readonly Process site = Process.Start("python3", "../../../../stubs/bezaat_site.py 8097");

	public PluginTests()
	{
		Environment.SetEnvironmentVariable("BEZAAT_URL", "http://127.0.0.1:8097");
		// This polls up to 50 times, 100 ms apart (about 5 seconds), until the port accepts a
		// connection; if it never does, the loop just ends.
		for (var i = 0; i < 50; i++)
			try { new TcpClient("127.0.0.1", 8097).Close(); break; } catch (SocketException) { Thread.Sleep(100); }
	}

	public void Dispose() => site.Kill();

	static AppSession Run(Action<AppSession> setup)
	{
		var plugin = new AppPlugin(new Account { Code = "JO", Id = 7 }, new Form());
		var session = plugin.FrmPlugin.Session;
		// Zero intervals make every Wait a zero-second sleep.
		session.Cfg.IntervalNextPageMin = session.Cfg.IntervalNextPageMax = 0;
		session.Cfg.IntervalDetailMin = session.Cfg.IntervalDetailMax = 0;
		setup(session);
		plugin.FrmPlugin.txtKeyword.Text = "car";
		// Blocking on the task makes the assertions see the finished run.
		plugin.Start().Wait();
		return session;
	}

	[Fact]
	public void PluginWrapsItsFormAndPassesCallsOn()
	{
		var plugin = new AppPlugin(new Account { Code = "JO", Id = 7 }, new Form());
		Assert.True(plugin.PluginForm().Controls.Contains(plugin.FrmPlugin));
		// The name is checked to start with the account code and end with its Id.
		Assert.StartsWith("JO", plugin.Name());
		Assert.EndsWith("7", plugin.Name());
		var session = plugin.FrmPlugin.Session;
		session.JmlInsert = session.JmlUpdate = session.JmlIgnored = 5;
		plugin.ResetCount();
		Assert.Equal((0, 0, 0), (session.JmlInsert, session.JmlUpdate, session.JmlIgnored));
		plugin.Stop();
		Assert.True(plugin.FrmPlugin.IsDisposed);
	}

	[Fact]
	public void RunKeepsSellersAsLeadsAndCounts()
	{
		var session = Run(s => { });
		Assert.Equal(new[] { "Ali 0791111111 Car seat", "Sara 0792222222 Blue Car", "Omar  Old car" },
			session.Results.Select(l => $"{l.Name} {l.Phone} {l.Title}"));
		// 3 inserts plus 1 update plus 0 ignored covers all 4 targets, and each target writes one
		// log line.
		Assert.Equal((3, 1, 0, 4), (session.JmlInsert, session.JmlUpdate, session.JmlIgnored, session.Logs.Count));
		Assert.False(session.IsProcessing);
	}

	[Fact]
	public void RunIgnoresSellersWithoutPhoneAndStopsAtLimit()
	{
		var session = Run(s => s.Cfg.IsSaveOnlyHasPhone = true);
		// Omar has an empty phone, so with the phone-only setting he is ignored, leaving 2
		// inserted and 1 updated.
		Assert.Equal((2, 1, 1), (session.JmlInsert, session.JmlUpdate, session.JmlIgnored));
		session = Run(s => s.TargetLimit = 2);
		// Two targets fill the limit on page 1, and the post-increment leaves Page at 2.
		Assert.Equal((2, 2), (session.Targets.Count, session.Page));
	}

	[Fact]
	public void SertAnswersNullToOtherAssemblies() =>
		Assert.Null(typeof(AppPlugin).Assembly.GetType("Module1").GetMethod("SERT").Invoke(null, new object[] { "x", 1 }));
}
