/*
 * Keeps a set of node containers that place each person's node on a chart, and finds them by
 * person identity, optionally narrowed by row and group. A nullable display day is stored here and
 * copied to every node in the set whenever it changes. Resetting empties the set and sets the day
 * to today without touching any node. Two further doubles are stored behind overridable get and
 * set pairs. Lookups scan the whole set, and because a HashSet has no defined order, the match
 * returned is arbitrary when several containers share a person.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MyFamilyTree.Identifiers;

internal class ChartLogicBase
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal bool ContainsPerson(global::Telvozo.MyFamilyTree.Person person)
	{
		// The person must not be null, because person.Id is read here without a null check, unlike
		// in GetNodeContainer.
		return GetNodes().Any(IsSamePerson);
		bool IsSamePerson(global::Telvozo.MyFamilyTree.NodeContainer container)
		{
			return container.Node.Person.Id.Equals(person.Id);
		}
	}

	/// <summary>
	/// A null value means no display day is set. Nullable comparison in SetDisplayDay treats null
	/// and null as equal.
	/// </summary>
	private double? m_DisplayDay;

	/// <summary>
	/// The set instance is never replaced, so everything that receives it from GetNodes shares and
	/// can change this same collection.
	/// </summary>
	private readonly HashSet<global::Telvozo.MyFamilyTree.NodeContainer> m_Containers = new HashSet<global::Telvozo.MyFamilyTree.NodeContainer>();

	private double m_PrimaryValue;

	private double m_SecondaryValue;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	public HashSet<global::Telvozo.MyFamilyTree.NodeContainer> GetNodes()
	{
		return m_Containers;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	public double? GetDisplayDay()
	{
		return m_DisplayDay;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	public void SetDisplayDay(double? displayDay)
	{
		// The nodes are updated only when the value really changes. Setting 5.0 twice in a row
		// updates them once, and going from null to 5.0 counts as a change.
		if (m_DisplayDay != displayDay)
		{
			m_DisplayDay = displayDay;
			foreach (global::Telvozo.MyFamilyTree.NodeContainer item in GetNodes())
			{
				// Each node in the set receives the stored value, so after the call they all agree
				// with m_DisplayDay.
				item.Node.DisplayDay = m_DisplayDay;
			}
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	public virtual double VisitGenericCode()
	{
		return m_PrimaryValue;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	public virtual void ValidateGenericCode(double value)
	{
		m_PrimaryValue = value;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	public virtual double ChangeGenericCode()
	{
		return m_SecondaryValue;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[System.Runtime.CompilerServices.SpecialName]
	public virtual void StartGenericCode(double value)
	{
		m_SecondaryValue = value;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal global::Telvozo.MyFamilyTree.Node GetNode(global::Telvozo.MyFamilyTree.Person person)
	{
		// Returns null when no container holds this person.
		return GetNodeContainer(person)?.Node;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal global::Telvozo.MyFamilyTree.NodeContainer GetNodeContainer(global::Telvozo.MyFamilyTree.Person person)
	{
		return GetNodes().FirstOrDefault(IsSamePerson);
		bool IsSamePerson(global::Telvozo.MyFamilyTree.NodeContainer container)
		{
			// With a null person the argument becomes null, so whether anything matches depends on
			// how the Id type's Equals treats null.
			return container.Node.Person.Id.Equals(person?.Id);
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal global::Telvozo.MyFamilyTree.NodeContainer GetNodeContainer(global::Telvozo.MyFamilyTree.Person person, global::Telvozo.MyFamilyTree.LocationElement row)
	{
		return GetNodes().FirstOrDefault(IsSamePersonAndRow);
		bool IsSamePersonAndRow(global::Telvozo.MyFamilyTree.NodeContainer container)
		{
			// The row must not be null, because row.Id is read directly. Rows match by Id, not by
			// reference.
			return container.Node.Person.Id.Equals(person?.Id) && container.Row.Id == row.Id;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal global::Telvozo.MyFamilyTree.NodeContainer GetNodeContainer(global::Telvozo.MyFamilyTree.Person person, global::Telvozo.MyFamilyTree.LocationElement row, global::Telvozo.MyFamilyTree.LocationElement group)
	{
		return GetNodes().FirstOrDefault(IsSamePersonRowAndGroup);
		bool IsSamePersonRowAndGroup(global::Telvozo.MyFamilyTree.NodeContainer container)
		{
			// The person, row and group must all match. The group, like the row, is read without a
			// null check.
			return container.Node.Person.Id.Equals(person?.Id) && container.Row.Id == row.Id && container.Group.Id == group.Id;
		}
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public virtual void SearchGenericPublisher()
	{
		// Clearing the shared set also empties it for any caller still holding the result of
		// GetNodes.
		GetNodes().Clear();
		// The date is set directly instead of through SetDisplayDay, so no box is updated.
		// This is harmless here because the set was just emptied.
		m_DisplayDay = global::Telvozo.Watchers.CalendarDateHelpers.Today();
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public Rect GetRect(global::Telvozo.MyFamilyTree.Person person)
	{
		// Rect.Empty is returned for a null person or a person with no container, so callers can
		// check IsEmpty.
		Rect result = Rect.Empty;
		if (person != null)
		{
			global::Telvozo.MyFamilyTree.NodeContainer nodeContainer = GetNodeContainer(person);
			if (nodeContainer != null)
			{
				// The position comes from the container's TopLeft, and the size from the node's
				// rendered ActualWidth and ActualHeight, which stay 0 until WPF has laid the node
				// out.
				result = new Rect(nodeContainer.TopLeft.X, nodeContainer.TopLeft.Y, nodeContainer.Node.ActualWidth, nodeContainer.Node.ActualHeight);
			}
		}
		return result;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public ChartLogicBase()
	{
	}
}
