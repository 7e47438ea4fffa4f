// Stand-in for RenderHeads AVPro Video (1.x) MediaPlayer: it decodes nothing. Opening raises MetaDataReady and ReadyToPlay
// in the next Update; playing raises Started, buffers one frame (StartedBuffering, FinishedBuffering, FirstFrameReady the
// first time), then the time advances with game time and the playback rate over a nominal length (NominalLength, or
// ClipLength for the app's own StreamingAssets clips) until FinishedPlaying. A seek elsewhere raises FinishedSeeking and buffers again.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace RenderHeads.Media.AVProVideo
{
    public enum ErrorCode { None }

    public class MediaPlayerEvent
    {
        public enum EventType { MetaDataReady, ReadyToPlay, Started, FirstFrameReady, FinishedPlaying, FinishedSeeking, StartedBuffering, FinishedBuffering }
        readonly List<UnityAction<MediaPlayer, EventType, ErrorCode>> calls = new List<UnityAction<MediaPlayer, EventType, ErrorCode>>();
        public void AddListener(UnityAction<MediaPlayer, EventType, ErrorCode> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<MediaPlayer, EventType, ErrorCode> call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(MediaPlayer mp, EventType et, ErrorCode code)
        {
            foreach (var c in calls.ToArray())
            {
                try { c(mp, et, code); } catch (System.Exception e) { Debug.LogException(e); }
            }
        }
    }

    public interface IMediaControl
    {
        bool IsPlaying();
        float GetCurrentTimeMs();
        void Seek(float timeMs);
        void SetVolume(float volume);
        void SetPlaybackRate(float rate);
    }
    public interface IMediaInfo { float GetDurationMs(); }

    public class MediaPlayer : MonoBehaviour, IMediaControl, IMediaInfo
    {
        public enum FileLocation { AbsolutePathOrURL, RelativeToStreamingAssetsFolder }
        /// <summary>How long every video lasts, in seconds.</summary>
        public static float NominalLength = 600f;
        /// <summary>How long the app's own clips (opened from StreamingAssets, e.g. the boot animations) last, in seconds.</summary>
        public static float ClipLength = 5f;
        /// <summary>The full path or URL last opened by any player.</summary>
        public static string LastPath;

        public string m_VideoPath;
        readonly MediaPlayerEvent events = new MediaPlayerEvent();
        bool opened, metaSent, playing, startPending, seeking, firstFrame, finished;
        int buffering;
        float length = NominalLength, timeMs, volume = 1f, rate = 1f;

        public MediaPlayerEvent Events { get { return events; } }
        public IMediaControl Control { get { return this; } }
        public IMediaInfo Info { get { return this; } }
        public float Volume { get { return volume; } }

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
        {
            m_VideoPath = path;
            LastPath = location == FileLocation.RelativeToStreamingAssetsFolder ? Application.streamingAssetsPath + "/" + path : path;
            opened = true;
            length = location == FileLocation.RelativeToStreamingAssetsFolder ? ClipLength : NominalLength;
            metaSent = playing = startPending = seeking = firstFrame = finished = false;
            buffering = 0;
            timeMs = 0;
            if (autoPlay) Play();
            return true;
        }
        public void Play()
        {
            if (!opened || playing) return;
            if (finished) { finished = false; timeMs = 0; }
            playing = startPending = true;
            if (!firstFrame) buffering = 2;
        }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }

        public bool IsPlaying() { return playing; }
        public float GetCurrentTimeMs() { return timeMs; }
        public float GetDurationMs() { return metaSent ? length * 1000f : 0f; }
        public void Seek(float ms)
        {
            ms = Mathf.Clamp(ms, 0f, length * 1000f);
            if (!opened || ms == timeMs) return;
            timeMs = ms;
            finished = false;
            seeking = true;
            buffering = 2;
            startPending |= playing;
        }
        public void SetVolume(float v) { volume = v; }
        public void SetPlaybackRate(float r) { rate = r; }

        void Update()
        {
            if (!opened) return;
            if (!metaSent) { metaSent = true; Raise(MediaPlayerEvent.EventType.MetaDataReady); Raise(MediaPlayerEvent.EventType.ReadyToPlay); }
            if (seeking) { seeking = false; Raise(MediaPlayerEvent.EventType.FinishedSeeking); }
            if (startPending && playing) { startPending = false; Raise(MediaPlayerEvent.EventType.Started); }
            if (buffering == 2) Raise(MediaPlayerEvent.EventType.StartedBuffering);
            if (buffering > 0 && --buffering == 0)
            {
                Raise(MediaPlayerEvent.EventType.FinishedBuffering);
                if (!firstFrame) { firstFrame = true; Raise(MediaPlayerEvent.EventType.FirstFrameReady); }
                return;
            }
            if (!playing || buffering > 0) return;
            timeMs += Time.deltaTime * rate * 1000f;
            if (timeMs < length * 1000f) return;
            timeMs = length * 1000f;
            playing = false;
            finished = true;
            Raise(MediaPlayerEvent.EventType.FinishedPlaying);
        }
        void Raise(MediaPlayerEvent.EventType et) { events.Invoke(this, et, ErrorCode.None); }
    }
}
