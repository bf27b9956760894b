using UnityEngine;

/// <summary>
/// A pay line: its three wheels, and the path (start, middle, end) and colour of the particle that runs
/// along it.
/// </summary>
public class AmazonStar_LineInfo
{
    public int[] iLineSymbol;
    public Vector2 vec2PointStart;
    public Vector2 vec2PointMiddle;
    public Vector2 vec2PointEnd;
    public Color effectColor;

    public AmazonStar_LineInfo(int[] lineSymbol, Vector2 start, Vector2 middle, Vector2 end, Color color)
    {
        iLineSymbol = lineSymbol;
        vec2PointStart = start;
        vec2PointMiddle = middle;
        vec2PointEnd = end;
        effectColor = color;
    }
}
