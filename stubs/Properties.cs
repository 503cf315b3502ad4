// The start plays the engine's part (it makes the scenes' placeholder clips, fonts and shaders),
// and the tests reset and drive the stand-in, so both see its internal members.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Start")]
[assembly: InternalsVisibleTo("Game.Tests")]
