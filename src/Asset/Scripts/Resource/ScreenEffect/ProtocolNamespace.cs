// The program's own namespace of the game's network protocol messages; the screen-effect files import it ("using Protocol;") but use none of its types.
namespace Protocol
{
}
