// Stand-in for Unity's WWW and WWWForm: a form posted over HTTP; a coroutine that yields the WWW waits until the answer is in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW : IEnumerator
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        string mText = "";
        string mError;
        volatile bool mDone;

        /// <summary>Posts the form's fields (url-encoded) to url; the answer arrives on another thread.</summary>
        public WWW(string url, WWWForm form)
        {
            Post(url, form);
        }

        async void Post(string url, WWWForm form)
        {
            try
            {
                using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false))
                {
                    mText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                mError = e.Message;
            }
            mDone = true;
        }

        /// <summary>Null when the request succeeded; set once done.</summary>
        public string error { get { return mDone ? mError : null; } }

        /// <summary>The answer's body; empty until done.</summary>
        public string text { get { return mDone ? mText : ""; } }

        object IEnumerator.Current { get { return null; } }

        bool IEnumerator.MoveNext() { return !mDone; }

        void IEnumerator.Reset() { }
    }
}
