// The account's classifieds form: searches the site for a keyword and keeps each ad's seller as a lead.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Obsalin;

/// <summary>
/// Each Start call runs one scrape on the calling thread. It pages through search results until
/// enough new ads are collected, then fetches each ad's seller and counts it as ignored, updated or
/// inserted. Finally it passes the leads and log lines to the session and refreshes the grid.
/// </summary>
public class FrmBezaatComJordan : Form
{
	public readonly AppSession Session;
	public readonly TextBox txtKeyword = new TextBox { Dock = DockStyle.Top };
	readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill };
	readonly Label lblCount = new Label { Dock = DockStyle.Bottom };
	readonly Random random = new Random();

	public FrmBezaatComJordan(Account account, object frmMenu)
	{
		Session = new AppSession(account.Code, null, new AppSettings());
		Controls.AddRange(new Control[] { grid, txtKeyword, lblCount });
		ShowData();
	}

	public void Start()
	{
		var cfg = Session.Cfg;
		// The BEZAAT_URL environment variable, when set, replaces the default base address; the
		// tests point it at a local server.
		var url = Environment.GetEnvironmentVariable("BEZAAT_URL") ?? "https://bezaat.com";
		var web = new WebClient { Encoding = Encoding.UTF8 };
		var leads = new List<Lead>();
		var logs = new List<Log>();
		Session.SearchKeyword = txtKeyword.Text;
		Session.Page = 1;
		Session.IsStopScroll = false;
		// Targets is rebuilt on every run, but ListIds is not cleared here, so an ad Id seen in an
		// earlier run of the same session is skipped.
		Session.Targets = new List<LeadTarget>();
		Session.IsProcessing = true;
		// Paging stops on an empty page or once TargetLimit is reached. With a limit of 2 and a
		// first page holding two new ads, the loop ends after page 1 with Page already at 2.
		while (!Session.IsStopScroll && Session.Targets.Count < Session.TargetLimit)
		{
			// The delay falls only between pages, never before the first request.
			if (Session.Page > 1)
				Wait(cfg.IntervalNextPageMin, cfg.IntervalNextPageMax);
			// Page++ fetches the current page and then advances, so Page always ends one past the
			// last page requested.
			var ads = JsonConvert.DeserializeObject<List<LeadTarget>>(web.DownloadString($"{url}/search?q={Uri.EscapeDataString(Session.SearchKeyword)}&page={Session.Page++}"));
			Session.IsStopScroll = ads.Count == 0;
			foreach (var ad in ads)
				if (Session.Targets.Count < Session.TargetLimit && !Session.ListIds.Contains(ad.Id))
				{
					Session.ListIds.Add(ad.Id);
					Session.Targets.Add(ad);
				}
		}
		foreach (var ad in Session.Targets)
		{
			Wait(cfg.IntervalDetailMin, cfg.IntervalDetailMax);
			var user = JsonConvert.DeserializeObject<OlxUser>(web.DownloadString($"{url}/users/{ad.UserId}")).data;
			// The lookup covers only this run's leads, so a seller with two ads gives one insert
			// and then one update that overwrites Title and Url.
			var lead = leads.Find(l => l.UserId == user.id);
			string result;
			// The phone check runs before the duplicate check, so a seller without a phone counts
			// as ignored even after being inserted once.
			if (cfg.IsSaveOnlyHasPhone && string.IsNullOrEmpty(user.phone))
			{
				Session.JmlIgnored++;
				result = "ignored";
			}
			else if (lead != null)
			{
				lead.Title = ad.Title;
				lead.Url = ad.Url;
				Session.JmlUpdate++;
				result = "updated";
			}
			else
			{
				leads.Add(new Lead { UserId = user.id, Name = user.name, Phone = user.phone, Title = ad.Title, Url = ad.Url });
				Session.JmlInsert++;
				result = "inserted";
			}
			logs.Add(new Log { Time = DateTime.Now, Message = $"{ad.Url} {result}" });
		}
		Session.SetData(leads, logs);
		Session.IsProcessing = false;
		ShowData();
	}

	public void ResetCount()
	{
		Session.JmlInsert = Session.JmlUpdate = Session.JmlIgnored = 0;
		ShowData();
	}

	void ShowData()
	{
		grid.DataSource = Session.Results;
		lblCount.Text = $"Inserted: {Session.JmlInsert}  Updated: {Session.JmlUpdate}  Ignored: {Session.JmlIgnored}";
	}

	/// <summary>
	/// Random.Next excludes its upper bound, so max + 1 lets max itself be drawn; the result is in
	/// seconds, and 0..0 does not sleep.
	/// </summary>
	void Wait(int min, int max) => Thread.Sleep(1000 * random.Next(min, max + 1));
}
