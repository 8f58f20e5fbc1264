/*
 * Event data that carries up to three Person references (a person, a spouse and a child) as plain
 * get/set properties with no checks, so any the event raiser leaves unset reads back as null.
 */
using System;
using Telvozo.MyFamilyTree;

namespace FamilyTreeEvents
{
    /// <summary>
    /// Derives from EventArgs to fit the standard .NET event pattern, and is internal, so only its
    /// own assembly can use it.
    /// </summary>
    internal class PersonEventArgs : EventArgs
    {
        private Person child;

        private Person spouse;

        private Person person;

        public Person Child
        {
            get
            {
                return this.child;
            }
            set
            {
                this.child = value;
            }
        }

        public Person Spouse
        {
            get
            {
                return this.spouse;
            }
            set
            {
                this.spouse = value;
            }
        }

        public Person Person
        {
            get
            {
                return this.person;
            }
            set
            {
                this.person = value;
            }
        }
    }
}
