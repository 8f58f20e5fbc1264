/*
 * Declares a generic void delegate of seven arguments, the third by reference, plus two
 * single-member enumerations.
 */
namespace Telvozo.Listeners
{
    internal delegate void RepositoryListener<T, TT, T3, G, GG, A, AA>(T _far, TT _left, ref T3 _right, G _near, GG _far2, A _left2, AA _right2);
    internal enum TemplateParameterKind
    {
        Default,
    }
    internal enum AdvisorTokenizer
    {
        None,
    }
}
