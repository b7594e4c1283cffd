/*
 * Runs a score server on a free loopback port per test and checks three things through the service
 * client. Scores are listed per version with most coins first. A score that does not match its
 * signature is refused and not stored. A stopped server or an answer that is not a score response
 * gives Failed and a logged error, which OnLog collects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CaldeLia.Core.Logs;
using CaldeLia.Core.Random;
using CaldeLia.ShiftAltG.Data;
using CaldeLia.ShiftAltG.Data.Service;
using ScoresService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CaldeLia.ShiftAltG.Data.Tests {

	public class ScoreServiceTests : IDisposable {
		/// <summary>
		/// xUnit builds a new instance for every test, so each test gets its own port and server.
		/// </summary>
		readonly string address = "http://127.0.0.1:" + FreePort();
		readonly ScoreServer server;
		readonly List<string> errors = new List<string>();

		public ScoreServiceTests() {
			server = new ScoreServer(address);
			server.Start();
			// Dispose takes the handler off again, since the static event would otherwise keep
			// feeding this instance's list.
			Logger.Message += OnLog;
		}

		public void Dispose() {
			Logger.Message -= OnLog;
			server.Stop();
		}

		void OnLog(MessageType type, string sender, string message, string details) {
			if(type == MessageType.Error)
				errors.Add(message);
		}

		static int FreePort() {
			// Port 0 makes the system choose an unused port, which is read back and released for
			// the server.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>
		/// exposes the client's request so a test can send what the client would not
		/// </summary>
		class RawClient : ShiftAltGServiceClient {
			public RawClient(string host) : base(host) { }
			public ServerResponse Send(SubmitScoreRequest request) => Request<ServerResponse>(ServicePaths.SubmitScore, request);
		}

		[Fact]
		public void SubmittedScoresAreListedForTheirVersionMostCoinsFirst() {
			ShiftAltGServiceClient client = new ShiftAltGServiceClient(address);
			// Coins are the fifth argument and moves the last: Bob's 9 coins rank above Ann's 5,
			// and Cid's 30 count only under version 2.
			Assert.Equal(ResponseCode.Success, client.SubmitScore(1, DateTime.Now, "Ann", 2, 5, 0, 12).Code);
			Assert.Equal(ResponseCode.Success, client.SubmitScore(1, DateTime.Now, "Bob", 3, 9, 0, 20).Code);
			Assert.Equal(ResponseCode.Success, client.SubmitScore(2, DateTime.Now, "Cid", 1, 30, 0, 4).Code);

			HighscoresResponse response = client.GetHighscores(1);

			Assert.Equal(ResponseCode.Success, response.Code);
			Assert.Equal(new[] { "Bob", "Ann" }, response.Scores.Select(s => s.Name));
			Assert.Equal(20, response.Scores[0].Moves);
		}

		[Fact]
		public void TamperedScoreOrSignatureIsRefusedAndNotStored() {
			Score score = new Score { Version = 1, Date = DateTime.Now, Name = "Eve", Level = 1, Coins = 3, Moves = 2 };
			RNG keys = new XORShift64RNG(score.Date.Ticks);
			// The 256-byte key comes from a generator seeded with the date's ticks; the server is
			// expected to accept signatures made with it.
			byte[] signature = new SignatureCreator(Enumerable.Range(0, 256).Select(_ => keys.NextByte()).ToArray()).CreateSignature(score);
			Score tampered = new Score { Version = 1, Date = score.Date, Name = "Eve", Level = 1, Coins = 99, Moves = 2 };
			RawClient client = new RawClient(address);

			Assert.Equal(ResponseCode.Failed, client.Send(new SubmitScoreRequest { Score = tampered, Signature = signature }).Code);
			Assert.Equal(ResponseCode.Failed, client.Send(new SubmitScoreRequest { Score = score, Signature = new byte[64] }).Code);
			Assert.Equal(ResponseCode.Success, client.Send(new SubmitScoreRequest { Score = score, Signature = signature }).Code);

			// Only the genuine submission is stored, so one entry with 3 coins comes back rather
			// than 99.
			Assert.Equal(new[] { 3 }, client.GetHighscores(1).Scores.Select(s => s.Coins));
		}

		[Fact]
		public void ServiceDownGivesFailedAndLogsError() {
			server.Stop();
			HighscoresResponse response = new ShiftAltGServiceClient(address).GetHighscores(1);
			Assert.Equal(ResponseCode.Failed, response.Code);
			Assert.Contains("Error requesting data from server", errors);
		}

		[Fact]
		public void GarbledAnswerGivesFailedAndLogsError() {
			string garbled = "http://127.0.0.1:" + FreePort() + "/";
			using HttpListener listener = new HttpListener();
			listener.Prefixes.Add(garbled);
			listener.Start();
			// The thread answers one request with HTML; Join makes sure it has finished before the
			// listener is disposed.
			Thread answer = new Thread(() => {
				HttpListenerContext context = listener.GetContext();
				byte[] data = Encoding.UTF8.GetBytes("<html>no scores here</html>");
				context.Response.OutputStream.Write(data, 0, data.Length);
				context.Response.Close();
			});
			answer.Start();

			// HttpListener prefixes need the trailing slash, but the client address is given
			// without it.
			ServerResponse response = new ShiftAltGServiceClient(garbled.TrimEnd('/')).SubmitScore(1, DateTime.Now, "Ann", 1, 1, 0, 1);

			answer.Join();
			Assert.Equal(ResponseCode.Failed, response.Code);
			Assert.Contains("Error reading response", errors);
		}
	}
}
