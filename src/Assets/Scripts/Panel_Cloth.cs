/*
 * Resets the outfit on button click: clears User's c_idTocc_id map and leaves only base children
 * of the human active.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Panel_Cloth : MonoBehaviour
{
    public Button button;
    void Start()
    {
        button.onClick.AddListener(Delete);
    }

    private void Delete()
    {
        SingleMode<User>.Instance.c_idTocc_id.Clear();
        foreach (Transform t in SingleMode<User>.Instance.human.transform)
        {
            // Once a skin* child is reached, a second pass keeps only human*, shoes* and skin*
            // children active and returns early, skipping GC.Collect; otherwise bra*, human* and
            // exact shoes, XQ and hair stay active.
            if (t.name.StartsWith("skin"))
            {
                foreach (Transform tt in SingleMode<User>.Instance.human.transform)
                {
                    if (tt.name.StartsWith("human") || tt.name.StartsWith("shoes")||tt.name.StartsWith("skin"))
                    {
                        tt.gameObject.SetActive(true);
                    }
                    else
                    {
                        tt.gameObject.SetActive(false);
                    }
                }
                return;
            }
            if (t.name.StartsWith("bra") || t.name.StartsWith("human") || t.name=="shoes"|| t.name == "XQ" || t.name == "hair")
            {
                t.gameObject.SetActive(true);
            }
            else
            {
                t.gameObject.SetActive(false);
            }
        }
        System.GC.Collect();
    }
}
