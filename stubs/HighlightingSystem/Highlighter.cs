// Stand-in for HighlightingSystem: the Highlighter component keeps its highlight mode and colours (nothing is drawn).
using UnityEngine;

namespace HighlightingSystem
{
    public class Highlighter : MonoBehaviour
    {
        public bool constantly;
        public Color constantColor = Color.yellow;
        public bool flashing;
        public Color flashingColorMin = new Color(0f, 1f, 1f, 0f);
        public Color flashingColorMax = new Color(0f, 1f, 1f, 1f);
        public float flashingFreq = 2f;
        public bool dying;

        // The colour the highlight would show now.
        public Color currentColor
        {
            get
            {
                if (flashing)
                {
                    float t = 0.5f * (1f + Mathf.Sin(Time.time * Mathf.PI * 2f * flashingFreq));
                    return Color.Lerp(flashingColorMin, flashingColorMax, t);
                }
                return constantly ? constantColor : new Color(0f, 0f, 0f, 0f);
            }
        }

        public void ConstantOn()
        {
            constantly = true;
        }

        public void ConstantOn(Color color)
        {
            constantColor = color;
            constantly = true;
        }

        public void ConstantOff()
        {
            constantly = false;
        }

        public void FlashingOn(Color color1, Color color2, float freq)
        {
            flashingColorMin = color1;
            flashingColorMax = color2;
            flashingFreq = freq;
            flashing = true;
        }

        public void FlashingOn()
        {
            flashing = true;
        }

        public void FlashingOff()
        {
            flashing = false;
        }

        public void Off()
        {
            constantly = false;
            flashing = false;
        }

        // Turns the highlight off and removes the component.
        public void Die()
        {
            Off();
            dying = true;
            Destroy(this);
        }
    }
}
