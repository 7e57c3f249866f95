// Stand-in for Unity's WWW (UnityEngine), which can't be had outside Unity: a real HTTP GET through
// HttpClient, so the process's proxy setting applies; only the members that the game calls.
using System;
using System.Buffers.Binary;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> download;

		public WWW(string url)
		{
			download = client.GetByteArrayAsync(url);
		}

		public bool isDone => download.IsCompleted;

		// Gives the texture the PNG's width and height; the texture stays as it was when the download failed.
		public void LoadImageIntoTexture(Texture2D tex)
		{
			// Unity also loads the pixels, but here only the size is read from the PNG header.
			if (!download.IsCompletedSuccessfully || download.Result.Length < 24 || Encoding.ASCII.GetString(download.Result, 12, 4) != "IHDR")
				return;
			tex.width = BinaryPrimitives.ReadInt32BigEndian(download.Result.AsSpan(16));
			tex.height = BinaryPrimitives.ReadInt32BigEndian(download.Result.AsSpan(20));
		}

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}
}
