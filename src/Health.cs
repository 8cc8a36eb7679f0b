/*
 * Resizes a UI image's width to a fraction of its starting width, drawing a bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    public Image mask;
    private float originalSize;

    void Start()
    {
        originalSize = mask.rectTransform.rect.width;
    }

    public void SetValue(float value)
    {
        // A value of 0.5 on a 200-wide mask gives 100.
        mask.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, originalSize * value);
    }
    void Update()
    {
        
    }
}
