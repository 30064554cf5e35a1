// The game's part: runs one styleground through the mod's module for ten frames.
using System;
using Celeste;
using Celeste.Mod;
using Celeste.Mod.Nomaideline;
using Monocle;

if (args.Length == 0)
{
    Console.WriteLine("usage: example NAME [key=value ...]");
    return 1;
}
var element = new BinaryPacker.Element { Name = args[0] };
// Each argument after the name must contain '='; only the text between the first and second '='
// becomes the value, and it is kept as a string.
foreach (string pair in args[1..])
    element.Attributes[pair.Split('=')[0]] = pair.Split('=')[1];
// The handler must be subscribed before the event is raised, or no handler answers and the result
// is null.
new NomaidelineModule().Load();
Backdrop backdrop = Everest.Events.Level.LoadBackdrop(new MapData(), element, null);
if (backdrop == null)
{
    Console.WriteLine($"no backdrop for {args[0]}");
    return 1;
}
var level = new Level();
var drawn = Draw.Pixel.Drawn;
for (int frame = 1; frame <= 10; frame++)
{
    // The shared pixel's list keeps every draw call, so it is cleared to count just this frame's
    // calls.
    drawn.Clear();
    backdrop.Update(level);
    backdrop.Render(level);
    string first = drawn.Count > 0 ? $", first at {drawn[0].Position} in {drawn[0].Color}" : "";
    Console.WriteLine($"frame {frame}: position {backdrop.Position}, raining {level.Raining}, drawn {drawn.Count}{first}");
}
return 0;
