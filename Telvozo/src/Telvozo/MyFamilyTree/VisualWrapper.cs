/*
 * Hosts one Visual of type T as the only visual child of a FrameworkElement, settable as XAML
 * content through Child. The setter keeps WPF's visual tree in step with the field, and the two
 * overrides report that child to layout and rendering.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Markup;

namespace Telvozo.MyFamilyTree
{
    [ContentProperty( "Child" )]
    public class VisualWrapper<T> : FrameworkElement
        where T : Visual
    {
        private T _child;
        public T Child
        { 
            get
            {
                return ( this._child );
            }
            set
            {
                // Detaching the previous child first lets it be parented elsewhere after
                // replacement; assigning null just clears it.
                if( this._child != null )
                {
                    this.RemoveVisualChild( this._child );
                }

                this._child = value;

                if( this._child != null )
                {
                    this.AddVisualChild( this._child );
                }
            }
        }
        protected override Visual GetVisualChild( Int32 index )
        {
            if( this._child != null && index == 0 )
            {
                return ( this._child );
            }

            throw new ArgumentOutOfRangeException( "index" );
        }
        protected override Int32 VisualChildrenCount
        {
            get
            {
                return ( this._child == null ? 0 : 1 );
            }
        }
    }
}
