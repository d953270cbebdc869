// Stand-in for UnityEngine.WWW: fetches a URL over HTTP (or a file:// address from disk) in the
// background; a coroutine that yields it resumes once it is done. LoadImageIntoTexture sizes a
// texture to a downloaded PNG.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient client = new HttpClient();

        private readonly Task<byte[]> request;

        private readonly int startFrame = Time.frameCount;

        public WWW(string url)
        {
            var uri = new Uri(url);
            request = uri.IsFile ? Task.Run(() => File.ReadAllBytes(uri.LocalPath)) : client.GetByteArrayAsync(uri);
        }

        /// <summary>As in the engine, a request is never done in the frame that made it.</summary>
        public bool isDone
        {
            get { return request.IsCompleted && Time.frameCount > startFrame; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public byte[] bytes
        {
            get { return isDone && !request.IsFaulted ? request.Result : new byte[0]; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        /// <summary>The failure's message once a failed request is done; null otherwise.</summary>
        public string error
        {
            get { return isDone && request.IsFaulted ? request.Exception.GetBaseException().Message : null; }
        }

        /// <summary>
        /// Gives the texture the size of the downloaded PNG image; its pixels stay blank, as
        /// nothing is rendered.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
            var data = bytes;
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return;
            texture.Resize(ReadInt(data, 16), ReadInt(data, 20));
        }

        private static int ReadInt(byte[] data, int at)
        {
            return (data[at] << 24) | (data[at + 1] << 16) | (data[at + 2] << 8) | data[at + 3];
        }
    }
}
