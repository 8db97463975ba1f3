/*
 * Adds an NGUI opening tween to a view's GameObject, chosen by ShowTweenType. SCALE grows the
 * object from 0.01 to its current localScale over 0.5 s, and ALPHA fades it from 0 to 1 over 0.8
 * s, both easing out. Any other type adds nothing, and a tween already found on the object is left
 * unchanged.
 */
using UnityEngine;
using com.game.vo;

namespace com.game.core {   public class TweenOpenView{

    public TweenOpenView()
    {

    }
	public static void AddTween (GameObject gameObject, ShowTweenType type)
	{
		switch(type){
		case ShowTweenType.SCALE:
			ScaleTween(gameObject);
			break;
		case ShowTweenType.ALPHA:
			AlphaTween(gameObject);
			break; 
		}
	}

	private static void ScaleTween(GameObject gameObject)
	{
		TweenScale mTween = NGUITools.FindInChild<TweenScale>(gameObject,null);
		if(mTween == null)
		{
		    mTween = gameObject.AddComponent<TweenScale>();
		    mTween.duration = 0.5f;
		    mTween.from = new Vector3(0.01f,0.01f,0.01f);
		    // The end scale is captured from the current localScale, so the object must already be
		    // at its final size when this runs.
		    mTween.to = gameObject.transform.localScale;
		    mTween.method = UITweener.Method.EaseOut;
		}

	}

	private static void AlphaTween(GameObject gameObject)
	{
		TweenAlpha mTween = NGUITools.FindInChild<TweenAlpha>(gameObject,null);
		if(mTween == null){
			mTween = gameObject.AddComponent<TweenAlpha>();
			mTween.duration = 0.8f;
            mTween.from = 0f;
            mTween.to = 1f;
			mTween.method = UITweener.Method.EaseOut;
		}

	}
}}
