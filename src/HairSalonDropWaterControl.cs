/*
 * Makes a UI image drop repeatedly. While idle, Update adds frame time, and after hzTime seconds
 * beginRun puts the image at the anchor origin, makes it opaque and tweens it to anchored (0,
 * -300) in 0.3 s. runEnd then hides it again and resets the timer. Disabling the object cancels
 * its tweens and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HairSalonDropWaterControl : MonoBehaviour
{
    public Image img;
    public RectTransform imgRect;
    public float hzTime;//坠落时间间隔
    private float hasTime; //记录坠落时间
    private bool running;
    void Awake()
    {
        Color color = Color.white;
        color.a = 0;
        img.color = color;
    }
    // Update is called once per frame
    void Update()
    {
        if (!running)
        {
            // The timer runs only while no drop is falling, so the gap between drops is hzTime
            // plus the 0.3 s fall.
            hasTime += Time.deltaTime;
            if (hasTime >= hzTime)
            {
                beginRun();
            }
        }
    }
    void OnDisable()
    {
        LeanTween.cancel(gameObject);
        DestroyObject(gameObject);
    }
    public void beginRun()
    {
        imgRect.anchoredPosition  = Vector2.zero;
        img.color = Color.white;
        LeanTween.move(imgRect,new Vector3(0,-300,0),0.3f).setOnComplete(runEnd);
        running = true;
    }
    private void runEnd()
    {
        Color color = Color.white;
        color.a = 0;
        img.color = color;
        running = false;
        hasTime = 0;
    }
}
