/*
 * Shows a sequence of intro logos. A dim overlay's alpha steps down to reveal each logo, holds for
 * fadeDelayLength seconds, then steps back up to cover it. Steps run only when the timer deadline
 * has passed, at most once every timerDelay seconds, and each step also grows the logo's X and Z
 * scale from fadeScaleMin by fadeScaleRate. After the last logo is covered, it asks the dim menu
 * to fade the scene out to levelToLoad. The fadeIn, fadeHold and fadeOut flags mark the current
 * phase.
 */
using UnityEngine;

public class logoFade : MonoBehaviour
{
    public Texture2D[] introLogos;
    public string levelToLoad;
    public float fadeRate = .02f;
    private float fadeDelay;
    public float fadeDelayLength = 600;
    private bool fadeHold;
    private bool fadeOut;
    private bool fadeIn;
    private int currentLogo;
    public GameObject _logos;
    public GameObject _logoDim;
    public menuController  _menus;

    private float currentFadeScale;
    private float fadeScaleMin = .8f;
    private float fadeScaleRate = .0005f;
    private float timer;
    private float timerDelay = .002f;

    void Awake()
    {
        _menus = GameObject.Find("Menus").GetComponent<menuController>();

        // The GUI texture starts fully transparent.
        guiTexture.color = new Color(guiTexture.color.r,guiTexture.color.g,guiTexture.color.b,0f);
        // The overlay starts fully opaque, so the first logo begins covered and fades in.
        _logoDim.renderer.material.color = new Color(1,1,1,1);
        _logos.renderer.material.mainTexture = introLogos[currentLogo];

        initializeLogos();
        timer = Time.time + timerDelay;
    }

    public void initializeLogos()
    {
        fadeIn = true;
        currentFadeScale = fadeScaleMin;
        _logos.transform.localScale = new Vector3(currentFadeScale,1,currentFadeScale);
    }

	void Update () {

        if(Time.time >= timer)
        {
            //fade in
            if(_logoDim.renderer.material.color.a > 0 && fadeIn)
            {
                // With fadeRate .02 starting from alpha 1, about 50 steps reach zero; the color
                // also turns black on the first step.
                _logoDim.renderer.material.color = new Color(0,0,0,_logoDim.renderer.material.color.a - fadeRate);
                if(_logoDim.renderer.material.color.a <= 0)
                {
                    
                    fadeIn = false;
                    // Alpha is pinned to exactly 0 because the subtraction can overshoot below it.
                    _logoDim.renderer.material.color = new Color(0,0,0,0);
                    holdFade();   
                }
            } else if(_logoDim.renderer.material.color.a < 1 && fadeOut) {
                _logoDim.renderer.material.color = new Color(0,0,0,_logoDim.renderer.material.color.a + fadeRate);
                if(_logoDim.renderer.material.color.a >= 1)
                {
                    fadeOut = false;
                    _logoDim.renderer.material.color = new Color(0,0,0,1);
                    
                    currentLogo ++;
                    if(currentLogo >= introLogos.Length)
                    {
                        currentLogo = 0;
                        // With no phase flag left set, later updates only keep growing the scale
                        // while the scene fades out.
                        _menus.getMenu(menuID.menuDim).GetComponent<menuDim>().setFadeSceneOut(levelToLoad);

                    } else {
                        // The next logo is loaded into both the GUI texture and the renderer, and
                        // its scale is reset so the zoom restarts.
                        guiTexture.texture = introLogos[currentLogo];
                        _logos.renderer.material.mainTexture = introLogos[currentLogo];
                        fadeIn = true;
                        currentFadeScale = fadeScaleMin;
                        _logos.transform.localScale = new Vector3(currentFadeScale,1,currentFadeScale);
                    }                    
                }
            } else {

                if(fadeHold && Time.time >= fadeDelay){
                    fadeHold = false;
                    fadeOut = true;

                }
            }
            // Scale grows on every step in every phase; for example, from .8 at .0005 per step, it
            // takes 400 steps to reach 1.0.
            currentFadeScale += fadeScaleRate;
            _logos.transform.localScale = new Vector3(currentFadeScale,1,currentFadeScale);
            timer = Time.time + timerDelay;
        }

	}

    public void holdFade()
    {
        // fadeDelay is an absolute time, now plus fadeDelayLength seconds, which Update then
        // compares with Time.time.
        fadeDelay = fadeDelayLength + Time.time;
        fadeHold = true;
    }
}
