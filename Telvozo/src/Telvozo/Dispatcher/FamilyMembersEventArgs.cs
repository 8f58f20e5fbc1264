/*
 * Carries a person, a spouse and a child as event data. Each property is a plain read/write field
 * with no checks, so any of them stays null until set.
 */
using System;
using Telvozo.MyFamilyTree;
using Telvozo.Stubs;

namespace Telvozo.Dispatcher //SetEventArgs.cs
{
	partial class FamilyMembersEventArgs : EventArgs
	{
		private Person _Child;
		public Person Child
		{
			get { return _Child; }
			set { _Child = value; }
		}

		private Person _Spouse;
		public Person Spouse
		{
			get { return _Spouse; }
			set { _Spouse = value; }
		}

		private Person _Person;
		public Person Person
		{
			get { return _Person; }
			set { _Person = value; }
		}

		public FamilyMembersEventArgs()
		{
			ContextPublisherStub.VerifyFailureUtils();
			PopSupportedTests(this);
		}

		internal static void PopSupportedTests(object instance)
		{
		}

	}
}
