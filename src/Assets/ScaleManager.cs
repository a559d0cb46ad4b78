/*
 * Buttons step a height value or a weight value by one, and each new value is mapped to one of
 * three fixed scale levels on the model: height sets the y scale, and weight sets the x and z
 * scales together. Update runs every frame after the button handlers. It clamps the model's scale
 * to 0.9–1.1, refreshes the two labels from the fields, and clamps height_ to 145–175 and weight_
 * to 85–130. The fields and the model's localScale are separate state, kept in step only by the
 * handlers' band checks.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScaleManager : MonoBehaviour
{
    //人的模型
    public GameObject mod;

    public Button add_Y;
    public Button add_XZ;
    public Button subtract_Y;
    public Button subtract_XZ;

    //上面的数据文本
    public Text height;
    public Text weight;

    /// <summary>
    /// Starts at 160, which is inside the 155–165 band that maps to y scale 1.
    /// </summary>
    private float height_ = 160;
    /// <summary>
    /// Starts at 100, the lower edge of the 100–115 band that maps to x/z scale 1.
    /// </summary>
    private float weight_ = 100;



    // Use this for initialization
    void Start()
    {
        // Each button gets its own handler, so one press changes exactly one of the two values.
        add_Y.onClick.AddListener(Addy);
        add_XZ.onClick.AddListener(Addxz);
        subtract_Y.onClick.AddListener(subtracty);
        subtract_XZ.onClick.AddListener(subtractxz);

    }

    //size参数
    void Update()
    {
        // Keeps y scale inside 0.9–1.1, the same range the handlers set.
        if (mod.transform.localScale.y > 1.1f)
        {
            mod.transform.localScale = new Vector3(mod.transform.localScale.x, 1.1f, mod.transform.localScale.z);
        }

        if (mod.transform.localScale.y < 0.9f)
        {
            mod.transform.localScale = new Vector3(mod.transform.localScale.x, 0.9f, mod.transform.localScale.z);
        }

        // Clamping x also writes z, so width and depth always share one value.
        if (mod.transform.localScale.x > 1.1f)
        {
            mod.transform.localScale = new Vector3(1.1f, mod.transform.localScale.y, 1.1f);
        }

        if (mod.transform.localScale.x < 0.9f)
        {
            mod.transform.localScale = new Vector3(0.9f, mod.transform.localScale.y, 0.9f);
        }

        // Labels are rebuilt every frame from the fields through the Height and Weight getters.
        height.text = "" + Height();
        weight.text = "" + Weight();

        //限制高度
        if (height_ > 175f)
        {
            height_ = 175f;
        }

        if (height_ < 145f)
        {
            height_ = 145f;
        }

        //限制体重
        if (weight_ > 130f)
        {
            weight_ = 130f;
        }

        if (weight_ < 85f)
        {
            weight_ = 85f;
        }
    }

    //放大高度
    void Addy()
    {
        // The bands are checked in order and at most one matches. Example: 164 becomes 165, so the
        // first band sets y to 1.1. A value at or below 145 matches no band and leaves the scale
        // unchanged.
        height_++;
        if (height_ >= 165f)
        {
            mod.transform.localScale = new Vector3(mod.transform.localScale.x, 1.1f, mod.transform.localScale.z);
        }

        if (height_ >= 155f && height_ < 165f)
        {
            mod.transform.localScale = new Vector3(mod.transform.localScale.x, 1f, mod.transform.localScale.z);
        }

        if (height_ > 145f && height_ < 155f)
        {
            mod.transform.localScale = new Vector3(mod.transform.localScale.x, 0.9f, mod.transform.localScale.z);
        }
    }

    //放大体重
    void Addxz()
    {
        // Example: 114 becomes 115, so x and z become 1.1. A weight at or below 85 matches no
        // band, so the width stays as it was.
        weight_++;
        if (weight_ >= 115f)
        {
            mod.transform.localScale = new Vector3(1.1f, mod.transform.localScale.y, 1.1f);
        }

        if (weight_ >= 100f && weight_ < 115)
        {
            mod.transform.localScale = new Vector3(1f, mod.transform.localScale.y, 1f);
        }

        if (weight_ > 85f && weight_ < 100)
        {
            mod.transform.localScale = new Vector3(0.9f, mod.transform.localScale.y, 0.9f);
        }
    }

    //减小高度
    void subtracty()
    {
        // Example: 155 becomes 154, which falls in the 145–155 band, so y becomes 0.9.
        height_--;
        if (height_ >= 165f)
        {
            mod.transform.localScale = new Vector3(mod.transform.localScale.x, 1.1f, mod.transform.localScale.z);
        }

        if (height_ >= 155f && height_ < 165f)
        {
            mod.transform.localScale = new Vector3(mod.transform.localScale.x, 1f, mod.transform.localScale.z);
        }

        if (height_ > 145f && height_ < 155f)
        {
            mod.transform.localScale = new Vector3(mod.transform.localScale.x, 0.9f, mod.transform.localScale.z);
        }
    }

    //减小体重
    void subtractxz()
    {
        // Example: 100 becomes 99, which falls in the 85–100 band, so x and z become 0.9.
        weight_--;
        if (weight_ >= 115f)
        {
            mod.transform.localScale = new Vector3(1.1f, mod.transform.localScale.y, 1.1f);
        }

        if (weight_ >= 100f && weight_ < 115)
        {
            mod.transform.localScale = new Vector3(1f, mod.transform.localScale.y, 1f);
        }

        if (weight_ > 85f && weight_ < 100)
        {
            mod.transform.localScale = new Vector3(0.9f, mod.transform.localScale.y, 0.9f);
        }
    }

    /// <summary>
    /// Plain getter; Update uses it to fill the height label.
    /// </summary>
    private float Height()
    {
        return height_;
    }

    private float Weight()
    {
        return weight_;
    }
}
