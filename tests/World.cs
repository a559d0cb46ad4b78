using System;
using System.IO;
using System.Linq;
using Start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh play session built by the start's own builder, with the server stand-in in the test's process.
public sealed class World : IDisposable
{
    public const string TestUser = "0123456789abcdef0123456789abcdef";
    public readonly StringWriter Output = new StringWriter();
    public readonly Host Host;

    public World(bool vip = false)
    {
        Host = new Host(Output);
        if (vip) Host.Server.SetVip(TestUser, true);
    }

    // The server stand-in can't be reached (nothing answers on port 1 of this machine), or can again.
    public void ServerUp(bool up) => UnityEngine.Networking.UnityWebRequest.serverAddress = up ? Host.Server.Address : "http://127.0.0.1:1/";

    public void Run(params string[] lines)
    {
        // Lines run one at a time, in the given order.
        foreach (var line in lines) Host.Run(line);
    }

    // The shop's message that opens the fitting room, or tries a commodity on.
    public void Shop(string commodity = "null", string name = "null", string user = TestUser) =>
        Run("android GetUserFace GetDressupUrlByCommodityID " + user + "&" + commodity + "&" + name, "wait 1");

    public GameObject Find(string path) => Host.Find(path);
    public T Get<T>(string path) => Find(path).GetComponent<T>();
    /// <summary>
    /// A missing object counts as hidden rather than throwing.
    /// </summary>
    public bool Shown(string path) => Find(path)?.activeInHierarchy == true;
    public string Tooltip => Shown("Canvas/Panel_ShowMessage") ? Get<UnityEngine.UI.Text>("Canvas/Panel_ShowMessage/Text").text : null;
    public string SaveTooltip => Shown("Canvas/Panel_ShowTakePhotoMessage") ? Get<UnityEngine.UI.Text>("Canvas/Panel_ShowTakePhotoMessage/Text").text : null;
    public SkinnedMeshRenderer Body => Get<SkinnedMeshRenderer>("rolewoman/human/humanbody");
    /// <summary>
    /// Reads the second material slot; null when it has no texture.
    /// </summary>
    public string BodyTexture => Body.materials[1].mainTexture?.name;
    public float Shape(SkinnedMeshRenderer r, string name) => r.GetBlendShapeWeight(r.sharedMesh.GetBlendShapeIndex(name));
    /// <summary>
    /// Direct children only, by their own active flag, so a hidden parent doesn't hide them here.
    /// </summary>
    public string[] Worn => Find("rolewoman/human").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();

    public void Dispose()
    {
        // Read before the host is disposed, so nothing logged while disposing is checked.
        var errors = UnityEngine.Debug.logs.Where(l => l.StartsWith("Error: ") || l.StartsWith("Exception: ")).ToList();
        Host.Dispose();
        // Asserted after disposal so a failure still frees the host.
        Assert.Empty(errors);
    }
}
