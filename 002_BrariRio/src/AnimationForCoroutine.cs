/*
 * Static coroutines and helpers for Unity UI effects: a card flip, scale pulses, alpha fades over
 * RectMesh and TextMeshWrapper trees, value and number counters, and line wrapping for text.
 * Callers run the IEnumerator methods with StartCoroutine. Most move one step per frame after each
 * yield and end by snapping to the final state. Several take Action callbacks that run at a
 * midpoint or after the last step. The fades touch every matching descendant, inactive ones
 * included, and the wrappers rewrite NativeTextSprite.text in place by turning spaces or '&' into
 * newlines.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AnimationForCoroutine:MonoBehaviour
{
    /// <summary>
    /// 卡牌替换(一次性动画)
    /// </summary>
    /// <param name="obj">卡牌父节点</param>
    /// <param name="eventWhenChange">转动一半执行</param>
    /// <param name="eventWhenRotateEnd">转动结束执行</param>
    public static IEnumerator CardRotateAnination(GameObject obj, Action eventWhenChange, Action eventWhenRotateEnd = null)
    {
        Vector3 p= obj.transform.position;
        // Rotates 10 degrees about y per frame, so nine frames reach 90 degrees, where the card is
        // edge-on and eventWhenChange can swap its face unseen; nine more frames turn it back.
        int angle = 0;
        while (angle < 90)
        {
            angle += 10;
            obj.transform.Rotate(new Vector3(0f, 10f, 0f));
            yield return 0;
        }

        eventWhenChange();
        while (angle > 0)
        {
            angle -= 10;
            obj.transform.Rotate(new Vector3(0f, -10f, 0f));
            yield return 0;
        }
        // Snaps to identity rotation, which also clears any x or z rotation the object had before
        // the flip.
        obj.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));

        if (eventWhenRotateEnd != null)
            eventWhenRotateEnd();
      
    }
   
   public static IEnumerator JumpScale(GameObject obj, float from, float to, float time, Action eventEnd = null)
    {
        // Each half of the pulse takes time/2, so the object is back at 'from' after about 'time'
        // seconds, and eventEnd runs after that.
        obj.transform.localScale = new Vector3(from, from, 1);
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(to, to, 1), "time", time / 2f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
        yield return new WaitForSeconds(time / 2);
        iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(from, from, 1), "time", time / 2f, "easetype", iTween.EaseType.linear, "ignoretimescale", true));
        yield return new WaitForSeconds(time / 2);
        if(eventEnd!=null)
            eventEnd();
    }
    /// <summary>
    /// RectMesh淡入
    /// </summary>
    /// <param name="obj">相关联的所有RectMesh父节点</param>
    /// <param name="time">时间</param>
    /// <param name="fromAlpha">开始透明度</param>
    /// <param name="toAlpha">结束透明度</param>
    public static IEnumerator RectMeshFadeIn(Transform obj, float time = 0.1f, float fromAlpha = 0, float toAlpha = 1)
    {
        float alpha = fromAlpha;
        // Passing true includes inactive children, so objects under disabled nodes also start
        // transparent.
        var texts = obj.GetComponentsInChildren<TextMeshWrapper>(true);
       
        for (var i = 0; i < texts.Length; i++)
            texts[i].Color = new Color(texts[i].Color.r, texts[i].Color.g, texts[i].Color.b, 0);
        
        RectMesh[] children = obj.GetComponentsInChildren<RectMesh>(true);
        for (var i = 0; i < children.Length; i++)
            children[i].Color = new Color(children[i].Color.r, children[i].Color.g, children[i].Color.b, 0);

        // The parent is activated only after every alpha is zero, so nothing shows at full opacity
        // for a frame.
        obj.gameObject.SetActive(true);
        if (time != 0)
        {
            while (alpha != toAlpha)
            {
                for (var i = 0; i < children.Length; i++)
                    children[i].Color = new Color(children[i].Color.r, children[i].Color.g, children[i].Color.b, alpha);

                for (var i = 0; i < texts.Length; i++)
                    texts[i].Color = new Color(texts[i].Color.r, texts[i].Color.g, texts[i].Color.b, alpha);
                    
                // The per-frame step is the alpha range times the share of 'time' this frame
                // covers: with time 0.1, range 1 and deltaTime 0.02, alpha climbs 0.2 a frame and
                // reaches 1 on the fifth step. The clamp lands alpha exactly on toAlpha so the !=
                // test can end the loop.
                alpha=alpha+ (toAlpha - fromAlpha) * Time.deltaTime / time;
                if (alpha > toAlpha)
                    alpha = toAlpha;
                yield return 0;
            }
        }

        // Whatever toAlpha was, the fade ends at full opacity; a time of 0 skips the loop and
        // comes straight here.
        for (var i = 0; i < children.Length; i++)
            children[i].Color = new Color(children[i].Color.r, children[i].Color.g, children[i].Color.b, 1);

        for (var i = 0; i < texts.Length; i++)
            texts[i].Color = new Color(texts[i].Color.r, texts[i].Color.g, texts[i].Color.b, 1);
    }

    /// <summary>
    /// RectMesh淡出
    /// </summary>
    /// <param name="obj">相关联的所有RectMesh父节点</param>
    /// <param name="time">时间</param>
    /// <param name="fromAlpha">开始透明度</param>
    /// <param name="toAlpha">结束透明度</param>
    public static IEnumerator RectMeshFadeOut(Transform obj, float time = 0.1f, float fromAlpha = 1, float toAlpha = 0)
    {
        float alpha = fromAlpha;
        
       var texts= obj.GetComponentsInChildren<TextMeshWrapper>(true);
        for (var i = 0; i < texts.Length; i++)
            texts[i].Color = new Color(texts[i].Color.r, texts[i].Color.g, texts[i].Color.b, fromAlpha);

        RectMesh[] children = obj.GetComponentsInChildren<RectMesh>(true);
        for (var i = 0; i < children.Length; i++)
            children[i].Color = new Color(children[i].Color.r, children[i].Color.g, children[i].Color.b, fromAlpha);

        while (alpha != toAlpha)
        {
            for (var i = 0; i < children.Length; i++)
                children[i].Color = new Color(children[i].Color.r, children[i].Color.g, children[i].Color.b, alpha);

            for (var i = 0; i < texts.Length; i++)
                texts[i].Color = new Color(texts[i].Color.r, texts[i].Color.g, texts[i].Color.b, alpha);
            // This mirrors the fade-in step, clamped from below so alpha settles exactly on
            // toAlpha and the != test ends the loop.
            alpha= alpha-(fromAlpha - toAlpha)*Time.deltaTime / time ;

            if (alpha < toAlpha)
                alpha = toAlpha;
            yield return 0;
        }

        // Only a fade to zero hides the parent, and colors are then reset to alpha 1 while hidden,
        // so the next time the object is shown it is not left transparent.
        if (toAlpha == 0)
        {
            obj.gameObject.SetActive(false);
            for (var i = 0; i < texts.Length; i++)
                texts[i].Color = new Color(texts[i].Color.r, texts[i].Color.g, texts[i].Color.b, 1);

            for (var i = 0; i < children.Length; i++)
                children[i].Color = new Color(children[i].Color.r, children[i].Color.g, children[i].Color.b, 1);
        }
    }

    /// <summary>
    /// 按固定步长逐帧缩放
    /// </summary>
    public static IEnumerator AnimationOnScaleTo(Transform obj, float fromScale, float toScale, float speed = 0.05f)
    {
        // flag is the direction, -1 when shrinking and 1 when growing; the loop runs while
        // currentScale is still short of toScale in that direction.
        int flag = fromScale > toScale ? -1 : 1;
        float currentScale= fromScale;
        obj.gameObject.SetActive(true);
        obj.localScale = new Vector3(fromScale, fromScale, 1);
        while (flag * (toScale - currentScale) >0)
        {
            // Steps a fixed amount per frame, whatever the frame time, so from 0 to 1 at speed
            // 0.05 takes about 20 frames.
            currentScale += flag * speed;
            obj.localScale = new Vector3(currentScale, currentScale, 1);
            yield return 0;
        }

        // A target of zero or below hides the object, and the assignment after it snaps away any
        // overshoot of the last step.
        if (toScale <= 0)
            obj.gameObject.SetActive(false);
      
        obj.localScale = new Vector3(toScale, toScale, 1);
    }
	public static IEnumerator AnimationOnItweenScale(GameObject obj, float fromScale, float toScale, float time = 1.0f, Action eventOnEnd=null)
	{
        obj.SetActive(true);
        obj.transform.localScale = new Vector3(fromScale, fromScale, 1);
		obj.transform.localScale = new Vector3(.7f, .7f, 1);
        
		// The elastic scale to toScale and a z-rotation shake of 10 run together over the same
		// time; after the wait, a target of 0 hides the object and eventOnEnd runs.
		iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(toScale, toScale, 1), "time", time,"easetype",iTween.EaseType.easeOutElastic,"ignoretimescale",true));
		iTween.ShakeRotation(obj,iTween.Hash("z",10,"time",time));
		yield return new WaitForSeconds(time);
		if (toScale == 0)
			obj.gameObject.SetActive(false);
        if(eventOnEnd!=null)
            eventOnEnd();
	}

    /// <summary>
    /// 设置染色
    /// </summary>
   public static void SetObjectColor(Transform obj, Color c)
    {
        // Overwrites the whole color, alpha included, on every RectMesh and TextMeshWrapper under
        // obj, inactive ones too.
        var list = obj.GetComponentsInChildren<RectMesh>(true);
        for(int i=0;i< list.Length; i++)
        {
            list[i].Color = c;
        }
       var list1= obj.GetComponentsInChildren<TextMeshWrapper>(true);
       for (int i = 0; i < list1.Length; i++)
       {
           list1[i].Color = c;
       }
    }
 


    public static IEnumerator AninationOnTextChange(GameObject obj, float x)
   {
       // Shows obj, slides it linearly to world x over 0.5 seconds, then hides it when the
       // matching wait ends.
       obj.SetActive(true);
       iTween.MoveTo(obj, iTween.Hash("x", x, "time", 0.5f, "easetype", iTween.EaseType.linear));
       yield return new WaitForSeconds(0.5f);
       obj.SetActive(false);

   }

    /// <summary>
    /// 星星出现
    /// </summary>
    public static IEnumerator StarFlashIn(GameObject star, int scale = 6, float time = 0.3f)
    {
        // Saves the resting position, then starts the star 100 units toward negative z and 'scale'
        // times larger, so the move and scale tweens bring it back to its resting place and size
        // over 'time'.
        Vector3 p = star.transform.position;
        star.transform.position += new Vector3(0, 0, -100);
        star.SetActive(true);
        star.transform.localScale = new Vector3(scale, scale, 1);
        iTween.MoveTo(star, iTween.Hash("position", p, "time", time, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(star, iTween.Hash("scale", new Vector3(1, 1, 1), "time", time, "easetype", iTween.EaseType.easeInOutBack, "ignoretimescale", true));
        // The shake is delayed by 'time' so it starts as the star lands; the 0.11 second wait
        // below outlasts its 0.1 second duration before scale is forced back to 1.
        iTween.ShakeScale(star, iTween.Hash("amount", new Vector3(0.5f, 0.5f, 0),"delay",time, "time", 0.1f, "ignoretimescale", true));
        yield return new WaitForSeconds(time);
        SoundManager.GetInstance().Play("mission_complete");
        yield return new WaitForSeconds(0.11f);
        star.transform.localScale = new Vector3(1, 1, 1);


    }

    public static string GetPlusString(string text, int length)
    {
        // The leading space makes index 0 a break point. Once a space lies past the next multiple
        // of length, a newline is inserted before the previous space. Example: length 5 turns "ab
        // cd ef" into " ab cd ef", with spaces at 0, 3 and 6; at 6, 6 > 5, so the newline goes at
        // 3, giving " ab\n cd ef".
        text = " " + text;
        var finalText = text;
        var count = 0;
        var lastSpace = 0;
         char[] characters=text.ToCharArray();
         for (var i = 0; i < characters.Length; i++)
                 {
                     if (Char.IsWhiteSpace(characters[i])) {
                         if (i > length*(count+1))
                         {
                             // lastSpace already includes earlier inserts via count, so the
                             // position refers to finalText, not text.
                             finalText=finalText.Insert(lastSpace, "\n");
                             count++;
                         }
                         // The threshold length*(count+1) grows by one length per inserted break.
                         lastSpace =i+ count;

                     }
                 }

         return finalText;

    }

    public static void GetPlusString(NativeTextSprite textSprite,float length)
    {
        // count is how many characters finalText has gained over text, so i + count maps an index
        // of text into finalText. Only the plain insert below raises it, since Remove followed by
        // Insert keeps the length unchanged.
        var text = textSprite.text+" ";
        var finalText = text;
        var count = 0;
        var lineStart = 0;
        char[] characters = text.ToCharArray();
        for (var i = 0; i < characters.Length; i++)
        {
            // '&' is a forced line break: it is swapped for a newline and width measurement
            // restarts there.
            if (characters[i].Equals('&'))
            {
                finalText = finalText.Remove(i + count, 1);
                finalText = finalText.Insert(i + count, "\n");
                
                lineStart = i;
            }
            else if (length < textSprite.CalculateWidth(lineStart,i-lineStart,0))
            {
                // Once the width from lineStart to i exceeds length, a space at i becomes the
                // newline. Otherwise a following space or '.' is replaced and skipped with i++.
                // Failing both, a newline is inserted after character i, splitting the word.
                if (Char.IsWhiteSpace(characters[i]))
                {
                    finalText = finalText.Remove(i+count, 1);
                    finalText = finalText.Insert(i + count, "\n");
                   
                    lineStart = i;
                }
                else
                {
                    // This guard keeps i + 1 inside the array and off the space appended at the
                    // end.
                    if (characters.Length > i + 2)
                    {
                        if (Char.IsWhiteSpace(characters[i + 1])||characters[i+1]=='.')
                        {
                            finalText = finalText.Remove(i + count+1, 1);
                            finalText = finalText.Insert(i + count+1, "\n");
                            i++;
                            lineStart = i;
                            continue;
                        }
                    }
                    finalText = finalText.Insert(i + count+1, "\n");
                    count++;
                    lineStart = i;
                }

            }
        }
        textSprite.text = finalText;
        
    }
    public static void GetPlusStringByTotal(NativeTextSprite textSprite, float length)
    {
        // The appended space lets the last word go through the width check as well.
        var text = textSprite.text + " ";
        var finalText = text;
        var count = 0;
        var lastBreak = -1;
        var lineStart = 0;
        char[] characters = text.ToCharArray();
        for (var i = 0; i < characters.Length; i++)
        {
            if (Char.IsWhiteSpace(characters[i]))
            {
                // lastBreak >= 0 keeps the first word on its line even if it alone is too wide.
                // count is never changed here: each swap keeps finalText the same length as text,
                // so indices match directly.
                if (lastBreak >= 0 && length < textSprite.CalculateWidth(lineStart, i - lineStart, count))
                {
                    // Replaces the previous space, lastBreak, so the overflowing word moves to the
                    // next line.
                    finalText = finalText.Remove(lastBreak, 1);
                    finalText = finalText.Insert(lastBreak, "\n");
                    lineStart = lastBreak;
                }
                lastBreak = i;
            }
            else if (characters[i].Equals('&'))
            {
                // '&' becomes a newline and also counts as both the last break and the new line
                // start.
                lastBreak = i;
                finalText = finalText.Remove(lastBreak, 1);
                finalText = finalText.Insert(lastBreak, "\n");

                lineStart = i;
            }
        }
        textSprite.text = finalText;

    }
    public static IEnumerator RoutineValueAnimation(float from, float to,float time,Action<float> onUpdate)
    {
        // Equal ends return before any onUpdate call.
        if (from == to)
            yield break;
        
        var current = from;
        // delta is units per second: from 0 to 10 over 2 seconds gives 5, about 0.083 a frame at
        // 60 frames per second, so roughly 120 frames.
        var delta = (to - from) / time;
        while (current!=to)
        {
            current += delta*Time.deltaTime;
            // The clamp follows the direction, so the last onUpdate receives exactly 'to' and the
            // != test ends the loop.
            if (delta > 0)
            {
                if (current >= to)
                    current = to;
            }
            else
            {
                if(current <= to)
                    current = to;
            }
            onUpdate(current);

             yield return 0;
        }
    }
    /// <summary>
    /// 数字增加动画
    /// </summary>
    public static IEnumerator NumberAddAnimation(NativeTextSprite number, float amount, float toValue, float t = 1)
    {
        // The text must parse as a number. The step is fixed from the first frame's deltaTime:
        // amount 100, t 1 and deltaTime 0.02 give 2 per frame and 50 frames, however long later
        // frames take.
        var currentValue = float.Parse(number.text);
        number.textMesh.Color = Color.yellow;
        var delta = amount * Time.deltaTime/t;
        while (amount > 0)
        {
            amount -= delta;
            currentValue += delta;
            number.text = ((int)currentValue).ToString();
            yield return 0;
            
        }
        // The counted value can stop short of or past the target, so the text is finally set from
        // toValue, floored at zero and truncated to int.
        if (toValue < 0)
            toValue = 0;
        number.text = ((int) toValue).ToString();
        number.textMesh.Color = Color.white;
    }
    /// <summary>
    /// 数字减少动画
    /// </summary>
    public static IEnumerator NumberSubAnimation(NativeTextSprite number, float amount, float resultValue, float time = 1.0f)
    {

        number.textMesh.Color = Color.yellow;
        var delta = amount * Time.deltaTime / time;
        // int.Parse needs the shown text to be a whole number, unlike float.Parse in
        // NumberAddAnimation.
        float currValue = int.Parse(number.text);
        while (amount > 0)
        {
            amount -= delta;
            currValue -= delta;
            number.text = ((int)currValue).ToString();
            yield return 0;
        }
        if (resultValue < 0)
            resultValue = 0;
        number.text = ((int)resultValue).ToString();
        number.textMesh.Color = Color.white;
    }

    public static IEnumerator NumberChangeAnimation(NativeTextSprite number,float to,float time,Action<float> OnChange=null, Action OnEnd=null)
    {
        var color = number.textMesh.Color;
       
        // This method never writes number.text itself; each value goes to OnChange, where a caller
        // can show it.
        var from = float.Parse(number.text);
        float currentValue = from;
        var amount = to-from;
        var delta = amount * Time.deltaTime / time;
        // With time 0 the value moves by 1 a frame toward 'to'.
        if(time==0)
        {
            if (to > from)
                delta = 1;
            else
                delta = -1;
        }
        // Runs while amount keeps the sign of to - from. Example: text 10, to 4, time 0 gives
        // delta -1 and amount -6. Six frames report 9 down to 4, and when amount reaches 0 the
        // last value is forced to exactly 4. Equal values skip the loop and go straight to OnEnd.
        while ((amount > 0&&from<to )||(amount<0&&from>to))
        {
            amount -= delta;
            currentValue += delta;
            if ((delta > 0 && amount <= 0) || (delta < 0 && amount >= 0))
                currentValue = to;
            if (OnChange != null)
                OnChange(currentValue);
            yield return 0;
        }
        number.textMesh.Color = color;
        if (OnEnd != null)
            OnEnd();
    }


  

}
