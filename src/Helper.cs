/*
 * Static utilities: scene transitions through TransitionKit, LeanTween popup and fade animations
 * on a CanvasGroup, splitting a text asset into lines, and choosing the ending heroine and
 * response from the save data.
 */
using Prime31.TransitionKit;
using UnityEngine;
    public static class Helper
{
    public static void TransitionPixel(int sceneIndex)
    {
        PixelateTransition t = new PixelateTransition(){finalScaleEffect = PixelateTransition.PixelateFinalScaleEffect.Zoom};
        
        // A negative index sets no nextScene, so the pixel effect plays without loading a scene;
        // DateSpot relies on this for background swaps.
        if(sceneIndex > -1)
        {
            t.nextScene = sceneIndex;
        }

        TransitionKit.instance.transitionWithDelegate(t);
    }

    public static void TransitionFade(float dur = 0.25f, int sceneIndex = -1)
    {
        FadeTransition f = new FadeTransition(){ duration = dur };

        if(sceneIndex > -1)
        {
            f.nextScene = sceneIndex;
        }

        TransitionKit.instance.transitionWithDelegate(f);
    }

    public static LTDescr InPopUp(CanvasGroup canvasGroup)
    {
        LeanTweenType easetype = LeanTweenType.easeOutQuint;
		canvasGroup.gameObject.SetActive(true);	
		LeanTween.scale(canvasGroup.gameObject.GetComponent<RectTransform>(), new Vector3(1f,1f,1f),0.5f).setEase(easetype);
		
		// Scale and alpha run together for 0.5 s, and the descriptor returned is the alpha tween.
		return LeanTween.value(canvasGroup.gameObject, 0f, 1f, 0.5f).setOnUpdate((float alpha)=>
			{
				canvasGroup.alpha = alpha;
		}).setEase(easetype);
		
    }

    public static LTDescr OutPopUp(CanvasGroup canvasGroup)
    {
        LeanTweenType easetype = LeanTweenType.easeOutQuint;

		LeanTween.scale(canvasGroup.gameObject.GetComponent<RectTransform>(), new Vector3(.8f,.8f,1f), 0.5f).setEase(easetype);
		
		return LeanTween.value(canvasGroup.gameObject, 1f, 0f, 0.5f).setOnUpdate((float alpha)=>
			{
				canvasGroup.alpha = alpha;
		}).setEase(easetype).setOnComplete(()=>{
			canvasGroup.gameObject.SetActive(false);
		});
    }

    public static LTDescr Fade(CanvasGroup canvasGroup, float start, float end, float spd = 0.5f)
    {
        return  LeanTween.value(canvasGroup.gameObject, start, end, spd).setOnUpdate((float alpha)=>
			{
				canvasGroup.alpha = alpha;
		});
    }

    public static string[] TextAssetToStringArr(TextAsset textAsset)
    {
        string mText = textAsset.text;
        // Converting CRLF to LF first keeps carriage returns off the line ends; a trailing newline
        // still yields an empty last entry.
        mText = mText.Replace("\r\n", "\n");

        return mText.Split(new char[] { '\n' });
    }

    public static int[] CalculateEnding()
    {
        int[] output = new int[2];
        int intAffection = 0;

        int heroineIdx = UnityEngine.Random.Range(0,2);
        // The strict comparison keeps the first heroine on ties, and if nobody has positive
        // affection, the random starting index of 0 or 1 stands.
        for (int i = 0; i < 3; i++)
        {
            if(Data.CurrentSaveGameData.heroines[i].affection > intAffection)
            {
                intAffection = Data.CurrentSaveGameData.heroines[i].affection;
                heroineIdx = i;
            }
        }

        output[0] = heroineIdx;

        // The response is 2 only when the top affection lies between 8001 and 10000 and that
        // heroine's relationship value is at least 3; otherwise it is 1.
        if(Constant.GoodEndingMinAffection < intAffection && intAffection < Constant.GoodEndingMaxAffection && Data.CurrentSaveGameData.heroines[heroineIdx].relationship >= HeroineRelationship.Girlfriend)
        {
            output[1] = 2;
        }
        else
        {
            output[1] = 1;
        }

        return output;
    }
}
