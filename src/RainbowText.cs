/*
 * Cycles a TextMeshProUGUI colour through a gradient, with t advancing by deltaTime / duration so
 * one pass takes duration seconds.
 */
using UnityEngine;
using TMPro;

public class RainbowText : MonoBehaviour
{
    public Gradient colorGradient;
    public Color currentColor;
    public float duration;
    public float t;

    // Update is called once per frame
    void Update()
    {
        // Lerp clamps t, so once t passes 1 the gradient end is shown and t resets to 0.
        float valueToLerp = Mathf.Lerp(0f, 1f, t);
        t += Time.deltaTime/duration;
        currentColor = colorGradient.Evaluate(valueToLerp);
        GetComponent<TextMeshProUGUI>().color = currentColor;
        if (valueToLerp == 1)
        {
            valueToLerp = 0;
            t = 0;
        }
    }
}
