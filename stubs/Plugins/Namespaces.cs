// Stand-in for the third-party plug-ins' namespaces that the game's files only name in using-directives.
namespace PathologicalGames
{
}

namespace FixMath.NET
{
}
