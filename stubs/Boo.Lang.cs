// Stand-in for Boo.Lang, which the scripts name in `using Boo.Lang;` and no registry serves.
// Compiled into the game's own library, since an empty namespace only exists where it is compiled.
namespace Boo.Lang {}
