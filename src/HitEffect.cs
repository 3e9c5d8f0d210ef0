/*
 * Flashes a hit vignette: PlayHitEffect sets the Volume's vignette opacity to HitOpacity and
 * Update fades it toward zero.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

public class HitEffect : MonoBehaviour
{

    private Volume _postProcessing;
    private Vignette _vignette;

    public float HitFadeTime = 0.3f;
    public float HitOpacity = 0.4f;

    // Start is called before the first frame update
    void Start()
    {
        _postProcessing = GetComponent<Volume>();
        _postProcessing.profile.TryGet(out _vignette);
        _vignette.opacity.value = 0;
        
    }

    // Update is called once per frame
    void Update()
    {

        if (_vignette.opacity.value > 0) {
            // Each frame removes HitFadeTime's share of what remains, so 0.4 becomes 0.28, then
            // 0.196; the speed follows frame rate.
            _vignette.opacity.value = Mathf.Lerp(_vignette.opacity.value,0,HitFadeTime);
        }
    }

    public void PlayHitEffect() {
        _vignette.opacity.value = HitOpacity;
    }
}
