/*
 * Maps base blend-shape names on a skinned mesh to paired positive and negative shape indices,
 * then drives each pair from one signed value. Awake runs Initialize, which caches the shared mesh
 * and fills blendShapeDatabase, so ChangeBlendShapeValue needs Initialize to have run first. After
 * any change except "foot", the body's .plus/.less weights are copied onto clothing and skin
 * meshes under the user's human.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterCustomization : SingleMode<CharacterCustomization>
{
    public SkinnedMeshRenderer skm;
    private Mesh mesh;
    public string suffixMin = ".less";
    public string suffixMax = ".plus";
    /// <summary>
    /// The key is the shape name with its suffix removed and then trimmed; the first shape found
    /// for a key sets the entry.
    /// </summary>
    public Dictionary<string, BlendShapes> blendShapeDatabase = new Dictionary<string, BlendShapes>();
    void Awake()
    {
        Initialize();
    }
    /// <summary>
    /// skm must be assigned first. Calling this again only adds keys that are missing, so existing
    /// entries keep their indices.
    /// </summary>
    public void Initialize()
    {
        mesh = skm.sharedMesh;
        SaveBlendShapeDatabase();

    }
    void SaveBlendShapeDatabase()
    {
        var blendShapeNames = Enumerable.Range(0, mesh.blendShapeCount).Select(x => mesh.GetBlendShapeName(x)).ToList();
        for (int i = 0; i < blendShapeNames.Count; i++)
        {
            // Removes one suffix, checking the max suffix first, so "nose.plus" and "nose.less"
            // both become "nose".
            var name = (blendShapeNames[i].EndsWith(suffixMax) ? blendShapeNames[i].Remove(blendShapeNames[i].Length - suffixMax.Length) : blendShapeNames[i].EndsWith(suffixMin) ? blendShapeNames[i].Remove(blendShapeNames[i].Length - suffixMin.Length) : blendShapeNames[i]).Trim();

            var mirrorName = "";
            var postiveName = string.Empty;
            var negativeName = string.Empty;
            var postiveIndex = -1;
            var negativeIndex = -1;
            var hasMirror = false;
            // Example: with "nose.plus" at 0 and "nose.less" at 1, the first pass stores nose as
            // positive 0 and negative 1, and the second pass finds the key already present. A
            // suffixed shape with no partner keeps -1 on the missing side.
            if (blendShapeNames[i].EndsWith(suffixMax))
            {
                postiveName = blendShapeNames[i];
                postiveIndex = mesh.GetBlendShapeIndex(postiveName);
                mirrorName = name + suffixMin;
                if (blendShapeNames.Contains(mirrorName))
                {
                    hasMirror = true;
                }
                if (hasMirror)
                {
                    negativeName = mirrorName;
                    negativeIndex = mesh.GetBlendShapeIndex(negativeName);
                }
            }
            else if (blendShapeNames[i].EndsWith(suffixMin))
            {
                negativeName = blendShapeNames[i];
                mirrorName = name + suffixMax;
                negativeIndex = mesh.GetBlendShapeIndex(negativeName);
                if (blendShapeNames.Contains(mirrorName))
                {
                    hasMirror = true;
                }
                if (hasMirror)
                {
                    postiveName = mirrorName;
                    postiveIndex = mesh.GetBlendShapeIndex(postiveName);
                }
            }
            else
            {
                // A shape without a suffix gets the same index on both sides when its name is
                // already trimmed.
                negativeName = blendShapeNames[i];
                if (blendShapeNames.Contains(name))
                {
                    hasMirror = true;
                }
                negativeIndex = mesh.GetBlendShapeIndex(negativeName);
                if (hasMirror)
                {
                    postiveName = negativeName;
                    postiveIndex = mesh.GetBlendShapeIndex(postiveName);
                }
            }


            if (!blendShapeDatabase.ContainsKey(name))
            {
                blendShapeDatabase.Add(name, new BlendShapes(postiveIndex, negativeIndex));
            }

        }
    }
    /// <summary>
    /// Unknown names are ignored. The clamped value is split by sign: a value above zero weights
    /// the positive shape and zeroes the negative one, and zero or below weights the negative shape
    /// by the magnitude and zeroes the positive one. For example, -30 sets .less to 30 and .plus to
    /// 0.
    /// </summary>
    public void ChangeBlendShapeValue(string blendShapeName, float value)
    {
        if (!blendShapeDatabase.ContainsKey(blendShapeName))
        {
            return;
        }
        var current = blendShapeDatabase[blendShapeName];
        value = Mathf.Clamp(value, -100, 100);
        if (value > 0)
        {
            // "foot" writes the clamped value as-is to the positive index in both branches.
            if (blendShapeName == "foot")
            {
                skm.SetBlendShapeWeight(current.postiveIndex, value);
            }
            else
            {
                skm.SetBlendShapeWeight(current.postiveIndex, value);
                skm.SetBlendShapeWeight(current.negativeIndex, 0);
            }


        }
        else
        {
            if (blendShapeName == "foot")
            {
                skm.SetBlendShapeWeight(current.postiveIndex, value);
            }
            else
            {
                skm.SetBlendShapeWeight(current.negativeIndex, -value);
                skm.SetBlendShapeWeight(current.postiveIndex, 0);
            }
        }
        if (blendShapeName == "foot")
        {

        }
        else
        {
            // Re-syncs every suffixed shape on each matching mesh, not only the changed one, from
            // the body's current weights.
            foreach (Transform mod in User.Instance.human.transform)
            {

                if (mod.name.StartsWith("cloth") || mod.name.StartsWith("skin"))
                {
                    var verTemp = mod.GetComponent<SkinnedMeshRenderer>();
                    // Falls back to the first child's renderer only; if none is found, the object
                    // is hidden.
                    if (verTemp == null)
                    {
                        foreach (Transform item in mod)
                        {
                            verTemp = item.transform.GetComponent<SkinnedMeshRenderer>();
                            break;
                        }

                    }
                    if (verTemp != null)
                    {
                        var tempMesh = verTemp.sharedMesh;
                        var tempNames = Enumerable.Range(0, tempMesh.blendShapeCount).Select(x => tempMesh.GetBlendShapeName(x)).ToList();
                        for (int i = 0; i < tempNames.Count; i++)
                        {
                            // The base name must be a key in blendShapeDatabase, or the indexer
                            // throws KeyNotFoundException.
                            if (tempNames[i].EndsWith(".plus"))
                            {
                                verTemp.SetBlendShapeWeight(tempMesh.GetBlendShapeIndex(tempNames[i]), skm.GetBlendShapeWeight(blendShapeDatabase[tempNames[i].Remove(tempNames[i].Length - ".plus".Length)].postiveIndex));

                            }
                            if (tempNames[i].EndsWith(".less"))
                            {
                                verTemp.SetBlendShapeWeight(tempMesh.GetBlendShapeIndex(tempNames[i]), skm.GetBlendShapeWeight(blendShapeDatabase[tempNames[i].Remove(tempNames[i].Length - ".less".Length)].negativeIndex));

                            }
                        }
                    }
                    else
                    {
                        mod.gameObject.SetActive(false);
                    }

                }

            }

        }

    }
}
