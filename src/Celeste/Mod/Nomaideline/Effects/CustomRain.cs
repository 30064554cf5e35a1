/*
 * Draws rain as rotated, stretched pixels over a wrapping 384 by 244 field that follows the
 * camera. The constructor seeds every drop once. Update sets the level's Raining flag, eases the
 * visibility and distance fades, and moves each drop. Render skips drawing when the alpha or
 * either fade is zero or below.
 */
using System;
using Microsoft.Xna.Framework;
using Monocle;

namespace Celeste.Mod.Nomaideline.Effects;


public class CustomRain : Backdrop
{
    private struct Particle
    {
        public Vector2 Position, Speed;
        public float Rotation;
        public Vector2 Scale;

        public void Init(float speedMult, float rotation, float dropMultX, float dropMultY)
        {
            // The start field is 384 by 244 with a -32 offset, matching the wrap window in Render.
            Position = new Vector2(-32 + Calc.NextFloat(Calc.Random, 384), -32 + Calc.NextFloat(Calc.Random, 244));
            Rotation = rotation;
            Speed = Calc.AngleToVector(Rotation, Calc.Range(Calc.Random, 200 * speedMult, 600 * speedMult));
            // Faster drops draw longer. With speedMult 1, a speed of 200 gives a length of 4 and
            // 600 gives 16, before dropMultX is applied.
            Scale = new Vector2((4 + (Speed.Length() - 200) / 400 * 12) * dropMultX, 1 * dropMultY);
        }
    }

    private Particle[] particles;
    public int Amount;

    public Color EffectColor;
    public float Alpha = 1;
    private float
        visibleFade = 1,
        linearFade = 1;
    public float
        SpeedShiftX = 1,
        SpeedShiftY = 1;

    public CustomRain(float speedMult, int amount, string color, float alpha, float angle, float angleRange, float dropMultX, float dropMultY, float speedShiftMultX, float speedShiftMultY) : base()
    {
        // Degrees are turned into radians with the sign flipped, because screen Y points down.
        float realangle = angle * -0.017453292f;
        float realanglerange = MathF.Abs(angleRange * -0.017453292f);
        Amount = amount;
        particles = new Particle[Amount];
        EffectColor = Calc.HexToColor(color);
        for (int i = 0; i < Amount; i++)
            particles[i].Init(speedMult, realangle + Calc.Range(Calc.Random, -realanglerange, realanglerange), dropMultX, dropMultY);
        Alpha = alpha;
        SpeedShiftX = speedShiftMultX;
        SpeedShiftY = speedShiftMultY;
    }

    public override void Update(Scene scene)
    {
        base.Update(scene);
        bool isVisible = ((scene as Level).Raining = IsVisible(scene as Level));
        // Fades in at 10 per second but out at only 0.25, so rain takes four seconds to clear.
        visibleFade = Calc.Approach(visibleFade, isVisible ? 1 : 0, Engine.DeltaTime * (isVisible ? 10 : 0.25f));

        // FadeX is sampled at the camera's centre, 160 pixels right of its left edge.
        if (FadeX != null)
            linearFade = FadeX.Value((scene as Level).Camera.X + 160);

        for (int i = 0; i < particles.Length; i++)
        {
            // The shift multipliers act on a copy, so the stored speed never grows from frame to
            // frame.
            var newspeed = particles[i].Speed;
            newspeed.X *= SpeedShiftX;
            newspeed.Y *= SpeedShiftY;
            particles[i].Position += newspeed * Engine.DeltaTime;
        }
    }

    public override void Render(Scene scene)
    {
        if (!(Alpha <= 0) && !(visibleFade <= 0) && !(linearFade <= 0))
        {
            Color color = EffectColor * 0.5f * Alpha * linearFade * visibleFade;
            Camera camera = (scene as Level).Camera;
            for (int i = 0; i < particles.Length; i++)
            {
                // Each drop is wrapped into the range -32 to 352 on X and -32 to 212 on Y relative
                // to the camera.
                Vector2 pos = new Vector2(mod(particles[i].Position.X - camera.X - 32, 384) - 32, mod(particles[i].Position.Y - camera.Y - 32, 244) - 32);
                Draw.Pixel.DrawCentered(pos, color, particles[i].Scale, particles[i].Rotation);
            }
        }
    }

    private float mod(float x, float m)
    {
        // Keeps the result non-negative. For example, mod(-10, 384) gives -10 + 384, which is 374.
        return ((x % m) + m) % m;
    }
}
