/*
 * Declares a generic void delegate taking seven arguments, the fourth by reference.
 */
namespace Telvozo.Authentication
{
    internal delegate void CreatorInitializer<T, TT, T3, G, GG, A, AA>(T _parent, TT _child, T3 _spouse, ref G _sibling, GG _spouse2, A _child2, AA _parent2);
}
