/*
 * Joins the three enum fields and the data into one text message, sends it over a new WebSocket as
 * soon as it opens, and blocks the calling thread until an answer, an error or a close arrives, or
 * until sixty seconds pass.
 */
using System;
using System.Threading;
using WebSocket4Net;

namespace BelvaVik.Client
{
    /// <summary>
    /// Sends one request to the server at ws://ConnectionIp:ConnectionPort/ and keeps its answer
    /// in returndata_String; a connection that fails or stays silent leaves an "Error: ..." text.
    /// </summary>
    public class ClientClass
    {
        public string ConnectionIp = "";
        public string ConnectionPort = "";
        public Islemler.IslemTuru IslemTuru;
        public Islemler.IslemDataTuru IslemDataTuru;
        public Islemler.LogoDataObjectType LogoFisturu;
        public string returndata_String = "";
        private const int TimeoutSeconds = 60;

        public void PostData(string data)
        {
            // Enum fields are written by their names; the four parts stand in this order with
            // "<>#<>" between them.
            string message = IslemTuru + "<>#<>" + IslemDataTuru + "<>#<>" + LogoFisturu + "<>#<>" + data;
            string answer = null;
            ManualResetEvent done = new ManualResetEvent(false);

            WebSocket socket = new WebSocket("ws://" + ConnectionIp + ":" + ConnectionPort + "/");
            socket.Opened += (s, e) => socket.Send(message);
            socket.MessageReceived += (s, e) => { answer = e.Message; done.Set(); };
            // An error never overwrites an answer that already arrived, because ?? keeps the first
            // value.
            socket.Error += (s, e) => { answer = answer ?? "Error: " + e.Exception.Message; done.Set(); };
            // A close without a message also ends the wait early, so the fallback text below is
            // used.
            socket.Closed += (s, e) => done.Set();
            socket.Open();

            // The wait's result is not checked; on a timeout the answer is simply still null.
            done.WaitOne(TimeSpan.FromSeconds(TimeoutSeconds));
            returndata_String = answer ?? "Error: Sunucudan cevap gelmedi";
            try { socket.Close(); } catch { }
        }
    }
}
