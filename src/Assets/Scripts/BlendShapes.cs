/// <summary>
/// Holds two integer indices, postiveIndex and negativeIndex, set together by the constructor.
/// </summary>
public class BlendShapes
{
    public BlendShapes(int postiveIndex, int negativeIndex)
    {
        this.postiveIndex = postiveIndex;
        this.negativeIndex = negativeIndex;
    }

    public int postiveIndex { get; set; }

    public int negativeIndex { get; set; }
}
