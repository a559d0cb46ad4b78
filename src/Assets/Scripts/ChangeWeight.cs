/*
 * Handles the weight slider: it writes the value in kg to the label and widens the model's X and Z
 * scale linearly, keeping Z 0.08 larger than X.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeWeight : MonoBehaviour
{
    public Slider weight;
    public Text text;
    public GameObject model;
    public float lastvalue = 50;
    public void WeightSlider()
    {
        text.text = weight.value.ToString() + "kg";
        // Each kg from 55 adds 0.55*0.0125 = 0.006875. At 55 kg X is 1 and Z is 1.08; at 75 kg X
        // is 1.1375 and Z is 1.2175.
        float WeightX = (weight.value - 55) * 0.55f * 0.0125f + 1;
        float WeightZ = (weight.value - 55) * 0.55f * 0.0125f + 1 + 0.08f;
        model.transform.localScale = new Vector3(WeightX, model.transform.localScale.y, WeightZ);
    }
}
