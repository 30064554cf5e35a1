// Stand-in for the game's own classes: only what the mod calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Xna.Framework;
using Monocle;

namespace Celeste;

public class Level : Scene
{
    public Camera Camera = new();
    public bool Raining;
}

public class Backdrop
{
    public Color Color;
    public Vector2 Position, Speed, Scroll;
    public bool LoopX, LoopY;
    public Fader FadeX;
    public bool Visible = true;

    // Ramps from FadeFrom at From to FadeTo at To; 1 outside them.
    public class Fader : List<(float From, float To, float FadeFrom, float FadeTo)>
    {
        public float Value(float x)
        {
            foreach (var ramp in this)
            {
                if (x >= ramp.From && x <= ramp.To)
                    return MathHelper.Lerp(ramp.FadeFrom, ramp.FadeTo, (x - ramp.From) / (ramp.To - ramp.From));
            }
            return 1;
        }
    }

    public virtual void Update(Scene scene)
    {
    }

    public virtual void Render(Scene scene)
    {
    }

    public bool IsVisible(Level level) => Visible;
}

public class Parallax : Backdrop
{
    public float Alpha = 1;

    /// <summary>
    /// This stub ignores the texture, unlike the game's Parallax, which keeps it for drawing.
    /// </summary>
    public Parallax(MTexture texture)
    {
    }

    public override void Update(Scene scene) => Position += Speed * Engine.DeltaTime;
}

public class MapData
{
}

public static class BinaryPacker
{
    public class Element
    {
        public string Name;
        public Dictionary<string, object> Attributes = new();

        public string Attr(string name, string defaultValue = "") => Get(name, defaultValue);

        public float AttrFloat(string name, float defaultValue = 0) => Get(name, defaultValue);

        public int AttrInt(string name, int defaultValue = 0) => Get(name, defaultValue);

        public bool AttrBool(string name, bool defaultValue = false) => Get(name, defaultValue);

        private T Get<T>(string name, T defaultValue) => Attributes.TryGetValue(name, out object value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
    }
}

public static class GFX
{
    public static readonly Atlas Game = new();
}
