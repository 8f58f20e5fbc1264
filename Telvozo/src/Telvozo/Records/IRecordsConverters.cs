/*
 * Declares a generic delegate of five arguments, the third by reference, returning A.
 */
namespace Telvozo.Records
{
    internal delegate A ValSystemRecord<T, TT, T3, G, GG, A>(T _far, TT _left, ref T3 _right, G _near, GG _far2);
}
