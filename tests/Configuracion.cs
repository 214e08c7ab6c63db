// The engine stand-in keeps one static world (objects, time, PlayerPrefs), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// One web server replacement for the whole run on a free loopback port, started before any script
// reads the server address, so no test reaches the fixed address in the code; a test that stops it
// starts it again on the same port and data.
static class ServidorDePruebas
{
	internal static int puerto;
	internal static string datos;

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void Iniciar()
	{
		datos = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "datos-" + System.Guid.NewGuid().ToString("N"));
		var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start();
		puerto = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		ServidorWeb.Sitio.Iniciar(puerto, datos);
		System.Environment.SetEnvironmentVariable("JUEGO_SERVIDOR", "http://127.0.0.1:" + puerto + "/");
		System.AppDomain.CurrentDomain.ProcessExit += (s, e) => { ServidorWeb.Sitio.Detener(); System.IO.Directory.Delete(datos, true); };
	}
}
