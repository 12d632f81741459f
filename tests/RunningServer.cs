using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using StatsServer;

/** The statistics server stand-in on a free loopback port, for one test */
public sealed class RunningServer : IDisposable
{
	public readonly Server Server = new Server();
	public readonly string Proxy;
	private readonly WebApplication app;

	public RunningServer()
	{
		app = Server.Create(0);
		app.StartAsync().GetAwaiter().GetResult();
		Proxy = app.Urls.First();
	}

	/** Opens an address the way the browser on the phone would, through the proxy */
	public string Visit(string url)
	{
		using (HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(Proxy) }))
		{
			return client.GetStringAsync(url).GetAwaiter().GetResult();
		}
	}

	public void Dispose()
	{
		app.StopAsync().GetAwaiter().GetResult();
	}
}
