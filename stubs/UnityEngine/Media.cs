// Stand-in for Unity's media: WWW is a real HTTP GET (PLATFORM_URL, when set, replaces the scheme and
// host of every URL); there is no sound device or renderer, so AudioSource and Animator record what
// they were told to play, and textures and clips are blank, named after their URL's path.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly string path;

        public byte[] bytes = Array.Empty<byte>();
        public string error;

        public WWW(string url)
        {
            string platform = Environment.GetEnvironmentVariable("PLATFORM_URL");
            if (platform != null)
                url = platform + url.Substring(url.IndexOf('/', url.IndexOf("://") + 3));
            path = new Uri(url).AbsolutePath;
            try
            {
                HttpResponseMessage response = client.GetAsync(url).Result;
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (AggregateException e)
            {
                error = e.InnerException.Message;
            }
        }

        public string text => Encoding.UTF8.GetString(bytes);

        public Texture2D texture => new Texture2D { name = path };

        public AudioClip GetAudioClip(bool threeD = true, bool stream = false) => new AudioClip(path);
    }

    public class Texture2D
    {
        public string name;
    }

    public enum AudioDataLoadState { Loaded }

    public class AudioClip
    {
        public readonly string name;

        public AudioClip(string name) => this.name = name;

        public AudioDataLoadState loadState => AudioDataLoadState.Loaded;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public readonly List<string> played = new List<string>();

        public bool isPlaying => false;

        public void Play() => played.Add(clip.name);

        public void Play(ulong delay) => Play();

        public void Pause() { }
    }

    public class Animator : Component
    {
        public readonly List<string> given = new List<string>();

        public void Play(string stateName) => given.Add(stateName);

        public void SetTrigger(string name) => given.Add(name);
    }
}
