// Stand-in for MintAnimation's scale animation: when enabled it scales its object from zero up to the scale it had
// (or, reversed, from that scale down to zero) over Duration seconds of game time.
using UnityEngine;

namespace MintAnimation
{
    public class MintAnimationOptions
    {
        public bool IsReversal;
        public float Duration = 0.3f;
    }

    public class MintAnimation_Scale : MonoBehaviour
    {
        readonly MintAnimationOptions options = new MintAnimationOptions();
        Vector3 full = Vector3.one;
        float elapsed = -1f;
        public MintAnimationOptions GetOptions() { return options; }
        void Awake() { full = transform.localScale; }
        void OnEnable() { elapsed = 0f; }
        void Update()
        {
            if (elapsed < 0f) return;
            elapsed += Time.deltaTime;
            float t = Mathf.Clamp01(elapsed / options.Duration);
            transform.localScale = Vector3.Lerp(Vector3.zero, full, options.IsReversal ? 1f - t : t);
            if (t >= 1f) elapsed = -1f;
        }
    }
}
