/*
 * Cycles through a list of lights, turning on one light at a time every rate seconds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Effects
{
    public class LightSwticher : MonoBehaviour
    {
        [SerializeField] private float rate;
		[SerializeField] private float waitTime;
		[SerializeField] private List<GameObject> lights;

		private float timer;
        private int currentIndex;

        private void Update()
        {
            timer += Time.deltaTime;

            if (timer >= rate)
            {
                timer = 0;
                Switch();
            }
        }

        private void Switch()
        {
            for (int i = 0; i < lights.Count; i++)
            {
                lights[i].SetActive(i == currentIndex);
            }

            currentIndex++;

            // An index equal to Count matches no light, so that step turns every light off. Once
            // the index passes Count the cycle restarts, and the timer starts at waitTime, so the
            // next switch comes after rate minus waitTime seconds.
            if (currentIndex > lights.Count)
            {
                currentIndex = 0;
                timer = waitTime;
            }
        }
    }
}
