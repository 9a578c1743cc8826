// Stand-in for Unity's MonoBehaviour and its coroutines (Coroutine, WaitForSeconds, WaitForEndOfFrame)
// and for WWW, which fetches file:// and http(s):// URLs for real.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        // Runs the routine up to its first yield now; fails (null) on an inactive object, as in Unity.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == (object)this).ToList()) c.Stop();
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Coroutine waitingFor;
        object wait;
        int readyFrame;
        float until;

        internal void Stop() { done = true; Engine.coroutines.Remove(this); }

        // null and anything unknown wait one frame; WaitForSeconds counts scaled time; WWW waits for
        // its request; a Coroutine waits until that routine ends.
        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Engine.Report(e); more = false; }
            if (done) return;
            if (!more) { Finish(); return; }
            wait = routine.Current;
            readyFrame = Time.frameCount + 1;
            if (wait is WaitForSeconds w) until = Time.time + w.seconds;
            else if (wait is WaitForEndOfFrame && Engine.beforeEnd) readyFrame = Time.frameCount;
            if (wait is Coroutine c && !c.done) waitingFor = c;
        }

        void Finish()
        {
            Stop();
            foreach (Coroutine p in Engine.coroutines.Where(p => p.waitingFor == this).ToList())
            {
                p.waitingFor = null;
                p.Step();
            }
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done || waitingFor != null || Time.frameCount < readyFrame || (wait is WaitForEndOfFrame) != endOfFrame) return false;
            if (wait is WaitForSeconds) return Time.time >= until;
            return !(wait is WWW www) || www.isDone;
        }
    }

    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        internal static int inFlight;
        readonly Task<byte[]> task;

        public WWW(string url)
        {
            task = Fetch(url);
            if (!task.IsCompleted)
            {
                Interlocked.Increment(ref inFlight);
                task.ContinueWith(_ => Interlocked.Decrement(ref inFlight));
            }
        }

        static async Task<byte[]> Fetch(string url)
        {
            var uri = new Uri(url);
            if (uri.IsFile) return File.ReadAllBytes(uri.LocalPath);
            using HttpResponseMessage r = await http.GetAsync(uri);
            r.EnsureSuccessStatusCode();
            return await r.Content.ReadAsByteArrayAsync();
        }

        internal bool isDone => task.IsCompleted;
        // Null when the download succeeded, else why it failed.
        public string error => task.IsFaulted ? task.Exception.GetBaseException().Message : null;
        // Data that is not a PNG or JPEG image gives Unity's 8x8 placeholder.
        public Texture2D texture
        {
            get
            {
                var t = new Texture2D(8, 8);
                t.LoadImage(task.IsCompletedSuccessfully ? task.Result : null);
                return t;
            }
        }
    }
}
