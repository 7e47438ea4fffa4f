// Stand-in for UniGif with the app's additions (UniGifImage.SetGifFromBytes/SetGifFromCache/StopIEnumerator/nowStateStop):
// a GIF becomes one frame, a texture that keeps the GIF's bytes and size (textures here have no pixels), shown on the
// RawImage of the object; playing steps through the frames over game time. The frames decoded are kept under their name
// (the app's GIF cache reads them back).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UniGif
{
    public class GifTexture
    {
        public Texture2D texture2d;
        public float delaySec;
        public GifTexture(Texture2D texture2d, float delaySec) { this.texture2d = texture2d; this.delaySec = delaySec; }
    }

    public class UniGifImage : MonoBehaviour
    {
        public enum State { None, Playing, Stopped }
        public State nowState;
        public List<GifTexture> frames = new List<GifTexture>();
        RawImage image;
        /// <summary>The frames decoded so far, by name.</summary>
        public static readonly Dictionary<string, List<GifTexture>> decoded = new Dictionary<string, List<GifTexture>>();

        public void SetGifFromBytes(string name, byte[] bytes, bool autoPlay)
        {
            var tex = new Texture2D(1, 1) { name = name };
            if (!tex.LoadImage(bytes)) return;
            SetGifFromCache(GetComponent<RawImage>(), name, decoded[name] = new List<GifTexture> { new GifTexture(tex, 0.1f) }, autoPlay);
        }
        public void SetGifFromCache(RawImage rawImage, string gifUrl, List<GifTexture> gifTextures, bool autoPlay)
        {
            StopIEnumerator();
            image = rawImage;
            frames = gifTextures;
            if (image != null && frames.Count > 0) image.texture = frames[0].texture2d;
            nowState = State.Stopped;
            if (autoPlay && frames.Count > 0) StartCoroutine(Play());
        }
        IEnumerator Play()
        {
            nowState = State.Playing;
            for (int i = 0; ; i = (i + 1) % frames.Count)
            {
                if (image != null) image.texture = frames[i].texture2d;
                yield return new WaitForSeconds(frames[i].delaySec);
            }
        }
        public void StopIEnumerator() { StopAllCoroutines(); }
        public void nowStateStop() { nowState = State.Stopped; }
    }
}
