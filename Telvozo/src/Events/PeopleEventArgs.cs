/*
 * Event data that carries a collection of Person objects to event handlers.
 */
using System;
using System.Collections.Generic;
using Telvozo.MyFamilyTree;

namespace Events
{
  class PeopleEventArgs : EventArgs
  {
    public IEnumerable<Person> People {get;set;}
  }
}
