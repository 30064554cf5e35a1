/*
 * Drives the module through the loader event and checks what the resulting backdrops draw and how
 * they move. Load builds an element from a one-line string and keeps the module subscribed only
 * for that call. Frame updates and renders against one shared Level and counts the calls recorded
 * by the stub pixel texture.
 */
using Celeste;
using Celeste.Mod;
using Celeste.Mod.Nomaideline;
using Microsoft.Xna.Framework;
using Monocle;
using Xunit;

namespace Nomaideline.Tests;

public class ModuleTests
{
    private readonly Level level = new();
    private readonly NomaidelineModule module = new();

    private Backdrop Load(string styleground)
    {
        // Splitting on both space and '=' gives name, key, value, key, value, and so on, so every
        // value stays a string.
        string[] words = styleground.Split(' ', '=');
        var element = new BinaryPacker.Element { Name = words[0] };
        for (int i = 1; i < words.Length; i += 2)
            element.Attributes[words[i]] = words[i + 1];
        module.Load();
        Backdrop backdrop = Everest.Events.Level.LoadBackdrop(new MapData(), element, null);
        module.Unload();
        return backdrop;
    }

    private int Frame(Backdrop backdrop)
    {
        Draw.Pixel.Drawn.Clear();
        backdrop.Update(level);
        backdrop.Render(level);
        return Draw.Pixel.Drawn.Count;
    }

    [Fact]
    public void RainDrawsInTheMapsColourAndFadesOutInFourSecondsOnceInvisible()
    {
        Backdrop rain = Load("nomaideline/customrain amount=3 color=3050ff");
        Assert.Equal(3, Frame(rain));
        Assert.True(level.Raining);
        // 3050ff is 48, 80, 255; every channel, alpha included, is expected at half of full
        // strength: 24, 40, 127, 127.
        Assert.Equal(new Color(24, 40, 127, 127), Draw.Pixel.Drawn[0].Color);
        rain.Visible = false;
        // Counting the two unchecked frames below, 240 hidden frames of 1/60 s (four seconds) pass
        // before the 241st draws nothing.
        for (int frame = 1; frame < 239; frame++)
            Assert.Equal(3, Frame(rain));
        Assert.False(level.Raining);
        Frame(rain);
        Frame(rain);
        Assert.Equal(0, Frame(rain));
    }

    [Fact]
    public void RainDrawsNothingAtAlphaZeroOrWhereFadeXIsZeroAtTheCameraCentre()
    {
        Assert.Equal(0, Frame(Load("Nomaideline/CustomRain alpha=0")));
        Backdrop rain = Load("Nomaideline/CustomRain");
        rain.FadeX = new Backdrop.Fader { (160, 320, 0, 1) };
        Assert.Equal(0, Frame(rain));
    }

    [Fact]
    public void RainDropsStayInTheFieldAndMoveBySpeedTimesShift()
    {
        Backdrop rain = Load("Nomaideline/CustomRain angle=-90 speedShiftMultY=0.5");
        Frame(rain);
        var before = Draw.Pixel.Drawn.ToArray();
        Frame(rain);
        for (int i = 0; i < 100; i++)
        {
            var drop = Draw.Pixel.Drawn[i];
            Assert.InRange(drop.Position.X, -32, 352);
            Assert.InRange(drop.Position.Y, -32, 212);
            float speed = 200 + (drop.Scale.X - 4) / 12 * 400;
            // Example: scale 10 gives speed 400, so at shift 0.5 one frame moves the drop 3.33
            // along Y. Adding 244, the field's height from -32 to 212, before taking the remainder
            // makes a drop that wrapped count the same.
            Assert.Equal(speed * 0.5f / 60, (drop.Position.Y - before[i].Position.Y + 244) % 244, 0.01f);
        }
    }

    [Theory]
    [InlineData("speedX=600 loopTresholdX=true tresholdX=25 newPosX=-10 speedY=-600 loopTresholdY=true tresholdY=-25 newPosY=10", 0)]
    [InlineData("speedX=600 tresholdX=25 loopTresholdY=true tresholdY=-1 newPosY=5", 40)]
    public void PlanetJumpsOnAnEnabledAxisPastTheThresholdInItsDirectionOfTravel(string attributes, float x)
    {
        Backdrop planet = Load("Nomaideline/CustomParallaxPlanet " + attributes);
        for (int frame = 0; frame < 4; frame++)
            planet.Update(level);
        // In the first case each frame moves 10, so X reaches 30, past 25, then restarts from -10
        // and ends at 0, and Y mirrors this. In the second case X runs on to 40.
        Assert.True(Vector2.Distance(new Vector2(x, 0), planet.Position) < 0.001f);
    }

    [Fact]
    public void UnknownNameOrUnloadedModuleLoadsNothing()
    {
        Assert.Null(Load("Nomaideline/Unknown"));
        Assert.Null(Everest.Events.Level.LoadBackdrop(null, new BinaryPacker.Element { Name = "Nomaideline/CustomRain" }, null));
    }
}
