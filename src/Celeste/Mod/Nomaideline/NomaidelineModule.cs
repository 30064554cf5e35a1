/*
 * Adds a handler to the loader's backdrop event on Load and removes it on Unload. The handler
 * turns the mod's two styleground names into effect objects, reading every setting from the
 * element's attributes, with the listed defaults for any that are missing. Each Load adds one
 * subscription and each Unload removes one.
 */
using Celeste.Mod.Nomaideline.Effects;

namespace Celeste.Mod.Nomaideline;

// What the game's mod loader calls.
public class NomaidelineModule : EverestModule
{
    public override void Load()
    {
        Everest.Events.Level.OnLoadBackdrop += LoadBackdrop;
    }

    public override void Unload()
    {
        Everest.Events.Level.OnLoadBackdrop -= LoadBackdrop;
    }

    private Backdrop LoadBackdrop(MapData map, BinaryPacker.Element child, BinaryPacker.Element above)
    {
        // Lowering the name first means its letter case doesn't matter, so the tests'
        // Nomaideline/CustomRain still matches this case.
        switch (child.Name.ToLowerInvariant())
        {
            case "nomaideline/customrain":
                return new CustomRain(child.AttrFloat("speedMult", 1), child.AttrInt("amount", 100), child.Attr("color", "ffffff"), child.AttrFloat("alpha", 1),
                    child.AttrFloat("angle"), child.AttrFloat("angleRange"), child.AttrFloat("dropMultX", 1), child.AttrFloat("dropMultY", 1),
                    child.AttrFloat("speedShiftMultX", 1), child.AttrFloat("speedShiftMultY", 1));
            case "nomaideline/customparallaxplanet":
                return new CustomParallaxPlanet(GFX.Game[child.Attr("texture")], child.Attr("color", "ffffff"), child.AttrFloat("alpha", 1),
                    child.AttrFloat("x"), child.AttrFloat("y"), child.AttrFloat("scale", 1), child.AttrFloat("scrollX"), child.AttrFloat("scrollY"),
                    child.AttrFloat("speedX"), child.AttrFloat("speedY"), child.AttrBool("loopTresholdX"), child.AttrBool("loopTresholdY"),
                    child.AttrFloat("tresholdX"), child.AttrFloat("tresholdY"), child.AttrFloat("newPosX"), child.AttrFloat("newPosY"));
            default:
                // Returning null lets the event try any other handler for names this mod does not
                // own.
                return null;
        }
    }
}
