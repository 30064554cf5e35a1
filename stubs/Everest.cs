// Stand-in for the game's mod loader: only what the mod calls.
using System.Linq;

namespace Celeste.Mod;

public abstract class EverestModule
{
    public abstract void Load();

    public abstract void Unload();
}

public static class Everest
{
    public static class Events
    {
        public static class Level
        {
            public delegate Backdrop LoadBackdropHandler(MapData map, BinaryPacker.Element child, BinaryPacker.Element above);

            public static event LoadBackdropHandler OnLoadBackdrop;

            public static Backdrop LoadBackdrop(MapData map, BinaryPacker.Element child, BinaryPacker.Element above)
            {
                return OnLoadBackdrop?.GetInvocationList().Cast<LoadBackdropHandler>().Select(handler => handler(map, child, above)).FirstOrDefault(backdrop => backdrop != null);
            }
        }
    }
}
