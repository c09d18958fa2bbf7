/*
 * Sends profile and score requests to an online score service and collects each text reply without
 * blocking the game loop. A public method calls BeginRequest, builds a query URL and starts
 * BeginGetResponse; RespCallback then starts a chained read, and ReadCallBack appends each chunk
 * until the stream ends and records the outcome. Update adds the game's target frame time on each
 * call and aborts the request once the timeout is reached. Only the request held in _webRequest
 * may set results, and callers poll Busy, then read LastResult and LastResponse. _requestLock
 * keeps the game thread and the callbacks from writing the result fields at once.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using System.Net;
using System.IO;

namespace Sumo
{
    /// <summary>
    /// Carries one request's data across the async callbacks: the read buffer, the text gathered so
    /// far, and the request, response and stream to close at the end.
    /// </summary>
    public class RequestState
    {
        /// <summary>
        /// WebManager passes its own BufferSize as the read count into BufferRead, so the two
        /// constants must stay equal or BeginRead is asked for more than the buffer holds.
        /// </summary>
        private const int BufferSize = 1024;
        public StringBuilder requestData;
        public byte[] BufferRead;
        public HttpWebRequest request;
        public HttpWebResponse response;
        public Stream streamResponse;
        public RequestState()
        {
            BufferRead = new byte[BufferSize];
            requestData = new StringBuilder("");
            request = null;
            streamResponse = null;
        }

    }

    public class WebManager
    {
        private const int BufferSize = 1024;
        private HttpWebRequest _webRequest;
        private SumoGame _game;
        private bool _busy = false;
        /// <summary>
        /// Milliseconds; the constructor replaces it with EnvironmentSettings.OnlineTimeout.
        /// </summary>
        private int _timeout = 7500;
        private int _timer;
        private bool _lastResult = false;
        private string _lastOnlineResponse = String.Empty;
        private readonly object _requestLock = new object();

        public WebManager(SumoGame game)
        {
            _game = game;
            _timeout = _game.EnvironmentSettings.OnlineTimeout;
        }

        public bool Busy 
        { 
            get { return _busy; }
        }

        public bool LastResult
        {
            get { return _lastResult; }
        }

        public String LastResponse
        {
            get { return _lastOnlineResponse; }
        }

        public void Update()
        {
            lock (_requestLock)
            {
                if (Busy)
                {
                    // Adds the Milliseconds component of the target frame time, equal to the whole
                    // frame time under one second; at 16 ms per call a 7500 ms timeout trips on
                    // the 469th call (16 x 469 = 7504).
                    _timer += _game.TargetElapsedTime.Milliseconds;

                    if (_timer >= _timeout)
                    {
                        _webRequest.Abort();
                        // With _webRequest cleared, the aborted request's callbacks no longer
                        // match it and leave this timeout result in place.
                        _webRequest = null;
                        _timer = 0;
                        _lastOnlineResponse = "the request timed out";
                        _lastResult = false;
                        EndRequest();
                    }
                }
            }
        }

        public bool CreateOnlineProfile(PlayerProfile profile)
        {
            // BeginRequest runs first so the menu shows busy and the old results are cleared
            // before any callback can report.
            BeginRequest();

            StringBuilder _requestString = new StringBuilder();
            _requestString.Append("http://www.game-scores.example/addprofile.php");

            //Build parameters
            _requestString.Append("?guid=");
            // The Guid goes in as its string form without encoding, while the entered name and
            // password are URL-encoded so characters such as & or spaces cannot split the query.
            _requestString.Append(profile.Guid);
            _requestString.Append("&name=");
            _requestString.Append(WebUtility.UrlEncode(profile.Name));
            _requestString.Append("&pwd=");
            _requestString.Append(WebUtility.UrlEncode(profile.Password));

            _webRequest = (HttpWebRequest)WebRequest.Create(_requestString.ToString());

            //Start the asynchronous request.
            RequestState rState = new RequestState();
            rState.request = _webRequest;
            _webRequest.BeginGetResponse(new AsyncCallback(RespCallback), rState);

            // True only means the request was started; the outcome arrives through LastResult and
            // LastResponse once Busy is false.
            return true;
        }

        public bool RetrieveOnlineProfile(string name, string password)
        {
            BeginRequest();

            StringBuilder _requestString = new StringBuilder();
            _requestString.Append("http://www.game-scores.example/retrieve_profile.php");
            _requestString.Append("?name=");
            _requestString.Append(WebUtility.UrlEncode(name));
            _requestString.Append("&pwd=");
            _requestString.Append(WebUtility.UrlEncode(password));

            _webRequest = (HttpWebRequest)WebRequest.Create(_requestString.ToString());

            //Start the asynchronous request.
            RequestState rState = new RequestState();
            rState.request = _webRequest;
            _webRequest.BeginGetResponse(new AsyncCallback(RespCallback), rState);

            return true;
        }

        public bool AddOnlineScores(ScoreItem scoreItem)
        {
            return AddOnlineScore(scoreItem.Score, scoreItem.Kills, scoreItem.Deaths, scoreItem.Name, scoreItem.Key);
        }

        public bool AddOnlineScores(ScoreItemTimeAttack scoreItem)
        {
            // Time-attack scores reuse the same query, with Level sent in the kills field and Time
            // in the deaths field.
            return AddOnlineScore(scoreItem.Score, scoreItem.Level, scoreItem.Time, scoreItem.Name, scoreItem.Key);
        }

        private bool AddOnlineScore(int score, int kills, int deaths, string name, string key)
        {
            BeginRequest();

            StringBuilder _requestString = new StringBuilder();

            _requestString.Append("http://www.game-scores.example/addscore.php");
            _requestString.Append("?game=Sumo");
            _requestString.Append("&score=");
            _requestString.Append(score);
            _requestString.Append("&kills=");
            _requestString.Append(kills);
            _requestString.Append("&name=");
            _requestString.Append(WebUtility.UrlEncode(name));
            _requestString.Append("&deaths=");
            _requestString.Append(deaths);
            _requestString.Append("&key=");
            _requestString.Append(WebUtility.UrlEncode(key));
            _requestString.Append("&mission_pak=");
            // The mission name comes from the current game options, not from the score item.
            _requestString.Append(WebUtility.UrlEncode(_game.EnvironmentSettings.GameOptions.MissionName));
            _requestString.Append("&platform=windows");

            _webRequest = (HttpWebRequest)WebRequest.Create(_requestString.ToString());

            //Start the asynchronous request.
            RequestState rState = new RequestState();
            rState.request = _webRequest;
            _webRequest.BeginGetResponse(new AsyncCallback(RespCallback), rState);

            return true;
        }

        public bool GetOnlineScores(string missionName, int page)
        {
            BeginRequest();

            StringBuilder _requestString = new StringBuilder();
            _requestString.Append("http://www.game-scores.example/hiscores.php");
            _requestString.Append("?game=Sumo");
            _requestString.Append("&score_table=0");
            _requestString.Append("&mission_pak=");
            _requestString.Append(WebUtility.UrlEncode(missionName));
            // Each page holds 5 entries, and page is appended exactly as given.
            _requestString.Append("&page_entries=5");
            _requestString.Append("&page=");
            _requestString.Append(page);

            _webRequest = (HttpWebRequest)WebRequest.Create(_requestString.ToString());

            //Start the asynchronous request.
            RequestState rState = new RequestState();
            rState.request = _webRequest;
            _webRequest.BeginGetResponse(new AsyncCallback(RespCallback), rState);

            return true;
        }

        private void RespCallback(IAsyncResult asynchronousResult)
        {
            RequestState myRequestState = (RequestState)asynchronousResult.AsyncState;
            // End the Asynchronous request.
            HttpWebRequest myHttpWebRequest = myRequestState.request;

            try
            {
                // EndGetResponse throws for failed connections, HTTP error statuses and aborted
                // requests, all handled by the catch below.
                myRequestState.response = (HttpWebResponse) myHttpWebRequest.EndGetResponse(asynchronousResult);

                // Read the response into a Stream object.
                Stream responseStream = myRequestState.response.GetResponseStream();
                // The stream is kept in the state so ReadCallBack can continue reading and close
                // it; the read is only started, so this callback returns at once.
                myRequestState.streamResponse = responseStream;

                // Begin the Reading of the contents of the HTML page and assign to the buffer
                 responseStream.BeginRead(myRequestState.BufferRead, 0, BufferSize,
                    new AsyncCallback(ReadCallBack), myRequestState);
            }
            catch (System.Exception ex)
            {
                // An error status comes with a response of its own, which holds the connection.
                (ex as WebException)?.Response?.Close();

                // Only the current request sets the result: one that timed out, or that a newer
                // request replaced, is left alone.
                lock (_requestLock)
                {
                    if (myHttpWebRequest == _webRequest)
                    {
                        _lastResult = false;
                        _lastOnlineResponse = ex.Message;
                        EndRequest();
                    }
                }
            }

        }

        private void ReadCallBack(IAsyncResult asyncResult)
        {
            RequestState myRequestState = null;
            Stream responseStream = null;

            try
            {
                myRequestState = (RequestState)asyncResult.AsyncState;

                // Get the stream associated with the response.
                responseStream = myRequestState.streamResponse;

                // Read the http response stream.
                int bytesRead = responseStream.EndRead(asyncResult);

                // A positive count means more data may follow, so the chunk is appended and
                // another read chained; zero marks the end of the body.
                if (bytesRead > 0)
                {
                    // ASCII decoding turns any byte above 127 into '?'; since each byte is one
                    // character, splitting at chunk edges loses nothing.
                    myRequestState.requestData.Append(Encoding.ASCII.GetString(myRequestState.BufferRead, 0, bytesRead));
                    responseStream.BeginRead(myRequestState.BufferRead, 0, BufferSize,
                       new AsyncCallback(ReadCallBack), myRequestState);
                }
                else
                {
                    string result = myRequestState.requestData.ToString();

                    lock (_requestLock)
                    {
                        // A request that timed out or was replaced has its result dropped here,
                        // but its stream and response are still closed below.
                        if (myRequestState.request == _webRequest)
                        {
                            // An empty body counts as success with an empty response, and "OK:42"
                            // succeeds with LastResponse "42"; any other body keeps LastResult
                            // false from BeginRequest and becomes the message.
                            if (result == string.Empty)
                            {
                                _lastResult = true;
                                _lastOnlineResponse = result;
                            }
                            else if (result.StartsWith("OK:"))
                            {
                                _lastResult = true;
                                _lastOnlineResponse = result.Substring(3);
                            }
                            else
                            {
                                _lastOnlineResponse = result;
                            }

                            EndRequest();
                        }
                    }

                    responseStream.Close();
                    myRequestState.response.Close();
                }
            }
            catch (System.Exception ex)
            {
                lock (_requestLock)
                {
                    // A read failure on the current request reports the exception message, with
                    // LastResult still false from BeginRequest.
                    if (myRequestState.request == _webRequest)
                    {
                        _lastOnlineResponse = ex.Message;
                        EndRequest();
                    }
                }
                responseStream.Close();
                myRequestState.response.Close();
            }
        }

        public bool DeleteOnlineProfile(PlayerProfile profile)
        {
            return true;
        }

        private void BeginRequest()
        {
            // Resets the timer and results for the new request, so earlier results are gone once
            // this runs.
            _game.MenuManager.Busy("Accessing internet.");
            _lastOnlineResponse = string.Empty;
            _lastResult = false;
            _timer = 0;
            _busy = true;
        }

        private void EndRequest()
        {
            // Clears the busy flag that callers poll and returns the menu to ready; callbacks call
            // this while holding _requestLock.
            _game.MenuManager.Ready();
            _busy = false;
        }
    }
}
