// stand-in for the score service: the game's server is not rebuilt. It answers the two requests
// the score client sends, checks signatures as the client makes them and keeps the scores in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using CaldeLia.Core.Random;
using CaldeLia.Japi.Json;
using CaldeLia.ShiftAltG.Data;
using CaldeLia.ShiftAltG.Data.Service;

namespace ScoresService {

	/// <summary>
	/// score service listening on a loopback address
	/// </summary>
	public class ScoreServer {
		readonly HttpListener listener = new HttpListener();
		readonly List<Score> scores = new List<Score>();

		/// <summary>
		/// creates the service for an address like http://127.0.0.1:5080/
		/// </summary>
		/// <param name="address">address to listen on</param>
		public ScoreServer(string address) {
			listener.Prefixes.Add(address.TrimEnd('/') + "/");
		}

		/// <summary>
		/// starts answering requests
		/// </summary>
		public void Start() {
			listener.Start();
			listener.BeginGetContext(OnRequest, null);
		}

		/// <summary>
		/// stops the service
		/// </summary>
		public void Stop() {
			listener.Close();
		}

		void OnRequest(IAsyncResult result) {
			HttpListenerContext context;
			try {
				context = listener.EndGetContext(result);
				listener.BeginGetContext(OnRequest, null);
			}
			catch(Exception) {
				return;
			}

			string body;
			using(StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				body = reader.ReadToEnd();

			string answer = null;
			try {
				answer = Answer(context.Request.HttpMethod, context.Request.Url.AbsolutePath.Trim('/'), body);
			}
			catch(Exception) {
				context.Response.StatusCode = 400;
			}
			if(answer == null && context.Response.StatusCode == 200)
				context.Response.StatusCode = 404;
			byte[] data = Encoding.UTF8.GetBytes(answer ?? string.Empty);
			context.Response.OutputStream.Write(data, 0, data.Length);
			context.Response.Close();
		}

		string Answer(string method, string path, string body) {
			if(method != "POST")
				return null;
			if(path == ServicePaths.GetHighscores.Trim('/')) {
				GetHighscoresRequest request = JSON.Read<GetHighscoresRequest>(body);
				lock(scores)
					return JSON.WriteString(new HighscoresResponse {
						Scores = scores.Where(s => s.Version == request.Version).OrderByDescending(s => s.Coins).ToArray()
					});
			}
			if(path == ServicePaths.SubmitScore.Trim('/'))
				return JSON.WriteString(new ServerResponse { Code = Submit(JSON.Read<SubmitScoreRequest>(body)) });
			return null;
		}

		ResponseCode Submit(SubmitScoreRequest request) {
			RNG encryptor = new XORShift64RNG(request.Score.Date.Ticks);
			byte[] key = new byte[256];
			for(int i = 0; i < key.Length; ++i)
				key[i] = encryptor.NextByte();
			if(request.Signature == null || !new SignatureCreator(key).VerifySignature(request))
				return ResponseCode.Failed;
			lock(scores)
				scores.Add(request.Score);
			return ResponseCode.Success;
		}
	}
}
