/*
 * Pulses the _Amount shader float on this object's skinned mesh material along an animation curve,
 * running the curve's input from 0 to 1 over duration seconds and then back, endlessly.
 */
using UnityEngine;

public class HeightLight : MonoBehaviour
{
    public AnimationCurve anim = new AnimationCurve();

    public float duration = 5;

    private Material _material;
    private SkinnedMeshRenderer _render;

    float currTime = 0;
    float mFactor = 1f;

    private void Start()
    {
         
        _render = GetComponent<SkinnedMeshRenderer>();
        if (_render != null)
        {
             _material = _render.material;
        }
      
        currTime = 0;
    }

    void Update()
    {
        currTime += mFactor * Time.deltaTime;

        if (currTime > duration && mFactor > 0)
        {
            mFactor = -1;
            // Snaps down to a whole multiple of duration before counting back, e.g. 5.02 becomes
            // 5.
            currTime -= currTime % duration;
        }
        else if (currTime < 0 && mFactor < 0)
        {
            mFactor = 1;
            currTime *= -1;
        }
        if (_material != null)
        {
            _material.SetFloat("_Amount", anim.Evaluate(currTime / duration));
        }
    }

}
