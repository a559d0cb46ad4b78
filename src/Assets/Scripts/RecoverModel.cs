/*
 * Drives eight body-shape sliders. The button restores fixed default values. In Update, the M key
 * fills every slider with a random integer inside its range, N sets every slider to either the low
 * or the high end of its pair, and B does the same as N but leaves height and weight unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecoverModel : MonoBehaviour
{	
	public Slider height;
	public Slider weight;
	public Slider cup;
	public Slider shoulder;
	public Slider waist;
	public Slider legwidth;
	public Slider bottock;
	public Slider legheight;
	public Button button;

	/// <summary>
	/// Each pair holds the lowest and highest test value for one slider; Test2 and Test3 pick one
	/// of the two ends.
	/// </summary>
	private int[] height_ = new int[] { 150, 182 };
	private int[] weight_ = new int[] { 45, 90 };
	private int[] cup_ = new int[] { 0, 100 };
	private int[] shoulder_ = new int[] { 31, 47 };
	private int[] waist_ = new int[] { 60, 88 };
	private int[] legwidth_ = new int[] { 39, 63 };
	private int[] bottock_ = new int[] { 90, 106 };
	private int[] legheight_ = new int[] { 82, 98 };

	
	void Start()
	{
		button.onClick.AddListener(OnPointerClick);
	}

	public void OnPointerClick()
	{
		// Fixed defaults; each lies inside the matching test pair.
		height.value = 170;
		weight.value = 60;
		cup.value = 40;
		shoulder.value = 34;
		waist.value = 63;
		legwidth.value = 47;
		bottock.value = 93;
		legheight.value = 96;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.M))
		{
			OnPointerClickTest1();
		}
		if (Input.GetKeyDown(KeyCode.N))
		{
			OnPointerClickTest2();
		}
		if (Input.GetKeyDown(KeyCode.B))
		{
			OnPointerClickTest3();
		}
	}

	//测试代码

	public void OnPointerClickTest1()
	{
		// Random.Range with int arguments excludes the upper bound, so 183 gives at most 182, the
		// top of height_. The other sliders follow the same pattern.
		height.value = Random.Range(150, 183);
		weight.value = Random.Range(45, 91);
		cup.value = Random.Range(0, 101);
		shoulder.value = Random.Range(31, 48);
		waist.value = Random.Range(60, 89);
		legwidth.value = Random.Range(39, 64);
		bottock.value = Random.Range(90, 107);
		legheight.value = Random.Range(82, 99);
	}

	public void OnPointerClickTest2()
	{
		// Random.Range(0, 2) returns only 0 or 1, so each slider gets either its minimum or its
		// maximum.
		height.value = height_[Random.Range(0, 2)];
		weight.value = weight_[Random.Range(0, 2)];
		cup.value = cup_[Random.Range(0, 2)];
		shoulder.value = shoulder_[Random.Range(0, 2)];
		waist.value = waist_[Random.Range(0, 2)];
		legwidth.value = legwidth_[Random.Range(0, 2)];
		bottock.value = bottock_[Random.Range(0, 2)];
		legheight.value = legheight_[Random.Range(0, 2)];
	}

	public void OnPointerClickTest3()
	{
		// Height and weight are left untouched; only the six shape sliders change.
		cup.value = cup_[Random.Range(0, 2)];
		shoulder.value = shoulder_[Random.Range(0, 2)];
		waist.value = waist_[Random.Range(0, 2)];
		legwidth.value = legwidth_[Random.Range(0, 2)];
		bottock.value = bottock_[Random.Range(0, 2)];
		legheight.value = legheight_[Random.Range(0, 2)];
	}
}
