/*
 * Draws a parallax texture that drifts at a fixed speed and, per axis, jumps back to a set
 * position after crossing a threshold. The constructor fills in the base backdrop's colour,
 * position, scroll, speed and alpha, and turns off its loop flags. Update runs the base update
 * first, then checks each enabled axis on its own.
 */
using Celeste;
using Microsoft.Xna.Framework;
using Monocle;

namespace Celeste.Mod.Nomaideline.Effects;

public class CustomParallaxPlanet : Parallax
{
    /// <summary>
    /// Position that an axis is reset to once it passes its threshold; X and Y are used
    /// independently.
    /// </summary>
    private readonly Vector2 NewBasePosition;
    private readonly bool LoopTresholdX, LoopTresholdY;
    private readonly float TresholdX, TresholdY;

    public CustomParallaxPlanet(MTexture texture, string color, float alpha, float X, float Y, float scale, float scrollX, float scrollY, float speedX, float speedY, bool loopTresholdX, bool loopTresholdY, float tresholdX, float tresholdY, float newPosX, float newPosY)
        : base(texture)
    {
        // Sets the scale on the shared texture object itself, not on this backdrop.
        texture.ScaleFix = scale;
        this.Color = Calc.HexToColor(color);
        this.Position.X = X;
        this.Position.Y = Y;
        this.Speed.X = speedX;
        this.Speed.Y = speedY;
        this.NewBasePosition = new Vector2(newPosX, newPosY);
        this.LoopTresholdX = loopTresholdX;
        this.LoopTresholdY = loopTresholdY;
        this.TresholdX = tresholdX;
        this.TresholdY = tresholdY;
        // Loop flags are turned off so any wrapping comes only from the threshold checks in
        // Update.
        LoopX = LoopY = false;
        Scroll.X = scrollX;
        Scroll.Y = scrollY;
        Alpha = alpha;
    }

    public override void Update(Scene scene)
    {
        base.Update(scene);
        // The direction of travel decides the crossing test. With Speed.X = 30, TresholdX = 400
        // and a new X of -100, the X position becomes -100 once it passes 400. With zero speed, no
        // reset happens.
        if (LoopTresholdX)
        {
            if (Speed.X > 0 && Position.X > TresholdX)
                Position.X = NewBasePosition.X;
            else if (Speed.X < 0 && Position.X < TresholdX)
                Position.X = NewBasePosition.X;
        }

        if (LoopTresholdY)
        {
            if (Speed.Y > 0 && Position.Y > TresholdY)
                Position.Y = NewBasePosition.Y;
            else if (Speed.Y < 0 && Position.Y < TresholdY)
                Position.Y = NewBasePosition.Y;
        }
    }
}
