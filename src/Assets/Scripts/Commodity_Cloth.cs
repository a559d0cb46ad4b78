/*
 * Drives the virtual try-on for one shop item. A button click downloads the item's asset bundle
 * and instantiates its model under the avatar, or under a separate display root for the other
 * category. It then shows, hides or destroys the avatar's remaining children so that only
 * compatible pieces stay visible. Control runs from the Start listener to the DownloadCloth
 * coroutine, then to ShowOrHide, which dispatches by category to MatchCloth, MatchBoots or
 * MatchOther; the first two call their Commodity helpers once for each conflicting child. All
 * state is shared through singletons: User holds the worn ids with their category (c_idTocc_id),
 * the ids queued for removal (longC_ids) and the instantiated ids (commodityXianIDs), while
 * GetUserFace holds the loaded bundle, the last id and the body model. Children are found only by
 * name: a category prefix, then the numeric id, then Unity's "(Clone)" suffix.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached to an item's detail view. The listener reads the public fields when the button is
/// clicked, not when Start runs, so values assigned after Start still take effect on the next
/// click.
/// </summary>
public class Commodity_Cloth : MonoBehaviour
{
    /// <summary>
    /// 详情页的时装按钮
    /// </summary>
    public Button btn_Dress;
    /// <summary>
    /// 预制体名
    /// </summary>
    public string c_model;
    /// <summary>
    /// 商品ID
    /// </summary>
    public string g_id;
    /// <summary>
    /// 从属分类  （1上装，2下装，3套装，4内衣， 5矮鞋， 6中筒鞋，7高筒鞋，  8包包 ,9墨镜，10帽子， 11配饰，12拖鞋）
    /// </summary>
    public int c_belongto;
    /// <summary>
    /// 商品ID_商品模型ID
    /// </summary>
    public string c_id_g_id;

    /// <summary>
    /// 内衣状态 1上，2下，3上和下，4无
    /// </summary>
    public int state;

    /// <summary>
    /// Registers the click handler once. btn_Dress must be assigned before Start runs, and each
    /// click re-checks membership on its own.
    /// </summary>
    private void Start()
    {
        btn_Dress.onClick.AddListener(() =>
        {
            // isVip is read on the GetUserFace type itself rather than through the singleton
            // instance. Non-members only see a tooltip; nothing is downloaded and no shared state
            // changes.
            if (GetUserFace.isVip)//会员才使用功能
            {
                // The shared c_4_belongto carries underwear coverage (1 top, 2 bottom, 3 both, 4
                // none) through to MatchCloth. Every non-underwear click resets it to 0, so the
                // value passed along for other categories is always 0.
                if (c_belongto == 4)
                {
                    SingleMode<GetUserFace>.Instance.c_4_belongto = state;
                }
                else
                {
                    SingleMode<GetUserFace>.Instance.c_4_belongto = 0;
                }
                // c_model is used as the bundle URL. long.Parse runs before the coroutine starts
                // and throws FormatException if c_id_g_id is not an integer. For example, "57"
                // becomes 57, which later builds asset names such as "clothbottoms57".
                StartCoroutine(DownloadCloth(c_model, long.Parse(c_id_g_id), c_belongto, SingleMode<GetUserFace>.Instance.c_4_belongto));
            }
            else
            {
                SingleMode<ShowEveryMessage>.Instance.ShowToolTip("请充值会员使用试衣功能！");
            }
        });
    }

    /// <summary>
    /// 下载要匹配的模型
    /// </summary>
    IEnumerator DownloadCloth(string dressURL, long c_id_c_g_id, int c_belongto, int c_4_belongto)
    {
        // Picks the loading tooltip for the separate display root or for the avatar. Both the
        // failure path and every branch of ShowOrHide later hide the two tooltips together through
        // HideToolTipLoadingAndLoadingOther.
        if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTipLoadingOther();
        }
        else
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTipLoading();
        }
        // GetUserFace.ab holds one bundle at a time, so the previous bundle is released before
        // another is loaded. Unload(true) also frees the assets already loaded from it. That
        // happens only when the other-category item reopened has the same id as last time and is
        // no longer marked as instantiated. In every other case Unload(false) keeps those assets,
        // so models already in the scene keep their meshes and textures.
        if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other && SingleMode<GetUserFace>.Instance.tempc_id_g_id == c_id_c_g_id.ToString() && SingleMode<GetUserFace>.Instance.ab != null && !SingleMode<User>.Instance.commodityXianIDs.Contains(c_id_c_g_id))
        {
            SingleMode<GetUserFace>.Instance.ab.Unload(true);
        }
        else if (SingleMode<GetUserFace>.Instance.ab != null)
        {
            SingleMode<GetUserFace>.Instance.ab.Unload(false);
        }
        // Records id → category before the bundle arrives; the Match helpers read this map to
        // learn what is already worn. The ContainsKey guard is needed because Dictionary.Add
        // throws on a duplicate key.
        if (!SingleMode<User>.Instance.c_idTocc_id.ContainsKey(c_id_c_g_id))
        {
            SingleMode<User>.Instance.c_idTocc_id.Add(c_id_c_g_id, c_belongto.ToString());
        }
        // Stays empty for categories outside 1–12. In that case LoadAsset looks up the bare id.
        var modelNameForJudge = string.Empty;
        // commodityXianIDs lists ids whose model was already instantiated. ShowOrHide trims it to
        // its last entry, so only a repeat click on the most recent item skips the download and
        // takes the else branch below.
        if (!SingleMode<User>.Instance.commodityXianIDs.Contains(c_id_c_g_id))
        {
            // The id is added before the request is sent. A failed download can then take it back
            // out, and ShowOrHide finds it present when the model does arrive.
            SingleMode<User>.Instance.commodityXianIDs.Add(c_id_c_g_id);

            // The request is also stored on User while in flight. The coroutine resumes on the
            // frame after SendWebRequest completes.
            var uwr = SingleMode<User>.Instance.uwr = UnityEngine.Networking.UnityWebRequest.GetAssetBundle(dressURL);
            yield return uwr.SendWebRequest();
            SingleMode<GetUserFace>.Instance.ab = (uwr.downloadHandler as UnityEngine.Networking.DownloadHandlerAssetBundle).assetBundle;
            //释放资源
            uwr.Dispose();
            //下载失败：可以重新下载
            if (SingleMode<GetUserFace>.Instance.ab == null)
            {
                // A null bundle counts as failure. The id is taken back out of the list so the
                // next click retries the download, and both tooltips are cleared. The coroutine
                // then ends without calling ShowOrHide or updating tempc_id_g_id.
                SingleMode<User>.Instance.commodityXianIDs.Remove(c_id_c_g_id);
                SingleMode<ShowEveryMessage>.Instance.HideToolTipLoadingAndLoadingOther();
                SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
                yield break;
            }
            // Maps the category to the asset-name prefix. ShowOrHide repeats the same table, and
            // the two must stay in step, because the new model is later found as prefix + id +
            // "(Clone)".
            switch (c_belongto)
            {
                case 1:
                    modelNameForJudge = "clothuppers";
                    break;
                case 2:
                    modelNameForJudge = "clothbottoms";
                    break;
                case 3:
                    modelNameForJudge = "clothsuit";
                    break;
                case 4:
                    modelNameForJudge = "clothunderwear";
                    break;
                case 5:
                    modelNameForJudge = "shoeslow";
                    break;
                case 6:
                    modelNameForJudge = "shoesmiddle";
                    break;
                case 7:
                    modelNameForJudge = "shoeshigh";
                    break;
                case 8:
                    modelNameForJudge = "bag";
                    break;
                case 9:
                    modelNameForJudge = "sunglasses";
                    break;
                case 10:
                    modelNameForJudge = "hat";
                    break;
                case 11:
                    modelNameForJudge = "goods";
                    break;
                case 12:
                    modelNameForJudge = "boots";
                    break;
            }
            // The bundle asset is named prefix followed by id. For example, category 2 with id 57
            // loads "clothbottoms57", and Instantiate names the copy "clothbottoms57(Clone)".
            // Every later lookup matches that name.
            SingleMode<GetUserFace>.Instance.clothPrefab = SingleMode<GetUserFace>.Instance.ab.LoadAsset<GameObject>(modelNameForJudge + c_id_c_g_id);
            SingleMode<GetUserFace>.Instance.clothGO = Instantiate(SingleMode<GetUserFace>.Instance.clothPrefab);
            // The prefab's position, scale and rotation are captured before reparenting and then
            // written back as local values. Whatever the asset was authored with therefore becomes
            // its offset from the parent root, not a world placement.
            var pos = SingleMode<GetUserFace>.Instance.clothGO.transform.position;
            var sca = SingleMode<GetUserFace>.Instance.clothGO.transform.localScale;
            var rotation = SingleMode<GetUserFace>.Instance.clothGO.transform.rotation;
            if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other)
            {
                SingleMode<GetUserFace>.Instance.clothGO.transform.SetParent(SingleMode<User>.Instance.other.transform);

                SingleMode<GetUserFace>.Instance.clothGO.transform.localPosition = pos;
                SingleMode<GetUserFace>.Instance.clothGO.transform.localScale = sca;
                SingleMode<GetUserFace>.Instance.clothGO.transform.localRotation = rotation;

                // Other-category models hang under User.other and get RotateModelOther. ShowOrHide
                // later shows that root and hides the avatar.
                SingleMode<GetUserFace>.Instance.clothGO.AddComponent<RotateModelOther>();
            }
            else
            {
                SingleMode<GetUserFace>.Instance.clothGO.transform.SetParent(SingleMode<User>.Instance.human.transform);

                SingleMode<GetUserFace>.Instance.clothGO.transform.localPosition = pos;
                SingleMode<GetUserFace>.Instance.clothGO.transform.localScale = sca;
                SingleMode<GetUserFace>.Instance.clothGO.transform.localRotation = rotation;


                // Bag: among children named cloth… or boots…, only the one named exactly "cloth"
                // is switched on. Every other garment and every slipper is switched off.
                if (c_belongto == 8)
                {
                    foreach (Transform t in SingleMode<User>.Instance.human.transform)
                    {
                        if (t.name.StartsWith("cloth") || t.name.StartsWith("boots"))
                        {
                            if (t.name == "cloth")
                            {
                                t.gameObject.SetActive(true);
                            }
                            else
                            {
                                t.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    // SetParent has just appended the new model as the last child, so index
                    // childCount - 2 is the sibling right before it. The flag is set only if that
                    // sibling's name starts with "bag".
                    var bag = false;
                    foreach (Transform t in SingleMode<User>.Instance.human.transform)
                    {
                        if (t.GetSiblingIndex() == SingleMode<User>.Instance.human.transform.childCount - 2 && t.name.StartsWith("bag"))
                        {
                            bag = true;
                        }
                    }
                    // If a bag is in that slot, shoes (5–7), sunglasses (9) and hats (10) leave
                    // the avatar as it is. Every other category hides all bag children and the
                    // active "cloth" child.
                    if (bag && (c_belongto == 5 || c_belongto == 6 || c_belongto == 7 || c_belongto == 9 || c_belongto == 10))
                    { }
                    else// 包包和下面不同时有，避免消失一个下面不展现内裤的问题
                    {
                        foreach (Transform t in SingleMode<User>.Instance.human.transform)
                        {
                            if (t.name.StartsWith("bag") || (t.name.Equals("cloth") && t.gameObject.activeSelf))
                            {
                                t.gameObject.SetActive(false);
                            }
                        }
                    }
                    // Shoe height drives the avatar's "foot" blend shape: low shoes and slippers
                    // set 0, mid-height 50, high 100. Categories 8–11 leave it unchanged.
                    if (c_belongto == 5)
                    {
                        SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 0);
                    }
                    if (c_belongto == 6)
                    {
                        SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 50);
                    }
                    if (c_belongto == 7)
                    {
                        SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 100);
                    }
                    if (c_belongto == 12)
                    {
                        SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 0);
                    }
                    // Makes each garment follow the body shape. For every blend shape named
                    // "X.plus" or "X.less", X is looked up in blendShapeDatabase. The body
                    // renderer's weight at that entry's postiveIndex or negativeIndex is then
                    // copied onto the garment. Each X must be a key there, since the dictionary
                    // indexer throws for a missing key.
                    foreach (Transform t in SingleMode<User>.Instance.human.transform)
                    {
                        if (t.name.StartsWith("cloth") || t.name.StartsWith("boots"))
                        {
                            SkinnedMeshRenderer sm = t.GetComponent<SkinnedMeshRenderer>();
                            // When the child has no renderer of its own, only its first child is
                            // tried; the loop breaks after one pass. A child that still has no
                            // renderer is hidden at the else below.
                            if (sm == null)
                            {
                                foreach (Transform item in t)
                                {
                                    sm = item.transform.GetComponent<SkinnedMeshRenderer>();
                                    break;
                                }
                            }
                            if (sm != null)
                            {
                                var mesh = sm.sharedMesh;
                                // Names are collected first, and GetBlendShapeIndex maps each one
                                // back to its slot. For example, "X.less" becomes "X" after
                                // removing 5 characters, and reads skm's weight at
                                // blendShapeDatabase["X"].negativeIndex.
                                var list = Enumerable.Range(0, mesh.blendShapeCount)
                .Select(x => mesh.GetBlendShapeName(x)).ToList();
                                for (int i = 0; i < list.Count; i++)
                                {
                                    if (list[i].EndsWith(".plus"))
                                    {
                                        sm.SetBlendShapeWeight(mesh.GetBlendShapeIndex(list[i]), SingleMode<CharacterCustomization>.Instance.skm.GetBlendShapeWeight(SingleMode<CharacterCustomization>.Instance.blendShapeDatabase[list[i].Remove(list[i].Length - ".plus".Length)].postiveIndex));
                                    }
                                    if (list[i].EndsWith(".less"))
                                    {
                                        sm.SetBlendShapeWeight(mesh.GetBlendShapeIndex(list[i]), SingleMode<CharacterCustomization>.Instance.skm.GetBlendShapeWeight(SingleMode<CharacterCustomization>.Instance.blendShapeDatabase[list[i].Remove(list[i].Length - ".less".Length)].negativeIndex));
                                    }
                                }
                            }
                            else
                            {
                                t.gameObject.SetActive(false);
                            }
                        }
                    }


                }
            }
            // Runs only after the new model is parented, because ShowOrHide finds it by name among
            // the avatar's children.
            ShowOrHide(c_id_c_g_id, c_belongto, c_4_belongto);
            yield return null;
        }
        else
        {
            // No download on this path. The avatar adjustments above are redone on the existing
            // children, except for the other category, where ShowOrHide alone switches its root.
            if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other)
            {

            }
            else if (c_belongto == 8)
            {
                foreach (Transform t in SingleMode<User>.Instance.human.transform)
                {
                    if (t.name.StartsWith("cloth") || t.name.StartsWith("boots"))
                    {
                        if (t.name == "cloth")
                        {
                            t.gameObject.SetActive(true);
                        }
                        else
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                var bag = false;
                foreach (Transform t in SingleMode<User>.Instance.human.transform)
                {
                    // Same second-to-last-child bag test as the download path. No model was
                    // appended here, so it looks at whatever sibling sits in that slot now.
                    if (t.GetSiblingIndex() == SingleMode<User>.Instance.human.transform.childCount - 2 && t.name.StartsWith("bag"))
                    {
                        bag = true;
                    }
                }
                if (bag && (c_belongto == 5 || c_belongto == 6 || c_belongto == 7 || c_belongto == 9 || c_belongto == 10))
                { }
                else// 包包和下面不同时有，避免消失一个下面不展现内裤的问题
                {
                    foreach (Transform t in SingleMode<User>.Instance.human.transform)
                    {
                        if (t.name.StartsWith("bag") || (t.name.Equals("cloth") && t.gameObject.activeSelf))
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
                if (c_belongto == 5)
                {
                    SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 0);
                }
                if (c_belongto == 6)
                {
                    SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 50);
                }
                if (c_belongto == 7)
                {
                    SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 100);
                }
                if (c_belongto == 12)
                {
                    SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 0);
                }
                // Same blend-shape copy as the download path, applied to garments already on the
                // avatar.
                foreach (Transform t in SingleMode<User>.Instance.human.transform)
                {
                    if (t.name.StartsWith("cloth") || t.name.StartsWith("boots"))
                    {
                        SkinnedMeshRenderer sm = t.GetComponent<SkinnedMeshRenderer>();
                        if (sm == null)
                        {
                            foreach (Transform item in t)
                            {
                                sm = item.transform.GetComponent<SkinnedMeshRenderer>();
                                break;
                            }
                        }
                        if (sm != null)
                        {
                            var mesh = sm.sharedMesh;
                            var list = Enumerable.Range(0, mesh.blendShapeCount)
            .Select(x => mesh.GetBlendShapeName(x)).ToList();
                            for (int i = 0; i < list.Count; i++)
                            {
                                if (list[i].EndsWith(".plus"))
                                {
                                    sm.SetBlendShapeWeight(mesh.GetBlendShapeIndex(list[i]), SingleMode<CharacterCustomization>.Instance.skm.GetBlendShapeWeight(SingleMode<CharacterCustomization>.Instance.blendShapeDatabase[list[i].Remove(list[i].Length - ".plus".Length)].postiveIndex));
                                }
                                if (list[i].EndsWith(".less"))
                                {
                                    sm.SetBlendShapeWeight(mesh.GetBlendShapeIndex(list[i]), SingleMode<CharacterCustomization>.Instance.skm.GetBlendShapeWeight(SingleMode<CharacterCustomization>.Instance.blendShapeDatabase[list[i].Remove(list[i].Length - ".less".Length)].negativeIndex));
                                }
                            }
                        }
                        else
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }

            }
            // The id is still in commodityXianIDs on this path, so ShowOrHide runs its full
            // matching.
            ShowOrHide(c_id_c_g_id, c_belongto, c_4_belongto);
            yield return null;
        }

        // Remembered for the Unload(true) test at the start of the next call. It is not reached
        // when the download fails.
        SingleMode<GetUserFace>.Instance.tempc_id_g_id = c_id_c_g_id.ToString();
    }

    /// <summary>
    /// 如果和原始的不同则替换
    /// </summary>
    private void MatchCloth(string str, long c_id_c_g_id, int c_belongto, int c_4_belongto)
    {
        //当前要展示的SUIT,要隐藏的SUIT
        //删掉动作库里原来的上装等
        //上装：删掉原始的上装和下装
        //下装：删掉原始的下装,如果装着上装,需要替换为裸上装，
        SingleMode<GetUserFace>.Instance.final = str.Substring(0, 5);

        // final holds the first five letters of the prefix, which is "cloth" for every category
        // 1–4. So this pass hides every garment of any kind, plus every slipper, before the chosen
        // piece is brought back.
        foreach (Transform t in SingleMode<User>.Instance.human.transform)
        {
            //原本穿着的需要隐藏掉衣服类型,boots开头的数据是脚上的特殊情况，开启功能会比较复杂所以单独写
            if (t.name.StartsWith(SingleMode<GetUserFace>.Instance.final) || t.name.StartsWith("boots"))
            {
                t.gameObject.SetActive(false);
            }
        }

        //需要开启的TEE显示
        foreach (Transform t in SingleMode<User>.Instance.human.transform)
        {
            //正常情况应该需要尺码的，暂时为了查看效果才这么写
            if (t.name.StartsWith(str + c_id_c_g_id + "(Clone)") || (c_belongto == 1 && t.name.StartsWith("boots")))
            {
                // The chosen clone is shown again. For a top (category 1), slippers are shown
                // again too.
                t.gameObject.SetActive(true);
                
            }
            else if (t.name.StartsWith(SingleMode<GetUserFace>.Instance.final) && t.name != (str + c_id_c_g_id + "(Clone)") && t.name != (SingleMode<GetUserFace>.Instance.final) || (t.name.StartsWith("boots")))
            {
                // && binds tighter than ||, so any boots child reaches MatchClothCommodity unless
                // the branch above caught it. Other garments qualify only if they are neither the
                // chosen clone nor the bare "cloth" base. Destroy inside the helper is deferred to
                // the end of the frame, so this enumeration is not disturbed.
                MatchClothCommodity(t, c_belongto, str, c_id_c_g_id);
            }
        }
        // The helper removed the chosen id from the map; it is re-added here. Ids queued in
        // longC_ids are dropped only now, because removing from a Dictionary while it is being
        // enumerated throws.
        if (!SingleMode<User>.Instance.c_idTocc_id.ContainsKey(c_id_c_g_id))
        {
            SingleMode<User>.Instance.c_idTocc_id.Add(c_id_c_g_id, c_belongto.ToString());
        }
        foreach (var item in SingleMode<User>.Instance.longC_ids)
        {
            SingleMode<User>.Instance.c_idTocc_id.Remove(item);
        }

        // Only category 10 with prefix "hat" acts here: it hides every child whose name starts
        // with "hair".
        switch (c_belongto)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                if (str == "hat")
                {
                    foreach (Transform t in SingleMode<User>.Instance.human.transform)
                    {
                        if (t.name.StartsWith("hair"))
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case 11:
                break;
            case 12:
                break;
            default:
                break;
        }


        //调用完了立即清除当前的ID,避免删除万后又删除了时间最小的
        if (SingleMode<User>.Instance.longC_ids.Count >= 1)
        {
            // Empties the removal queue so the next call starts with no pending ids.
            SingleMode<User>.Instance.longC_ids.RemoveRange(0, SingleMode<User>.Instance.longC_ids.Count);
        }

//2021.5.2，需求班门弄斧，胸部若裸露则胸部变成大白纹理
SkinnedMeshRenderer skinnedMeshRenderer = SingleMode<GetUserFace>.Instance.humanbody.GetComponent<SkinnedMeshRenderer>();
        // Renderer.materials returns the renderer's own material instances, and slot 1 must exist.
        // Its main texture is the one swapped, and isHaveFace selects the "dress" variant of each
        // texture.
        Material[] materials = skinnedMeshRenderer.materials;
        // For underwear, c_4_belongto picks the texture: 1 loads Up, 2 Down, 3 UpDown and 4 the
        // plain body. For example, 3 with isHaveFace loads "Textures/bodymalldressUpDown". Values
        // outside 1–4 leave the texture as it was, and every other garment category resets the
        // plain body texture.
        if (c_belongto == 4)
        {
            switch (c_4_belongto)
            {
                case 1:
                    if (SingleMode<GetUserFace>.Instance.isHaveFace)
                    {
                        materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressUp");
                    }
                    else
                    {
                        materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymallUp");
                    }
                    break;
                case 2:
                    if (SingleMode<GetUserFace>.Instance.isHaveFace)
                    {
                        materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressDown");
                    }
                    else
                    {
                        materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymallDown");
                    }
                    break;
                case 3:
                    if (SingleMode<GetUserFace>.Instance.isHaveFace)
                    {
                        materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressUpDown");
                    }
                    else
                    {
                        materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymallUpDown");
                    }
                    break;
                case 4:
                    if (SingleMode<GetUserFace>.Instance.isHaveFace)
                    {
                        materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
                    }
                    else
                    {
                        materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            if (SingleMode<GetUserFace>.Instance.isHaveFace)
            {
                materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
            }
            else
            {
                materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
            }
        }

    }
    /// <summary>
    /// 对应服装栏和商品服饰共用降低代码冗余
    /// </summary>
    private void MatchClothCommodity(Transform oldItem, int c_belongto, string str, long c_id_c_g_id)
    {
        //每次点击当前200的时候，首先获取拿到当前库里是否有和自己的名字相同的，如果名字相同就不过去
        //名字不相同则销毁
        SingleMode<User>.Instance.c_idTocc_id.Remove(c_id_c_g_id);
        // The new id was removed from the map just above, so only earlier entries are compared;
        // MatchCloth adds it back afterwards. For a top, the old top, suit and underwear clones
        // are destroyed, while bottoms and slippers may be shown again.
        if (c_belongto == 1)//上装，则下装需要还原，以及遍历身上如果有下装的还原
        {
            //如果当前从属是1，且存在上装，下装的情况下才去判断，因为上装展示当前有下装直接退出则可
            //如果存在上装，那么之前的上装的ID一定会在库里记录着，这儿删之前的就行
            //当前状态是否是套装状态
            bool isSuteState = false;
            // ckey ends as the key visited last and cValue as its category. Both stay at -1 and
            // empty when fewer than two items are recorded. isSuteState becomes true when any
            // recorded item is a slipper (category 12).
            long ckey = -1;
            string cValue = string.Empty;
            if (SingleMode<User>.Instance.c_idTocc_id.Count >= 2)
            {
                foreach (var item in SingleMode<User>.Instance.c_idTocc_id)
                {
                    if (item.Value == "12")//存在并且判断是否为展现出来的状态，展现的状态恢复
                    {
                        isSuteState = true;
                    }
                    ckey = item.Key;
                }
                // Indexing with ckey cannot miss, because the key was just read from the same map.
                cValue = SingleMode<User>.Instance.c_idTocc_id[ckey];
            }
            // Destroyed keys go to longC_ids instead of being removed here, because this loop is
            // enumerating c_idTocc_id.
            foreach (var item in SingleMode<User>.Instance.c_idTocc_id)
            {
                if (item.Value == "1")
                {
                    if (oldItem.name.StartsWith(str + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);

                        //移动过后自动清理报的错误
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "2")
                {
                    //恢复
                    if (isSuteState)
                    {
                        // With a slipper recorded, a bottom comes back only if the last-visited
                        // entry is itself a bottom; without one, any recorded bottom's clone is
                        // shown again. For example, entries {10:"2", 11:"12"} with 11 visited last
                        // give cValue "12", so bottom 10 stays hidden.
                        if (item.Value == cValue)//是套装状态,&&套装大于2个or下装大于1才能，回复之前下装的状态，也就是逻辑是当前套状态下上下都有才可以逻辑不同了
                        {
                            //是套装状态
                            string str2 = "clothbottoms";
                            if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                            {
                                oldItem.gameObject.SetActive(true);
                            }
                        }
                    }
                    else//下装恢复已经被脱掉的下装
                    {
                        //非套装状态
                        string str2 = "clothbottoms";
                        if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                        {
                            oldItem.gameObject.SetActive(true);
                        }
                    }
                }
                else if (item.Value == "3")
                {
                    // Earlier suits and underwear are destroyed outright rather than hidden, and
                    // their ids are queued so MatchCloth drops them from the map.
                    string str2 = "clothsuit";
                    if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "4")
                {
                    string str2 = "clothunderwear";
                    if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "12")
                {
                    // A slipper is shown again under the same last-visited rule as bottoms.
                    if (isSuteState && item.Value == cValue)
                    {
                        string str2 = "boots";
                        if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                        {
                            oldItem.gameObject.SetActive(true);
                        }
                    }
                }
            }
            // FreeMemoryImmediately runs once per helper call, which means once for each
            // conflicting child MatchCloth passes in.
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }
        else if (c_belongto == 2)//下装
        {
            // For bottoms, a hidden top is shown again. Earlier bottoms, suits, underwear and
            // slippers are destroyed, and their ids are queued.
            foreach (var item in SingleMode<User>.Instance.c_idTocc_id)
            {
                if (item.Value == "1")
                {
                    string str2 = "clothuppers";
                    if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                    {
                        oldItem.gameObject.SetActive(true);
                    }
                }
                else if (item.Value == "2")
                {
                    string str2 = "clothbottoms";
                    if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "3")
                {
                    string str2 = "clothsuit";
                    if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "4")
                {
                    string str2 = "clothunderwear";
                    if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "12")
                {
                    string str2 = "boots";
                    if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                        //移动过后自动清理报的错误
                    }
                }
            }
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }
        else if (c_belongto == 3)//套装是上下都替换
        {
            // For a suit, any passed child whose name ends with a recorded id plus "(Clone)" is
            // destroyed, whatever that id's category, so tops, bottoms and slippers all go.
            foreach (var item in SingleMode<User>.Instance.c_idTocc_id)
            {
                if (oldItem.name.EndsWith(item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                }
            }
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }
        else if (c_belongto == 4)//内衣，同样的会对下装上装有影响，需要恢复
        {
            // Underwear follows the same rule as suits: the clone of any recorded id is destroyed
            // and queued.
            foreach (var item in SingleMode<User>.Instance.c_idTocc_id)
            {
                if (oldItem.name.EndsWith(item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                }
            }
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }
    }
    /// <summary>
    /// 其他类型的匹配
    /// </summary>
    private void MatchOther(string str, long c_id_c_g_id, int c_belongto)
    {
        // humanbody needs a SkinnedMeshRenderer with at least two materials. The plain body
        // texture is restored only when no underwear child is present, so an underwear texture set
        // by MatchCloth survives accessory changes.
        SkinnedMeshRenderer skinnedMeshRenderer = SingleMode<GetUserFace>.Instance.humanbody.GetComponent<SkinnedMeshRenderer>();
        Material[] materials = skinnedMeshRenderer.materials;

        bool isClothunderwear = false;
        foreach (Transform t in SingleMode<User>.Instance.human.transform)
        {
            //单独匹配内衣
            if (t.name.StartsWith("clothunderwear"))
            {
                isClothunderwear = true;
                break;
            }
        }
        // For shoes, Substring(0, 5) of every shoe prefix is "shoes", so every shoe height and
        // every slipper is hidden first.
        if (c_belongto == 5 || c_belongto == 6 || c_belongto == 7)//脚上穿的东西
        {
            if (SingleMode<GetUserFace>.Instance.isHaveFace)
            {
                if (!isClothunderwear)
                {
                    materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
                }
            }
            else
            {
                if (!isClothunderwear)
                {
                    materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
                }
            }

            //把原始的隐藏掉（脚上）、
            foreach (Transform t in SingleMode<User>.Instance.human.transform)
            {
                //原本穿着的需要隐藏掉脚上的东西
                if (t.name.StartsWith(str.Substring(0, 5)) || t.name.StartsWith("boots"))
                {
                    t.gameObject.SetActive(false);
                }
            }
            //展现当前该
            foreach (Transform t in SingleMode<User>.Instance.human.transform)
            {
                //正常情况应该需要尺码的，暂时为了查看效果才这么写
                if (t.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                {
                    t.gameObject.SetActive(true);
                }
                else if (t.name.StartsWith(str.Substring(0, 5)) && t.name != (str + c_id_c_g_id + "(Clone)")|| t.name.StartsWith("boots"))
                {
                    // Destroy takes effect at the end of the frame, so deleting inside this
                    // foreach does not break the loop.
                    Destroy(t.gameObject);
                }
            }
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }
        else //非脚上的东西
        {
            // Non-shoe accessories use the same texture rule as shoes.
            if (SingleMode<GetUserFace>.Instance.isHaveFace)
            {
                if (!isClothunderwear)
                {
                    materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
                }
            }
            else
            {
                if (!isClothunderwear)
                {
                    materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
                }
            }

            //包包隐藏掉原始的包包
            foreach (Transform t in SingleMode<User>.Instance.human.transform)
            {
                // Accessories match on their full prefix, so only the same kind is replaced. A new
                // hat hides and destroys older hats but leaves sunglasses and bags alone.
                if (t.name.StartsWith(str))
                {
                    t.gameObject.SetActive(false);
                }
            }
            //展现当前该
            foreach (Transform t in SingleMode<User>.Instance.human.transform)
            {
                //正常情况应该需要尺码的，暂时为了查看效果才这么写
                if (t.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                {
                    t.gameObject.SetActive(true);
                }
                else if (t.name.StartsWith(str) && t.name != (str + c_id_c_g_id) && t.name != (str))
                {
                    Destroy(t.gameObject);
                }
            }
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }

        // Hats reach the avatar through this method from ShowOrHide. Category 10 with prefix "hat"
        // also hides every child starting with "hair".
        switch (c_belongto)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                if (str == "hat")
                {
                    foreach (Transform t in SingleMode<User>.Instance.human.transform)
                    {
                        if (t.name.StartsWith("hair"))
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Slippers (category 12) get their own pass: the plain body texture is restored even when
    /// underwear is worn, and most garments are hidden, but tops stay visible.
    /// </summary>
    private void MatchBoots(string str, long c_id_c_g_id, int c_belongto)
    {
        SkinnedMeshRenderer sm1 = SingleMode<GetUserFace>.Instance.humanbody.GetComponent<SkinnedMeshRenderer>();
        Material[] mats1 = sm1.materials;
        if (SingleMode<GetUserFace>.Instance.isHaveFace)
        {
            mats1[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
        }
        else
        {
            mats1[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
        }
        // final is "boots". The condition below reads boots… or (cloth… but not clothuppers…) or
        // shoes…, so bottoms, suits, underwear, the base "cloth" child and every shoe are hidden.
        SingleMode<GetUserFace>.Instance.final = str.Substring(0, 5);
        foreach (Transform t in SingleMode<User>.Instance.human.transform)
        {
            //原本穿着的需要隐藏掉鞋类型
            if (t.name.StartsWith(SingleMode<GetUserFace>.Instance.final) || (t.name.StartsWith("cloth") && !t.name.StartsWith("clothuppers") || t.name.StartsWith("shoes")))
            {
                t.gameObject.SetActive(false);
            }
        }

        //需要开启的TEE显示
        foreach (Transform t in SingleMode<User>.Instance.human.transform)
        {
            // The chosen slipper clone is shown. Every other boots… child except the bare "boots"
            // one goes to MatchBootsCommodity.
            if (t.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
            {
                t.gameObject.SetActive(true);
            }
            //注意多余的需要销毁，由于序列化单例是保存了之前的数据，所以会对之前新建的东西有保留
            else if (t.name.StartsWith(SingleMode<GetUserFace>.Instance.final) && t.name != (str + c_id_c_g_id + "(Clone)") && t.name != (SingleMode<GetUserFace>.Instance.final))
            {
                MatchBootsCommodity(t, c_belongto, str, c_id_c_g_id);
            }
        }

        // Same map upkeep as MatchCloth: the chosen id is re-added, then the ids queued by the
        // helper are removed outside its loop.
        if (!SingleMode<User>.Instance.c_idTocc_id.ContainsKey(c_id_c_g_id))
        {
            SingleMode<User>.Instance.c_idTocc_id.Add(c_id_c_g_id, c_belongto.ToString());
        }
        foreach (var item in SingleMode<User>.Instance.longC_ids)
        {
            SingleMode<User>.Instance.c_idTocc_id.Remove(item);
        }

        // Nothing here acts for category 12; only a hat prefix would hide hair.
        switch (c_belongto)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                if (str == "hat")
                {
                    foreach (Transform t in SingleMode<User>.Instance.human.transform)
                    {
                        if (t.name.StartsWith("hair"))
                        {
                            t.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case 11:
                break;
            case 12:
                break;
            default:
                break;
        }


        //调用完了立即清除当前的ID,避免删除万后又删除了时间最小的
        if (SingleMode<User>.Instance.longC_ids.Count >= 1)
        {
            // Clears the removal queue for the next call.
            SingleMode<User>.Instance.longC_ids.RemoveRange(0, SingleMode<User>.Instance.longC_ids.Count);
        }

    }

    private void MatchBootsCommodity(Transform oldItem, int c_belongto, string str, long c_id_c_g_id)
    {
        //每次点击当前200的时候，首先获取拿到当前库里是否有和自己的名字相同的，如果名字相同就不过去
        //名字不相同则销毁
        SingleMode<User>.Instance.c_idTocc_id.Remove(c_id_c_g_id);
        foreach (var item in SingleMode<User>.Instance.c_idTocc_id)
        {
            // Garment entries are compared against their cloth prefixes; a recorded top's clone is
            // shown again.
            if (item.Value == "1")
            {
                string str2 = "clothuppers";
                if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                {
                    oldItem.gameObject.SetActive(true);
                }
            }
            else if (item.Value == "2")
            {
                string str2 = "clothbottoms";
                if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                }
            }
            else if (item.Value == "3")
            {
                string str2 = "clothsuit";
                if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                }
            }
            else if (item.Value == "4")
            {
                string str2 = "clothunderwear";
                if (oldItem.name.StartsWith(str2 + item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                }
            }
            else if (item.Value == "12")
            {
                // Recorded slippers are matched with str, which is "boots" on this path. The old
                // slipper's clone is destroyed, and its id is queued for MatchBoots to drop from
                // the map.
                if (oldItem.name.StartsWith(str + item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    //移动过后自动清理报的错误
                }
            }
        }
        // Runs once for each slipper child MatchBoots passes in.
        SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
    }

    /// <summary>
    /// 商品展示最主要的方法
    /// </summary>
    public void ShowOrHide(long c_id_c_g_id, int c_belongto, int c_4_belongto)
    {
        // Same category-to-prefix table as DownloadCloth; unmapped categories leave str empty.
        string str = string.Empty;
        switch (c_belongto)
        {
            case 1:
                str = "clothuppers";
                break;
            case 2:
                str = "clothbottoms";
                break;
            case 3:
                str = "clothsuit";
                break;
            case 4:
                str = "clothunderwear";
                break;
            case 5:
                str = "shoeslow";
                break;
            case 6:
                str = "shoesmiddle";
                break;
            case 7:
                str = "shoeshigh";
                break;
            case 8:
                str = "bag";
                break;
            case 9:
                str = "sunglasses";
                break;
            case 10:
                str = "hat";
                break;
            case 11:
                str = "goods";
                break;
            case 12:
                str = "boots";
                break;
            default:
                break;
        }
        // Matching happens only when the id is in commodityXianIDs, which DownloadCloth ensures
        // before every call. Otherwise only the trim at the end runs.
        if (SingleMode<User>.Instance.commodityXianIDs.Contains(c_id_c_g_id))
        {
            //点击展现，先展示物品
            if (c_belongto == 8)
            {
                // Bag: the plain body texture is restored and all bags are hidden. The chosen bag
                // clone is then shown and every other bag child destroyed, the avatar root is
                // shown, and the other-category root is hidden.
                SkinnedMeshRenderer sm = SingleMode<GetUserFace>.Instance.humanbody.GetComponent<SkinnedMeshRenderer>();
                Material[] mats1 = sm.materials;
                if (SingleMode<GetUserFace>.Instance.isHaveFace)
                {
                    mats1[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
                }
                else
                {
                    mats1[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
                }

                foreach (Transform t in SingleMode<User>.Instance.human.transform)
                {
                    if (t.name.StartsWith(str))
                    {
                        t.gameObject.SetActive(false);
                    }
                }

                foreach (Transform t in SingleMode<User>.Instance.human.transform)
                {
                    if (t.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                    {
                        t.gameObject.SetActive(true);
                    }
                    else if (t.name.StartsWith(str) && t.name != (str + c_id_c_g_id + "(Clone)"))
                    {
                        Destroy(t.gameObject);
                    }
                }
                SingleMode<ShowEveryMessage>.Instance.HideToolTipLoadingAndLoadingOther();
                SingleMode<GetUserFace>.Instance.rolewoman.SetActive(true);
                SingleMode<GetUserFace>.Instance.other.SetActive(false);

                //detroy掉多余的衣服,有几件，或者个数为1则退出该方法
                int count = 0;
                // Instantiating the same id again can leave two children with the same name. When
                // more than one exists, the first in sibling order is removed; that is normally
                // the older one, since new models are appended last.
                foreach (Transform item in SingleMode<User>.Instance.human.transform)
                {
                    if (item.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                    {
                        count += 1;
                    }
                }
                if (count > 1)
                {
                    foreach (Transform item in SingleMode<User>.Instance.human.transform)
                    {
                        if (item.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                        {
                            // DestroyImmediate removes the object at once rather than at the end
                            // of the frame. The hierarchy being enumerated changes, so the loop
                            // must break right after.
                            DestroyImmediate(item.gameObject);
                            break;
                        }
                    }
                }

                SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
            }
            else if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other)
            {
                // The other category works on User.other instead of the avatar, with final set to
                // the full prefix. The chosen clone is shown, same-prefix siblings are destroyed,
                // and the duplicate check below runs on this root.
                SingleMode<GetUserFace>.Instance.final = str;
                foreach (Transform t in SingleMode<User>.Instance.other.transform)
                {
                    //原本穿着的需要隐藏掉衣服类型
                    if (t.name.StartsWith(SingleMode<GetUserFace>.Instance.final))
                    {
                        t.gameObject.SetActive(false);
                    }
                }

                foreach (Transform t in SingleMode<User>.Instance.other.transform)
                {
                    if (t.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                    {
                        t.gameObject.SetActive(true);
                    }
                    //注意多余的需要销毁，由于序列化单例是保存了之前的数据，所以会对之前新建的东西有保留
                    else if (t.name.StartsWith(SingleMode<GetUserFace>.Instance.final) && t.name != (str + c_id_c_g_id + "(Clone)"))
                    {
                        Destroy(t.gameObject);
                    }
                }
                SingleMode<ShowEveryMessage>.Instance.HideToolTipLoadingAndLoadingOther();
                // Shows the other-category root and hides the avatar; the bag and default branches
                // do the reverse.
                SingleMode<GetUserFace>.Instance.other.SetActive(true);
                SingleMode<GetUserFace>.Instance.rolewoman.SetActive(false);

                //detroy掉多余的衣服,有几件，或者个数为1则退出该方法
                int count2 = 0;
                foreach (Transform item in SingleMode<User>.Instance.other.transform)
                {
                    if (item.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                    {
                        count2 += 1;
                    }
                }

                if (count2 > 1)
                {
                    foreach (Transform item in SingleMode<User>.Instance.other.transform)
                    {
                        if (item.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                        {
                            DestroyImmediate(item.gameObject);
                            break;
                        }
                    }
                }
                SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
            }
            else
            {
                // Garments 1–4 go to MatchCloth and slippers (12) to MatchBoots. Shoes,
                // sunglasses, hats and goods (5–7, 9–11) go to MatchOther.
                if (c_belongto <= 4)//匹配上装下装
                {
                    MatchCloth(str, c_id_c_g_id, c_belongto, c_4_belongto);
                }
                else if (c_belongto == 12)
                {
                    //拖鞋特殊处理
                    MatchBoots(str, c_id_c_g_id, c_belongto);
                }
                else//匹配鞋子之类的配饰
                {
                    MatchOther(str, c_id_c_g_id, c_belongto);
                }

                // Tooltips are cleared only after matching, so the loading indicator stays up
                // while children are rearranged.
                SingleMode<ShowEveryMessage>.Instance.HideToolTipLoadingAndLoadingOther();
                SingleMode<GetUserFace>.Instance.rolewoman.SetActive(true);
                SingleMode<GetUserFace>.Instance.other.SetActive(false);

                //detroy掉多余的衣服,有几件，或者个数为1则退出该方法
                int count = 0;
                // Same duplicate-clone cleanup as the bag branch, run on the avatar.
                foreach (Transform item in SingleMode<User>.Instance.human.transform)
                {
                    if (item.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                    {
                        count += 1;
                    }
                }
                //点击重复下载不会出现下载问题
                if (count > 1)
                {
                    foreach (Transform item in SingleMode<User>.Instance.human.transform)
                    {
                        if (item.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                        {
                            DestroyImmediate(item.gameObject);
                            break;
                        }
                    }
                }
            }

        }
        // Drops every entry except the last; for example, [7, 12, 31] becomes [31]. DownloadCloth
        // appends ids at the end, so only the most recent id stays marked, and any earlier item is
        // downloaded again on its next click. The list must hold at least one entry, since an
        // empty list would give RemoveRange a count of -1.
        SingleMode<User>.Instance.commodityXianIDs.RemoveRange(0, SingleMode<User>.Instance.commodityXianIDs.Count - 1);
    }
    //每次点击时候之前的列清除掉
}
