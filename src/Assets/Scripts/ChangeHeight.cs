/*
 * Handles the height slider: it writes the value in cm to the label, stretches the model's Y scale
 * linearly and sets the addtou blend shape to 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeHeight : MonoBehaviour
{
    public Slider height;
    public string addtou;
    public string minustou;
    public Text text;
    public GameObject model;
    public float lastvalue = 165;

    void Start()
    {

    }
    public void HeightSlider()
    {
        text.text = height.value.ToString() + "cm";
        // Scale is 0.95 at 155 cm and grows by 0.005 per cm, so 165 cm gives 1.0 and 175 cm gives
        // 1.05.
        float changetotalheight = (height.value - 155) * 0.005f + 0.95f;
        model.transform.localScale = new Vector3(model.transform.localScale.x, changetotalheight, model.transform.localScale.z);
        ////身高头身
        SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue(addtou, 100);

    }
}
