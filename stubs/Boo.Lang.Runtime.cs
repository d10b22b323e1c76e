// Plain stand-in, not Boo.Lang: the empty namespace that Die.cs names; nothing in it is called.
namespace Boo.Lang.Runtime
{
}
