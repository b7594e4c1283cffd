/*
 * Sends highscore requests to a web service and turns the replies into response objects. Request
 * serializes a payload to JSON and posts it to host plus path, or does a GET when the payload is
 * null, then parses the reply into T. Transport and parse errors are logged and yield a new T with
 * Code set to Failed instead of throwing. SubmitScore signs the score with a 256-byte key
 * generated from the score's date before sending it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using CaldeLia.Core.Logs;
using CaldeLia.Core.Random;
using CaldeLia.Japi.Json;

namespace CaldeLia.ShiftAltG.Data.Service {
    /// <summary>
    /// client for connecting to the shiftaltg web service
    /// </summary>
    public class ShiftAltGServiceClient {

        readonly string host;

        /// <summary>
        /// creates a new client for the specified host
        /// </summary>
        /// <param name="host"></param>
        public ShiftAltGServiceClient(string host) {
            this.host = host;
        }

        string GetUrl(string path) {
            return host + path;
        }

        protected T Request<T>(string path, object request) where T : ServerResponse, new() {
            try {
                using (WebClient client = new WebClient()) {
                    // A null Proxy makes WebClient connect directly rather than through the system
                    // default proxy.
                    client.Proxy = null;
                    client.Encoding = Encoding.UTF8;

                    string result;
                    // With a payload this is a JSON POST and both sides are logged; without one it
                    // is an unlogged GET.
                    if(request != null) {
                        string data = JSON.WriteString(request);
                        Logger.Info(this, "Request", data);
                        result = client.UploadString(GetUrl(path), data);
                        Logger.Info(this, "Response", result);
                    } else
                        result = client.DownloadString(GetUrl(path));

                    // A separate catch lets the log tell a malformed reply apart from a failed
                    // connection, though both return Failed.
                    try {
                        return JSON.Read<T>(result);
                    } catch(Exception e) {
                        Logger.Error(this, "Error reading response", e);
                        return new T { Code = ResponseCode.Failed };
                    }
                }
            }
            catch (Exception e) {
                Logger.Error(this, "Error requesting data from server", e);
                return new T { Code = ResponseCode.Failed };
            }
        }

        /// <summary>
        /// retrieves a list of highscores from the server
        /// </summary>
        /// <param name="version">version of highscores to retrieve</param>
        /// <returns></returns>
        public HighscoresResponse GetHighscores(int version) {
            // Errors never throw here; callers must check Code on the returned response.
            return Request<HighscoresResponse>(ServicePaths.GetHighscores, new GetHighscoresRequest {Version = version});
        }

        /// <summary>
        /// The key depends only on Date.Ticks, so the same date always yields the same 256 bytes;
        /// the sequence is lazy until ToArray runs.
        /// </summary>
        IEnumerable<byte> CreateKey(Score score) {
            RNG encryptor = new XORShift64RNG(score.Date.Ticks);
            for (int i = 0; i < 256; ++i)
                yield return encryptor.NextByte();
        } 

        /// <summary>
        /// submits a highscore to the server
        /// </summary>
        /// <param name="version"></param>
        /// <param name="date"></param>
        /// <param name="name"></param>
        /// <param name="level"></param>
        /// <param name="coins"></param>
        /// <param name="healthregenerated"></param>
        /// <param name="moves"></param>
        /// <returns></returns>
        public ServerResponse SubmitScore(int version, DateTime date, string name, int level, int coins, int healthregenerated, int moves) {
            SubmitScoreRequest request = new SubmitScoreRequest{Score = new Score{Version=version, Date=date, Name=name, Level=level, Coins=coins, Moves=moves}};
            SignatureCreator creator = new SignatureCreator(CreateKey(request.Score).ToArray());
            // The signature covers the finished Score, so every field must be set before this
            // call.
            request.Signature = creator.CreateSignature(request.Score);
            return Request<ServerResponse>(ServicePaths.SubmitScore, request);
        }

    }
}
