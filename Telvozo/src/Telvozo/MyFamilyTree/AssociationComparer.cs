/*
 * Decides whether two Association objects hold the same data, and produces hash codes that follow
 * the same fields. Type and PersonId are compared as strings. The citation and note lists go to
 * collection comparers that the constructor builds once and every later call reuses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using LiteDB;

namespace Telvozo.MyFamilyTree
{
	internal class AssociationComparer : ObjectBaseComparer<Association>
	{
		private ObjectCollectionComparer<Citation> citationsComparer;
		private ObjectCollectionComparer<Note> notesComparer;

		/// <summary>
		/// The method stops at the first field that differs, and a null on either side gives false.
		/// Both objects need non-null Citations and Notes wrappers, because their inner lists are
		/// read directly.
		/// </summary>
		public override bool Equals(Association a, Association b)
		{
			if (a == null)
            {
                return false;
            }

            if (b == null)
            {
                return false;
            }

			if (!StringExtensions.StringCompare(a.Type, b.Type, false))
			{
				return false;
			}

			if (!StringExtensions.StringCompare(a.PersonId, b.PersonId, false))
			{
				return false;
			}

			if (!citationsComparer.Equals(a.Citations.Citations, b.Citations.Citations))
            {
                return false;
            }

            if (!notesComparer.Equals(a.Notes.Notes, b.Notes.Notes))
			{
				return false;
			}

			return true;
		}

		public override int GetHashCode(Association a)
		{
			int typeHC;
			// Null and empty Type hash alike as 0, and PersonId below follows the same rule.
			if (!string.IsNullOrEmpty(a.Type))
            {
                typeHC = a.Type.GetHashCode();
            }
            else
            {
                typeHC = 0;
            }

            int personIdHC;
			if (!string.IsNullOrEmpty(a.PersonId))
            {
                personIdHC = a.PersonId.GetHashCode();
            }
            else
            {
                personIdHC = 0;
            }

			int nResult;

			// The hash starts from the fixed offset, mixes in the id, then each field in a fixed
			// order. The lists are hashed by the same comparers that Equals uses to judge them.
			nResult = FNVHash.Offset;
			GetIdHashCode(a, ref nResult);
			FNVHash.HashCombine(ref nResult, typeHC);
			FNVHash.HashCombine(ref nResult, personIdHC);
			FNVHash.HashCombine(ref nResult, this.citationsComparer.GetHashCode(a.Citations.Citations));
			FNVHash.HashCombine(ref nResult, this.notesComparer.GetHashCode(a.Notes.Notes));
			return nResult;
		}

		/// <summary>
		/// Equals and GetHashCode use both comparers without checking them, so they must be set up
		/// here.
		/// </summary>
		public AssociationComparer()
		{
			this.citationsComparer = new ObjectCollectionComparer<Citation>() { Comparer = new CitationComparer() };
			this.notesComparer = new ObjectCollectionComparer<Note>() { Comparer = new NoteComparer() };
		}
	}
}
