// The game's files import this namespace (using ConstDefine;) but use none of its types.
namespace ConstDefine
{
}
