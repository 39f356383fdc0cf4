/*
 * Shows this object and plays its default Animation, or stops the animation and hides the object
 * again.
 */
using UnityEngine;
using ZenmeNia;

namespace Game
{
    public class GameContestLightControl : TabTale.GameView
    {

        public void PlayAnimation()
        {
            gameObject.SetActive(true);
            this.gameObject.GetComponent<Animation>().Play();
        }

        public void StopAnimation()
        {
            this.gameObject.GetComponent<Animation>().Stop();
            gameObject.SetActive(false);
        }

    }
}
