using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// The server stand-in (stubs/server) in a process of its own on a free loopback port, and the game
/// pointed at it.
/// </summary>
sealed class ServerProcess : IDisposable
{
	static readonly HttpClient _http = new HttpClient();
	readonly Process _process;
	public readonly string url = FreeUrl();

	public ServerProcess()
	{
		string dll = typeof(ServerProcess).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "ServerDll").Value;
		_process = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { dll, "--urls", url, "--Logging:LogLevel:Default=Warning" } });
		try { Await(() => { try { return _http.GetAsync(url + "/statistics/sessions").Result.IsSuccessStatusCode; } catch (AggregateException) { return false; } }, 30); }
		catch (TimeoutException) { Dispose(); throw; }
	}

	/// <summary>An address on loopback where nothing listens.</summary>
	public static string FreeUrl()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return "http://127.0.0.1:" + port;
	}

	/// <summary>The sessions the server has kept, as JSON.</summary>
	public string sessions => _http.GetStringAsync(url + "/statistics/sessions").Result;

	/// <summary>Runs frames, waiting for the network, until done (or fails after the timeout).</summary>
	public static void Await(Func<bool> done, float seconds = 15)
	{
		for (DateTime end = DateTime.Now.AddSeconds(seconds); !done(); Thread.Sleep(10))
		{
			if (DateTime.Now > end)
				throw new TimeoutException();
			Engine.Step(1 / 30f);
		}
	}

	public void Dispose()
	{
		_process.Kill(true);
		_process.WaitForExit();
	}
}
