using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telvozo.MyFamilyTree;
using DateConversion;

namespace FamilyTreeDates2{
	/// <summary>
	/// Holds the node logics and nodes of a group together with its display date and date range.
	/// </summary>
	internal class NodeDateModel {
		private double? displayDate;
		private readonly List<NodeLogic> nodeLogics;
		private readonly List<Node> nodes;
		private double earliestDate;
		private double latestDate;
		private int nodeCount;

		internal List<NodeLogic> GetNodeLogics(){
			return nodeLogics;
		}

		internal List<Node> GetNodes(){
			return nodes;
		}

		/// <summary>
		/// Date shown for the nodes of this group. Changing it passes the new value on to every node.
		/// </summary>
		public double? DisplayDate { get { return displayDate; } set { if(displayDate != value){ displayDate = value;
				// Null entries are skipped; every other node receives the new date only when it
				// actually changes.
				foreach(var n in GetNodeLogics()){  if(n != null)
					n.uaf(displayDate); }
			} } }

		/// <summary>
		/// Earliest birth date of any nodes in the group; nodes without a birth date count as today.
		/// </summary>
		protected virtual double ComputeMinBirthDate(){
			double today = DateHelper.GetTodayFixedDate();
			// A node with no birth date yields today, so any undated node pulls the minimum up to
			// no earlier than today's date only if all others are later; with no nodes at all,
			// DefaultIfEmpty gives 0.
			return GetNodeLogics().Select(p => ((p == null || p.Person == null || p.Person.BirthDate == null || p.Person.BirthDate.DisplayDate == null) ? null : (double?)p.Person.BirthDate.DisplayDate.FirstDate) ?? today).DefaultIfEmpty().Min();
		}
		/// <summary>
		/// Earliest death date of any nodes in the group; nodes without a death date count as today.
		/// </summary>
		protected virtual double ComputeMinDeathDate(){
			double today = DateHelper.GetTodayFixedDate();
			// Missing death dates count as today, which treats a living person as dying today; an
			// empty group returns 0.
			return GetNodeLogics().Select(p => ((p == null || p.Person == null || p.Person.DeathDate == null || p.Person.DeathDate.DisplayDate == null) ? null : (double?)p.Person.DeathDate.DisplayDate.FirstDate) ?? today).DefaultIfEmpty().Min();
		}
		/// <summary>
		/// Latest birth date of any nodes in the group; nodes without a birth date count as today.
		/// </summary>
		protected virtual double ComputeMaxBirthDate(){
			double today = DateHelper.GetTodayFixedDate();
			// An undated node counts as today, so the maximum is never earlier than today when any
			// node lacks a birth date.
			return GetNodeLogics().Select(p => ((p == null || p.Person == null || p.Person.BirthDate == null || p.Person.BirthDate.DisplayDate == null) ? null : (double?)p.Person.BirthDate.DisplayDate.FirstDate) ?? today).DefaultIfEmpty().Max();
		}
		/// <summary>
		/// Latest death date of any nodes in the group; nodes without a death date count as today.
		/// </summary>
		protected virtual double ComputeMaxDeathDate(){
			double today = DateHelper.GetTodayFixedDate();
			return GetNodeLogics().Select(p => ((p == null || p.Person == null || p.Person.DeathDate == null || p.Person.DeathDate.DisplayDate == null) ? null : (double?)p.Person.DeathDate.DisplayDate.FirstDate) ?? today).DefaultIfEmpty().Max();
		}

		internal virtual double GetEarliestDate(){
			return earliestDate;
		}
		internal virtual void SetEarliestDate(double value){
			earliestDate = value;
		}
		internal virtual double GetLatestDate(){
			return latestDate;
		}
		internal virtual void SetLatestDate(double value){
			latestDate = value;
		}

		internal virtual int NodeCount { get { return nodeCount; } }
		internal virtual void SetNodeCount(int value){
			nodeCount = value;
		}

		/// <summary>
		/// Clear this object: reset the display date to today and empty the node lists.
		/// </summary>
		internal virtual void Clear(){
			// This writes the field directly, so the nodes are not told of the new date, unlike
			// the setter.
			displayDate = DateHelper.GetTodayFixedDate();

			foreach(var p in GetNodeLogics())
				if(p != null)
					p.Clear();

			// Each node logic is cleared before the list is emptied, since afterwards the
			// references are gone.
			GetNodeLogics().Clear();
			GetNodes().Clear();
		}

		/// <summary>
		/// Bounds for a given person; always empty.
		/// </summary>
		internal virtual Rect GetBounds(Person p){
			return Rect.Empty;
		}

		public NodeDateModel(){
			nodeLogics = new List<NodeLogic>();
			nodes = new List<Node>();
		}
	}
}
