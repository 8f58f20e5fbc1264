/*
 * Keeps a set of node containers, each pairing a node with a row, a group and a top-left position,
 * and finds them by person id, optionally narrowed by row and group id. Setting YYYYDay pushes the
 * value to every contained node's DisplayDay. Clear empties the set and resets the day without
 * going through that setter. GetRect builds a person's bounds from the container's position and
 * the node's actual size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telvozo.MyFamilyTree
{
    class Logic
    {
        #region Depth

		readonly HashSet<NodeContainer> nodes;
        public HashSet<NodeContainer> Nodes{ get { return nodes; } }

        double? yyyyDay;
		public double? YYYYDay {
			get { return yyyyDay; }
			
			set {
                // Only a changed value walks the set, so assigning the same day again leaves the
                // nodes untouched.
                if(yyyyDay != value){
                    yyyyDay = value;
                    foreach(NodeContainer child in Nodes){
                        ((Node)child.Node).DisplayDay = yyyyDay;
                    }
					
				}
			}
		}

        double offsetX;
        public virtual double OffsetX {
            get { return offsetX; }
            set { offsetX = value; }
        }

        double offsetY;
        public virtual double OffsetY {
            get { return offsetY; }
            set { offsetY = value; }
        }
		
		/// <summary>
		/// Gets the node of the specified person.
		/// </summary>
		/// <returns>The node.</returns>
		/// <param name="person">Person.</param>
		internal Node GetNode(Person person){
			return GetNodeContainer(person)?.Node;
		}
		
		internal NodeContainer GetNodeContainer(Person person){
            // A person drawn in several rows matches several containers, and which one comes first
            // follows the set's unspecified order.
            return Nodes.FirstOrDefault(k => k.Node.Person.Id.Equals(person?.Id));
		}
		
		internal NodeContainer GetNodeContainer(Person person, LocationElement row){
            return Nodes.FirstOrDefault(k => k.Node.Person.Id.Equals(person?.Id) && k.Row.Id == row.Id);
		}
		
		internal NodeContainer GetNodeContainer(Person person, LocationElement row, LocationElement group){
            return Nodes.FirstOrDefault(k => k.Node.Person.Id.Equals(person?.Id) && k.Row.Id == row.Id && k.Group.Id == group.Id);
		}
		
		internal bool Any(Person person){
            // Unlike the lookups above, this reads person.Id directly, so person must not be null.
            return Nodes.Any(k => k.Node.Person.Id.Equals(person.Id));
		}
	

		public virtual void Clear(){
            Nodes.Clear();
			yyyyDay = DateHelpers.NowAsDouble();
		}
		
        #endregion		
		

        public Rect GetRect(Person person){
            // Rect.Empty stays the result for a null person or one with no container.
            Rect returnValue = Rect.Empty;
			
            if(person != null){
				NodeContainer nodeContainer = GetNodeContainer(person);
				
                if(nodeContainer != null){
					returnValue = new Rect(nodeContainer.TopLeft.X,nodeContainer.TopLeft.Y,nodeContainer.Node.ActualWidth, nodeContainer.Node.ActualHeight);
                }
            }

            return returnValue;
        }
		
		#region Life cycle events

		
		public Logic (){
			nodes = new HashSet<NodeContainer>();
		}
		
		#endregion
    }
}
