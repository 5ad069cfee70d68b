// Stand-in for Unity's WWW: reads the text of a URL from a folder that stands for the servers,
// <GAME_WEB_PATH, else web/ beside the program>/<host>/<path> (stubs/web in the repository).
// A missing file gives empty text and an error, as a 404 would.
using System;
using System.IO;

namespace UnityEngine {
	public class WWW : IDisposable {
		public WWW(string url) {
			var uri = new Uri(url);
			var root = Environment.GetEnvironmentVariable("GAME_WEB_PATH") ?? Path.Combine(AppContext.BaseDirectory, "web");
			var path = Path.Combine(root, uri.Host, uri.AbsolutePath.TrimStart('/'));
			text = File.Exists(path) ? File.ReadAllText(path) : string.Empty;
			error = File.Exists(path) ? null : "404 Not Found";
			isDone = true;
		}

		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public void Dispose() { }
	}
}
