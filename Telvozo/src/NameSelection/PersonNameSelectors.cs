/*
 * Adds no members of its own and takes all its behavior from Matching.PersonMatcher.
 */
using Telvozo.MyFamilyTree;
using Matching2;

namespace NameSelection
{
   internal class PersonNameSelectors : Matching.PersonMatcher
   {
   }
}
