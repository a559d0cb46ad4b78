/*
 * Turns body-measurement slider values into blend-shape weights on the shared
 * CharacterCustomization. Each handler writes the value with its unit into a label. It then takes
 * the distance from a neutral value and multiplies it by a fixed factor for each side. The result
 * goes to the add- shape at or above the neutral value and to the minus- shape below it. Each call
 * sets one shape of the pair and does not touch the other. The height handler also moves the hair
 * objects under User.human.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeModel : MonoBehaviour
{
    public Slider height;
    public Text heighttext;
    public string addheight;
    public string minusheight;
    public string addtou;
    public string minustou;

    public Slider weight;
    public Text weighttext;
    public string addweight;
    public string minusweight;

    public Slider cup;
    public Text cuptext;
    public string addcup;
    public string minuscup;

    public Slider shoulder;
    public Text shouldertext;
    public string addshoulder;
    public string minusshoulder;

    public Slider waist;
    public Text waisttext;
    public string addwaist;
    public string minuswaist;

    public Slider legwidth;
    public Text legwidthtext;
    public string addlegwidth;
    public string minuslegwidth;

    public Slider bottock;
    public Text bottocktext;
    public string addbottock;
    public string minusbottock;

    public Slider legheight;
    public Text legheighttext;
    public string addlegheight;
    public string minuslegheight;
    /// <summary>
    /// 身高滑动条
    /// </summary>
    /// <param name="value"></param>
    public void HeightSlider(float value)
    {
        // Neutral is 170. Above it, 182 gives (12)*8.333 = 100 on addheight and addtou; below it,
        // 158 gives -12*5 = -60 on minusheight and minustou.
        heighttext.text = height.value.ToString() + "cm";
        if (height.value >= 170)
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(addheight, (value - 170) * 8.333333f);
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(addtou, (value - 170) * 8.333333f);
            // Each child of User.human whose name starts with "hair" gets an absolute Y, not an
            // offset. At 182 that is 0.008534*12 ≈ 0.102.
            foreach (Transform item in SingleMode<User>.Instance.human.transform)
            {
                if (item.name.StartsWith("hair"))
                {
                    item.localPosition = new Vector3(item.localPosition.x, 0.008534014f * (height.value - 170), item.localPosition.z);
                }
            }
        }
        else
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(minusheight, (value - 170) * 5);
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(minustou, (value - 170) * 5);
            foreach (Transform item in SingleMode<User>.Instance.human.transform)
            {
                if (item.name.StartsWith("hair"))
                {
                    item.localPosition = new Vector3(item.localPosition.x, 0.009768428f * (height.value - 170), item.localPosition.z);
                }
            }
        }
    }
    /// <summary>
    /// 体重
    /// </summary>
    /// <param name="value"></param>
    public void WeightSlider(float value)
    {
        // Neutral is 60 kg. 90 kg gives 30*3.333 = 100 on addweight, and 45 kg gives -15*6.667 =
        // -100 on minusweight.
        weighttext.text = weight.value.ToString() + "kg";
        if (weight.value >= 60)
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(addweight, (value - 60) * 3.3333333f);
        }
        else
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(minusweight, (value - 60) * 6.6666665f);
        }
    }
    /// <summary>
    /// 罩杯
    /// </summary>
    /// <param name="value"></param>
    public void CupSlider(float value)
    {
        // The label uses 20-wide bands: A covers 0–20, up to E for 80–100. A value outside 0–100
        // leaves the label unchanged.
        if (value >= 0 && value <= 20)
        {
            cuptext.text = "A";
        }
        if (value > 20 && value <= 40)
        {
            cuptext.text = "B";
        }
        if (value > 40 && value <= 60)
        {
            cuptext.text = "C";
        }
        if (value > 60 && value <= 80)
        {
            cuptext.text = "D";
        }
        if (value > 80 && value <= 100)
        {
            cuptext.text = "E";
        }
        // Neutral is 40, and exactly 40 sends 0 to minuscup. 100 gives 60*1.667 = 100, and 0 gives
        // -40*2.5 = -100.
        if (value > 40)
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(addcup, (value - 40) * 1.6666666f);
        }
        else
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(minuscup, (value - 40) * 2.5f);
        }


    }
    /// <summary>
    /// 肩膀
    /// </summary>
    /// <param name="value"></param>
    public void ShoulderSlider(float value)
    {
        // Neutral is 34 cm. 47 gives 13*7.6923 = 100, and 31 gives -3*33.33 = -100.
        shouldertext.text = shoulder.value.ToString() + "cm";
        if (shoulder.value >= 34)
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(addshoulder, (value - 34) * 7.6923f);
        }
        else
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(minusshoulder, (value - 34) * 33.333332f);
        }
    }

    /// <summary>
    /// Neutral is 63 cm. 88 gives 25*4 = 100, and 60 gives -3*33.33 = -100.
    /// </summary>
    public void WaistSlider(float value)
    {
        waisttext.text = waist.value.ToString() + "cm";
        if (waist.value >= 63)
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(addwaist, (value - 63) * 4f);
        }
        else
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(minuswaist, (value - 63) * 33.333332f);
        }
    }

    /// <summary>
    /// Neutral is 47 cm. 63 gives 16*6.25 = 100, and 39 gives -8*12.5 = -100.
    /// </summary>
    public void LegWidthSlider(float value)
    {//小腿
        legwidthtext.text = legwidth.value.ToString() + "cm";
        if (legwidth.value >= 47)
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(addlegwidth, (value - 47) * 6.25f);
        }
        else
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(minuslegwidth, (value - 47) * 12.5f);
        }
    }

    /// <summary>
    /// Neutral is 93 cm. 106 gives 13*7.692 = 100, and 90 gives -3*33.33 = -100.
    /// </summary>
    public void BottockSlider(float value)
    {
        bottocktext.text = bottock.value.ToString() + "cm";//大腿
        if (bottock.value >= 93)
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(addbottock, (value - 93) * 7.6923075f);
        }
        else
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(minusbottock, (value - 93) * 33.333332f);
        }
    }

    /// <summary>
    /// Neutral is 96 cm. 98 gives 2*50 = 100, and 82 gives -14*7.142857 = -100.
    /// </summary>
    public void LegHeightSlider(float value)
    {
        legheighttext.text = legheight.value.ToString() + "cm";//胳膊
        if (legheight.value >= 96)
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(addlegheight, (value - 96) * 50);
        }
        else
        {
            SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(minuslegheight, (value - 96) * 7.142857f);
        }
    }

}
