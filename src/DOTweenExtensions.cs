/*
 * Extension methods that tween values DOTween has no built-in shortcut for. Each one passes a
 * getter and a setter lambda over the target's property to DOTween.To and returns the new tweener,
 * so the caller adds ease, delay or callbacks. The lambdas capture the target, so the tween keeps
 * writing to it until it completes or is killed.
 */
using UnityEngine;
using DG.Tweening;

public static class DOTweenExtensions
{
	public static Tweener DOTimeScale(this Tweener tween, float endValue, float time)
	{
		// Changing a tween's timeScale changes how fast that tween plays, so this eases a tween's
		// speed toward endValue over time seconds.
		return DOTween.To(()=> tween.timeScale, x=> tween.timeScale = x, endValue, time);
	}

    public static Tweener DOSpriteScale(this tk2dBaseSprite sprite, Vector3 endValue, float time)
    {
        return DOTween.To(() => sprite.scale, x => sprite.scale = x, endValue, time);
    }
    public static Tweener DOScale(this tk2dTextMesh textmesh, Vector3 endValue, float time)
    {
        return DOTween.To(() => textmesh.scale, x => textmesh.scale = x, endValue, time);
    }

    public static Tweener DOSpriteColor(this tk2dBaseSprite sprite, Color endValue, float time)
    {
        return DOTween.To(() => sprite.color, x => sprite.color = x, endValue, time);
    }
    public static Tweener DOSpriteColor(this tk2dTextMesh textmesh, Color endValue, float time)
    {
        return DOTween.To(() => textmesh.color, x => textmesh.color = x, endValue, time);
    }
    public static Tweener DOSpriteColor(this tk2dClippedSprite sprite, Color endValue, float time)
    {
        return DOTween.To(() => sprite.color, x => sprite.color = x, endValue, time);
    }
    
    public static DG.Tweening.Tweener DOTimeScale(this Chronos.GlobalClock clock, float endValue, float time)
    {
        // Tweens the Chronos clock's localTimeScale from its current value to endValue over time
        // seconds.
        return DG.Tweening.DOTween.To(() => clock.localTimeScale, x => clock.localTimeScale = x, endValue, time);
    }


    public static Tweener DOClipRight(this tk2dClippedSprite sprite, float endValue, float time)
    {
        // clipTopRight is a Vector2 value, so only x is tweened, and the whole vector is rebuilt
        // on each update with y read fresh; tweening x to 0.5 leaves any current y unchanged.
        return DOTween.To(() => sprite.clipTopRight.x, x => sprite.clipTopRight = new Vector2(x, sprite.clipTopRight.y), endValue, time);
    }

    public static Tweener DOClipTop(this tk2dClippedSprite sprite, float endValue, float time)
    {
        // Same pattern as the right clip, but the tweened value is y and x is kept.
        return DOTween.To(() => sprite.clipTopRight.y, x => sprite.clipTopRight = new Vector2(sprite.clipTopRight.x, x), endValue, time);
    }
    public static Tweener DOClipBottom(this tk2dClippedSprite sprite, float endValue, float time)
    {
        // Only the bottom edge is tweened: y of clipBottomLeft changes while its x is rebuilt
        // unchanged.
        return DOTween.To(() => sprite.clipBottomLeft.y, x => sprite.clipBottomLeft = new Vector2(sprite.clipBottomLeft.x, x), endValue, time);
    }

    public static Tweener DOColor(this ColorUnifier sprite, Color endValue, float time)
    {
        return DOTween.To(() => sprite.color, x => sprite.color = x, endValue, time);
    }
}
