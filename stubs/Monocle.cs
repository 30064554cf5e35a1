// Stand-in for the game's engine: only what the mod calls.
// Nothing is rendered: a texture keeps its draw calls in a list.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Monocle;

public class Scene
{
}

public class Camera
{
    public float X, Y;
}

public static class Engine
{
    public static float DeltaTime = 1f / 60f;
}

public class MTexture
{
    public float ScaleFix = 1;
    public readonly List<(Vector2 Position, Color Color, Vector2 Scale, float Rotation)> Drawn = new();

    public void DrawCentered(Vector2 position, Color color, Vector2 scale, float rotation)
    {
        Drawn.Add((position, color, scale, rotation));
    }
}

public static class Draw
{
    public static readonly MTexture Pixel = new();
}

public class Atlas
{
    // No art is loaded: each path gets a blank placeholder.
    public MTexture this[string path] => new MTexture();
}

public static class Calc
{
    public static Random Random = new();

    public static float NextFloat(this Random random, float max) => (float)random.NextDouble() * max;

    public static float Range(this Random random, float min, float max) => min + random.NextFloat(max - min);

    public static Vector2 AngleToVector(float angle, float length) => new Vector2(MathF.Cos(angle), MathF.Sin(angle)) * length;

    public static float Approach(float value, float target, float maxMove) => MathHelper.Clamp(target, value - maxMove, value + maxMove);

    public static Color HexToColor(string hex)
    {
        int rgb = Convert.ToInt32(hex, 16);
        return new Color(rgb >> 16 & 255, rgb >> 8 & 255, rgb & 255);
    }
}
